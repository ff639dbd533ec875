// Stand-in for the host's plug-in SDK: the attribute that ties a pane to the activity it edits.

using System;

namespace AutoMate.Plugins.UI
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityPresentationAttribute : Attribute
    {
        /// <summary>
        /// The activity the pane edits.
        /// </summary>
        public Type Presents { get; set; }

        /// <summary>
        /// When set, the pane takes the step's binder as its DataContext when the step opens and
        /// calls the binder's Save when the step is saved.
        /// </summary>
        public bool AutowireBinder { get; set; }
    }
}
