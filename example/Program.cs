using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AutoMate.Plugins.Cryptography.Binders.Cryptography;
using AutoMate.Plugins.Cryptography.UI.Activities.Cryptography;
using AutoMate.Plugins.UI;
using AutoMate.Plugins.UI.WPF;

namespace AutoMate.Plugins.Cryptography.Example
{
    /// <summary>
    /// Does the host's part for one new step of the activity named on the command line: finds the
    /// pane that presents the activity, makes the step's binder, opens the pane in the step editor
    /// and, when OK is pressed, prints the step's saved parameters, one name=value a line.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var core = typeof(ActivityBinder).Assembly;
            var activity = args.Length == 1 ? core.GetType("AutoMate.Plugins.Cryptography.Activities.Cryptography." + args[0] + "Activity") : null;
            var pane = activity == null ? null : typeof(DecryptEditor).Assembly.GetTypes().FirstOrDefault(type =>
            {
                var presentation = type.GetCustomAttribute<ActivityPresentationAttribute>();
                return presentation != null && presentation.Presents == activity;
            });
            if (pane == null)
            {
                Console.Error.WriteLine("Usage: AutoMate.Plugins.Cryptography.Example Create|Delete|GenerateKeyFiles|EncryptAndSign|Decrypt|DecryptAndVerify|Sign|Verify");
                return 2;
            }

            var binder = Activator.CreateInstance(core.GetType("AutoMate.Plugins.Cryptography.Binders.Cryptography." + args[0] + "Binder"), new Dictionary<string, string>());
            var editor = new ActionEditor((ActivityPropertyPane)Activator.CreateInstance(pane), binder);
            if (editor.ShowDialog() != true)
                return 1;

            foreach (var parameter in editor.Parameters.OrderBy(p => p.Key))
                Console.WriteLine(parameter.Key + "=" + parameter.Value);
            return 0;
        }
    }
}
