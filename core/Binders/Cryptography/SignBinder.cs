using System;
using System.Collections.Generic;
using AutoMate.Plugins.Cryptography.Actions;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// Binder of the sign step.
    /// </summary>
    public class SignBinder : SigningBinder
    {
        public SignBinder(IDictionary<string, string> parameters) : base(parameters)
        {
        }

        public SignType SignType { get; set; }

        /// <summary>
        /// The items of the "Sign type" list, in SignType's order.
        /// </summary>
        public Array SignTypes { get; } = Enum.GetValues(typeof(SignType));
    }
}
