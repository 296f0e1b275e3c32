using System.Text;

namespace ACR.OwlLogger
{
    /// <summary>
    /// Text helpers for the setup grid.
    /// </summary>
    internal static class pubFunc
    {
        /// <summary>
        /// Puts a space between run-together words, before each capital that follows a small
        /// letter, e.g. "MicroLogger" gives "Micro Logger".
        /// </summary>
        internal static string InsertSpaces(string text)
        {
            StringBuilder sb = new StringBuilder(text.Length + 8);
            for (int i = 0; i < text.Length; i++)
            {
                if (i > 0 && char.IsUpper(text[i]) && char.IsLower(text[i - 1]))
                    sb.Append(' ');
                sb.Append(text[i]);
            }
            return sb.ToString();
        }
    }
}
