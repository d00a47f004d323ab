/*
 * Reads and writes dictionaries as key=value lines. Values are escaped so each entry stays on one
 * line. LoadDict splits at the first '=', so keys cannot hold '=' but values can. SaveDict writes
 * UTF-8 without a BOM and ends every line with LF.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TypePal.Utils
{
    /// <summary>
    /// Plain UTF-8 text files of "key=value" lines. A backslash, CR and LF in a value are written
    /// as \\, \r and \n, so values with line breaks come back unchanged.
    /// </summary>
    internal class File
    {
        internal static Dictionary<string, string> LoadDict(string path)
        {
            var dict = new Dictionary<string, string>();
            foreach (string line in System.IO.File.ReadAllLines(path, Encoding.UTF8))
            {
                int pos = line.IndexOf('=');
                // pos > 0 skips lines with no '=' and lines with an empty key. A later duplicate
                // key overwrites an earlier one. Keys are trimmed, values are not.
                if (pos > 0)
                {
                    dict[line.Substring(0, pos).Trim()] = Unescape(line.Substring(pos + 1));
                }
            }
            return dict;
        }

        internal static void SaveDict(Dictionary<string, string> dict, string path)
        {
            var sb = new StringBuilder();
            foreach (KeyValuePair<string, string> item in dict)
            {
                sb.Append(item.Key).Append('=').Append(Escape(item.Value)).Append('\n');
            }
            System.IO.File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        internal static string Escape(string value)
        {
            // Backslashes must be doubled first; doing it later would also double the backslashes
            // added for CR and LF. Example: a, LF, b becomes a, backslash, n, b.
            return value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        internal static string Unescape(string value)
        {
            var sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                // A backslash takes the next char: n gives LF, r gives CR, any other gives itself,
                // so two backslashes give one. A lone trailing backslash is kept. Example:
                // backslash, backslash, n gives backslash and n, not a line break.
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    char next = value[++i];
                    sb.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next);
                }
                else
                {
                    sb.Append(value[i]);
                }
            }
            return sb.ToString();
        }
    }
}
