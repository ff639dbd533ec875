// Stand-in for the host's plug-in SDK: the events a pane raises while it edits a step.

using System;
using System.Collections.Generic;

namespace AutoMate.Plugins.UI
{
    public delegate void ActivityChangedEventHandler(object sender, ActivityChangedEventArgs args);

    public delegate void ActivityChangingEventHandler(object sender, ActivityChangingEventArgs args);

    public delegate void ActivityValidateEventHandler(object sender, ActivityValidateEventArgs args);

    /// <summary>
    /// A step was opened in the pane; Binder holds its values.
    /// </summary>
    public class ActivityChangedEventArgs : EventArgs
    {
        public ActivityChangedEventArgs(object binder)
        {
            Binder = binder;
        }

        public object Binder { get; private set; }
    }

    /// <summary>
    /// The step is being saved into Parameters, name to value.
    /// </summary>
    public class ActivityChangingEventArgs : EventArgs
    {
        public ActivityChangingEventArgs(IDictionary<string, string> parameters)
        {
            Parameters = parameters;
        }

        public IDictionary<string, string> Parameters { get; private set; }
    }

    /// <summary>
    /// The step is about to be saved; a handler clears IsValid to keep it open.
    /// </summary>
    public class ActivityValidateEventArgs : EventArgs
    {
        public bool IsValid { get; set; }
    }
}
