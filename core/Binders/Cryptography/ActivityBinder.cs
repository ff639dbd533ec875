using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AutoMate.Plugins.Cryptography.Data;

namespace AutoMate.Plugins.Cryptography.Binders.Cryptography
{
    /// <summary>
    /// Base of the binders: a binder holds what a pane shows of one step. It is made from the
    /// step's saved parameters, and Save writes its values back into them. Each settable string,
    /// bool, number or enum property is one parameter under its own name; each collection of keys
    /// is saved as numbered rows, such as "RecipientsCollection.0.KeyId" and
    /// "RecipientsCollection.0.Passphrase".
    /// </summary>
    public abstract class ActivityBinder
    {
        protected ActivityBinder(IDictionary<string, string> parameters)
        {
            string text;
            foreach (var property in Values())
            {
                if (!parameters.TryGetValue(property.Name, out text))
                    continue;
                var type = property.PropertyType;
                property.SetValue(this, type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture));
            }

            foreach (var property in KeyRows())
            {
                var rows = (IList)property.GetValue(this);
                for (var i = 0; parameters.TryGetValue(property.Name + "." + i + ".KeyId", out text); i++)
                {
                    var key = (LegacyKey)Activator.CreateInstance(property.PropertyType.GetGenericArguments()[0]);
                    key.KeyId = text;
                    parameters.TryGetValue(property.Name + "." + i + ".Passphrase", out text);
                    key.Passphrase = text;
                    rows.Add(key);
                }
            }
        }

        /// <summary>
        /// Writes the binder's values, the key rows included, into the step's parameters.
        /// </summary>
        /// <param name="parameters">The step's parameters, name to value.</param>
        /// <param name="pane">The pane that saves the step.</param>
        public void Save(IDictionary<string, string> parameters, object pane)
        {
            foreach (var property in Values())
                parameters[property.Name] = Convert.ToString(property.GetValue(this), CultureInfo.InvariantCulture);

            foreach (var property in KeyRows())
            {
                // Rows saved before and since removed must not come back.
                foreach (var name in parameters.Keys.Where(k => k.StartsWith(property.Name + ".", StringComparison.Ordinal)).ToList())
                    parameters.Remove(name);
                var i = 0;
                foreach (LegacyKey key in (IList)property.GetValue(this))
                {
                    parameters[property.Name + "." + i + ".KeyId"] = key.KeyId;
                    parameters[property.Name + "." + i++ + ".Passphrase"] = key.Passphrase;
                }
            }
        }

        private IEnumerable<PropertyInfo> Values()
        {
            return GetType().GetProperties().Where(p => p.CanWrite &&
                (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)));
        }

        private IEnumerable<PropertyInfo> KeyRows()
        {
            return GetType().GetProperties().Where(p => p.PropertyType.IsGenericType &&
                typeof(LegacyKey).IsAssignableFrom(p.PropertyType.GetGenericArguments()[0]));
        }
    }
}
