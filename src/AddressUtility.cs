namespace DorvoTix
{
    /// <summary>
    /// The service keeps an address in one line; the accounting system in two.
    /// </summary>
    public static class AddressUtility
    {
        private const string Separator = ", ";

        /// <summary>
        /// Joins two address lines into one, e.g. "Storgatan 1" and "Box 12" give
        /// "Storgatan 1, Box 12"; an empty second line gives the first line alone.
        /// </summary>
        public static string MergeAddresslines(string line1, string line2)
        {
            if (string.IsNullOrEmpty(line2))
                return line1 ?? string.Empty;

            return (line1 ?? string.Empty) + Separator + line2;
        }

        /// <summary>
        /// Splits a line at its first separator, the inverse of MergeAddresslines.
        /// </summary>
        public static void ParseAddressline(string line, out string line1, out string line2)
        {
            line = line ?? string.Empty;
            int index = line.IndexOf(Separator);
            line1 = index < 0 ? line : line.Substring(0, index);
            line2 = index < 0 ? string.Empty : line.Substring(index + Separator.Length);
        }
    }
}
