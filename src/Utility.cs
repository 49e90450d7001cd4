namespace DorvoTix
{
    public static class Utility
    {
        /// <summary>
        /// Splits a full name at its first space into first and last name, the inverse of
        /// $"{FirstName} {LastName}"; always two parts, the second empty for a single word.
        /// </summary>
        public static string[] SplitName(string name)
        {
            name = name ?? string.Empty;
            int index = name.IndexOf(' ');
            return index < 0 ? new[] { name, string.Empty } : new[] { name.Substring(0, index), name.Substring(index + 1) };
        }
    }
}
