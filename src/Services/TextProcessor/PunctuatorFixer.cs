/*
 * Converts half-width punctuation in Chinese text to full-width forms in three separate passes.
 * Action rewrites dot runs into ellipses, hands periods, commas, question marks, colons and
 * semicolons to String.ConvertPunctuation, and turns exact << and >> pairs into book-title marks.
 * QuotesFix pairs quote marks into opening and closing forms line by line. FixTildeToDash maps
 * tildes, backticks and several full-width signs to a double em dash.
 */
using TypePal.Utils;
using System.Text;
using TypePal.Services.View;
using static TypePal.Utils.String;

namespace TypePal.Services.TextProcessor
{
    /// <summary>
    /// 标点符号修正
    /// </summary>
    internal class PunctuatorFixer
    {
        /// <summary>
        /// 标点符号统一转中文
        /// </summary>
        /// <param name="text"></param>
        internal static void Action(ref string text)
        {
            if (string.IsNullOrEmpty(text)) return;

            // Each replacement works on the previous result, so the order matters. Six dots become
            // …… before the three-dot rule could split them. Four dots go to "…." and then to "…",
            // five end as "……", and a leftover ".." is deleted.
            text = text.Replace("．", ".")
                       .Replace("......", "……")
                       .Replace("...", "…")
                       .Replace("…..", "……")
                       .Replace("….", "…")
                       .Replace("..", "")
                       .Replace("。。", "……")
                       .Replace("…。", "…");
            // Shrinks any run of three or more ellipsis characters until two remain.
            while (text.Contains("………"))
            {
                text = text.Replace("………", "……");
            }

            text = ConvertPunctuation(text, ".", "。");
            text = ConvertPunctuation(text, "．", "。");
            text = ConvertPunctuation(text, ",", "，");

            // 某些情况下，上面的语句会产生 "，，" 需要去掉
            while (text.Contains("，，"))
            {
                text = text.Replace("，，", "，");
            }

            text = ConvertPunctuation(text, "?", "？");
            text = ConvertPunctuation(text, ":", "：");
            text = ConvertPunctuation(text, ";", "；");

            // Starting at -1 with index + 1 searches from position 0; a pair there has nothing
            // before it.
            int index = -1;
            while ((index = text.IndexOf("<<", index + 1)) != -1)
            {
                // A pair is converted only when it is not part of a longer run, so "a<<b" becomes
                // "a《b" while "<<<" stays as it is.
                if ((index + 2 >= text.Length || text.Substring(index + 2, 1) != "<") && (index == 0 || text.Substring(index - 1, 1) != "<"))
                {
                    text = text.Remove(index, 2).Insert(index, "《");
                    // The text is now one character shorter. Stepping back restarts the search at
                    // the 《 itself, so no position is skipped.
                    index--;
                }
            }
            index = -1;
            while ((index = text.IndexOf(">>", index + 1)) != -1)
            {
                if ((index + 2 >= text.Length || text.Substring(index + 2, 1) != ">") && (index == 0 || text.Substring(index - 1, 1) != ">"))
                {
                    text = text.Remove(index, 2).Insert(index, "》");
                    index--;
                }
            }
        }
        internal static void QuotesFix(ref string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            // ASCII quotes are passed to ConvertPunctuation with ＂ and ＇ as targets, and the loop
            // below treats these as neutral quotes.
            text = ConvertPunctuation(text, "\"", "＂");
            text = ConvertPunctuation(text, "'", "＇");

            StringBuilder sb = new(text.Length);
            // Each flag is true while the next quote of its kind should open. Every quote of that
            // kind, curly or straight, flips it, so direction comes from position alone and
            // "a”b“c" becomes "a“b”c".
            bool useStartDouble = true;
            bool useStartSingle = true;
            for (int i = 0, len = text.Length; i < len; i++)
            {
                char ch = text[i];
                switch (ch)
                {
                    case '“':
                    case '”':
                    case '＂':
                        sb.Append(useStartDouble ? '“' : '”');
                        useStartDouble = !useStartDouble;
                        break;
                    case '‘':
                    case '’':
                    case '＇':
                        sb.Append(useStartSingle ? '‘' : '’');
                        useStartSingle = !useStartSingle;
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }

                // At each line end an unclosed quote is closed before the line break and the state
                // resets, so one stray quote cannot flip every later paragraph.
                if (ch == '\n' || (ch == '\r' && i + 1 < len && text[i + 1] != '\n'))
                {
                    // lineEnd is where the break starts in the output: before the CR of a CRLF
                    // pair, or before a lone LF or CR. This keeps closing quotes inside the line.
                    int lineEnd = sb.Length - (ch == '\n' && i > 0 && text[i - 1] == '\r' ? 2 : 1);
                    if (!useStartDouble)
                    {
                        // The post-increment puts a closing single quote after the double one, so
                        // a line ‘“x ends as ‘“x”’.
                        sb.Insert(lineEnd++, '”');
                        useStartDouble = true;
                    }
                    if (!useStartSingle)
                    {
                        sb.Insert(lineEnd, '’');
                        useStartSingle = true;
                    }
                }
            }
            // A last line without a final newline is closed at the end, matching the per-line rule
            // above.
            if (sb.Length > 0 && sb[sb.Length - 1] != '\n')
            {
                if (!useStartDouble)
                {
                    sb.Append('”');
                    useStartDouble = true;
                }

                if (!useStartSingle)
                {
                    sb.Append('’');
                    useStartSingle = true;
                }
            }
            text = sb.ToString();
        }
        internal static void FixTildeToDash(ref string text)
        {
            text = text.Replace("～", "——")
                       .Replace("￣", "——")
                       .Replace("－", "——")
                       .Replace("｀", "——")
                       .Replace("~", "——")
                       .Replace("`", "——")
                       .Replace("`", "——");
            // Adjacent replacements can leave three or more dashes. This loop shrinks each run to
            // two, so "~~" ends as "——".
            while (text.Contains("———"))
            {
                text = text.Replace("———", "——");
            }
        }
    }
}
