namespace NeverRageServer.Utility
{
    public static class StringUtility
    {
        /// <summary>
        /// Drops the double quotes that JSONObject.ToString() puts around string values.
        /// </summary>
        public static string RemoveQuotes(this string value)
        {
            return value.Replace("\"", "");
        }
    }
}
