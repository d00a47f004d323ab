/*
 * Strips, from each LF-separated line, every leading and trailing run of characters in U+0000 to
 * U+00FF, which covers ASCII letters, digits, spaces, carriage returns and Latin-1 signs.
 */
using System.Text.RegularExpressions;

namespace TypePal.Services.TextProcessor
{
    internal class ClearStartEndNoise
    {
        /// <summary>
        /// 使用文本
        /// </summary>
        /// <param name="text"></param>
        internal static void Action(ref string text)
        {
            string[] lines = text.Split('\n');

            for (int i = 0; i < lines.Length; i++)
            {
                // Example: "abc 你好 def" becomes "你好", and a line made only of such characters
                // becomes empty.
                lines[i] = TrimHalfWidthCharacters(lines[i]);
            }

            text = string.Join("\n", lines);
        }
        private static string TrimHalfWidthCharacters(string input)
        {
            // 正则表达式匹配半角字符
            string pattern = @"^[\x00-\xff]+|[\x00-\xff]+$";
            // 替换字符串开头和结尾的半角字符为空字符串
            return Regex.Replace(input, pattern, "");
        }
    }
}
