using System.Globalization;

namespace FAF.Common.Profile
{
    /// <summary>
    /// Settings kept as entries grouped in sections. Each typed GetValue falls back to its default
    /// when the entry is absent or its stored text is not of that type.
    /// </summary>
    public abstract class Profile
    {
        /// <summary>
        /// Returns the stored text of the entry, or null when the store, the section or the entry
        /// is absent.
        /// </summary>
        protected abstract string Read(string section, string entry);

        /// <summary>
        /// Stores the value's invariant text at once, creating the store when it is absent.
        /// </summary>
        public abstract void SetValue(string section, string entry, object value);

        public string GetValue(string section, string entry, string defaultValue)
        {
            return Read(section, entry) ?? defaultValue;
        }

        public int GetValue(string section, string entry, int defaultValue)
        {
            int value;
            return int.TryParse(Read(section, entry), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public bool GetValue(string section, string entry, bool defaultValue)
        {
            bool value;
            return bool.TryParse(Read(section, entry), out value) ? value : defaultValue;
        }
    }
}
