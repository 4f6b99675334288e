using System;

namespace VI.Common
{
    public static class Parser
    {
        /// <summary>
        /// The enum value named by its name or number, or null when the text is neither.
        /// </summary>
        public static T? ParseValue<T>(string value) where T : struct
        {
            T result;
            return Enum.TryParse(value, out result) ? result : (T?)null;
        }
    }
}
