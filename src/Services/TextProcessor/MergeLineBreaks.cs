/*
 * Three variants reduce line breaks to a separator of lineBreakStyle CRLF pairs and drop breaks at
 * the ends of the text. Action scans character by character and collapses any run of CR and LF
 * into one separator. Action3 does the same with a regex and reports progress on the status strip.
 * Action2 works on LF internally and trims only one separator from each end.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using TypePal.Services.View;

namespace TypePal.Services.TextProcessor
{
    /// <summary>
    /// 合并回车
    /// </summary>
    internal class MergeLineBreaks
    {
        //
        // 摘要:
        //     合并换行符作为主程序
        //
        // 参数:
        //   text:
        //     文本
        //
        //   lineBreakStyle:
        //     合并换行符
        public static void Action(ref string text, int lineBreakStyle = 1)
        {
            // Empty text or a style below 1 leaves the text untouched.
            if (String.IsNullOrEmpty(text) || lineBreakStyle < 1) return;
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            // Builds lineBreakStyle CRLF pairs, e.g. style 2 gives "\r\n\r\n".
            string desiredLineBreak = string.Concat(Enumerable.Repeat("\r\n", lineBreakStyle)); // 格式化理想的换行符

            bool justWroteDesired = false; // 记录是否刚刚写入了理想的换行符
            int i = 0;

            // 跳过文本开头的连续换行符
            while (i < text.Length && (text[i] == '\r' || text[i] == '\n'))
            {
                i++;
            }

            while (i < text.Length)
            {
                char currentChar = text[i];

                // Any run of CR and LF, of any length or mix, yields one separator, because the
                // flag blocks further appends until a non-break character clears it. With style 2,
                // both "a\r\n\r\n\r\nb" and "a\nb" become "a\r\n\r\nb". A space between breaks
                // ends the run, so "a\n \nb" keeps the space between two separators.
                if (currentChar == '\r' || currentChar == '\n')
                {
                    // 检查前一个字符是否是理想的换行符
                    if (!justWroteDesired)
                    {
                        result.Append(desiredLineBreak);
                        justWroteDesired = true;
                    }
                    // 直接跳过，因为我们只关注没有在理想换行符附近的换行符
                }
                else
                {
                    result.Append(currentChar);
                    justWroteDesired = false;
                }
                i++;
            }

            // 移除文本末尾可能因处理而额外添加的换行符
            if (justWroteDesired)
            {
                // Leading breaks were skipped above and the trailing separator is cut here, so the
                // result never begins or ends with a break.
                result.Length -= desiredLineBreak.Length;
            }
            text = result.ToString();
        }
        //
        // 摘要:
        //     合并换行符作为主程序（正则表达式）
        //
        // 参数:
        //   text:
        //     文本
        //
        //   lineBreakStyle:
        //     合并换行符
        public static void Action3(ref string text, int lineBreakStyle = 1)
        {
            if (String.IsNullOrEmpty(text) || lineBreakStyle < 1) return;
            string newLineBreaks = string.Empty;
            for (int i = 0; i < lineBreakStyle; i++)
            {
                newLineBreaks += "\r\n";
            }
            StatusStrip.Show("处理换行(1/2)...", "", true);
            // Every match becomes the separator. The second branch takes a run of breaks, and the
            // first takes a whitespace-only line with its break. With style 1, "a\n\n\nb" gives
            // "a\r\nb".
            text = Regex.Replace(text, @"^[\u3000\u0020\u00A0\uFEFF \t\u3000]*(\r?\n)|(\r?\n)+", newLineBreaks, RegexOptions.Multiline);

            // These loops peel every CRLF or LF from both ends, one at a time.
            while(text.StartsWith("\r\n") || text.StartsWith("\n"))
            {
                // 循环删除段落开头的空行
                text = text.Remove(0, text.StartsWith("\r\n") ? 2 : 1);
            }
            StatusStrip.Show("处理换行(2/2)...", "", true);
            while (text.EndsWith("\r\n") || text.EndsWith("\n"))
            {
                // 循环删除段落末尾的空行
                text = text.Remove(text.Length - (text.EndsWith("\r\n") ? 2 : 1));
            }
        }

        //
        // 摘要:
        //     合并换行符作为主程序（移除文本首尾中的换行部分后的）
        //
        // 参数:
        //   text:
        //     文本
        //
        //   lineBreakStyle:
        //     合并换行符
        public static void Action2(ref string text, int lineBreakStyle = 1)
        {
            StatusStrip.Show("处理换行(1/4)...", "", true);
            var wantBR = new string(Enumerable.Repeat('\n', lineBreakStyle).ToArray());
            // Carriage returns are removed first and every LF becomes CRLF at the end, so any mix
            // of line endings comes out as CRLF.
            text = text.Replace("\r", string.Empty);
            // Without RegexOptions.Multiline, ^ anchors only at the start of the text. So only a
            // whitespace-only first line is replaced here, and the step below then strips that run
            // again.
            text = Regex.Replace(text, @"^[\u3000\u0020\u00A0\uFEFF \t\u3000]*\n", wantBR);
            StatusStrip.Show("处理换行(2/4)...", "", true);
            if (text.StartsWith(wantBR))
                text = text.Remove(0, wantBR.Length);
            StatusStrip.Show("处理换行(3/4)...", "", true);
            if (text.EndsWith(wantBR))
                text = text.Remove(text.Length - wantBR.Length, wantBR.Length);
            StatusStrip.Show("处理换行(4/4)...", "", true);
            text = text.Replace("\n", "\r\n");
        }
    }
}
