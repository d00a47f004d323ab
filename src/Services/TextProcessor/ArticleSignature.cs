/*
 * Adds or strips the lines placed before and after an article. Action fills the date and time
 * placeholders in both parts from the current local time, then wraps the text. Remove strips the
 * parts as given, after turning their CRLF breaks into LF so they can be compared with
 * LF-separated text.
 */
using System;
using TypePal.Services;
using TypePal.Services.View;

namespace TypePal.Services.TextProcessor
{
    /// <summary>
    /// 文签
    /// </summary>
    internal class ArticleSignature
    {
        /// <summary>
        /// 添加课文项目的前后话
        /// </summary>
        /// <param name="text"></param>
        /// <param name="before"></param>
        /// <param name="after"></param>
        internal static void Action(ref string text, string before, string after)
        {
            // Placeholders are matched case-sensitively, so #MM (month) and #mm (minute) stay
            // apart. Every value except the year is padded to two digits, so #HH:#mm at 9:05
            // becomes 09:05.
            before = ReplacePlaceholder(before);
            after = ReplacePlaceholder(after);
            text = before + text + after;
        }

        /// <summary>
        /// 移除课文项目的前后话
        /// </summary>
        /// <param name="text"></param>
        /// <param name="before"></param>
        /// <param name="after"></param>
        internal static void Remove(ref string text, string before, string after)
        {
            before = before.Replace("\r\n","\n");
            after = after.Replace("\r\n","\n");
            // Each end is checked on its own, so a missing prefix does not stop the suffix from
            // being removed. An empty part always matches and removes nothing.
            if (text.StartsWith(before))
            {
                text = text.Remove(0, before.Length);
            }
            if (text.EndsWith(after))
            {
                text = text.Substring(0, text.Length - after.Length); // 明确指出去掉的字符数
            }
        }
        /// <summary>
        /// 替换占位符
        /// </summary>
        /// <param name="text"></param>
        private static string ReplacePlaceholder(string text)
        {
            // 获取当前时间
            DateTime now = DateTime.Now;

            // 定义年月日时分秒的占位符和对应的替换值
            return text.Replace("#YYYY", now.Year.ToString()) // 年份
                       .Replace("#MM", now.Month.ToString("D2"))      // 月份，D2确保为两位数
                       .Replace("#DD", now.Day.ToString("D2"))        // 日期，D2确保为两位数
                       .Replace("#HH", now.Hour.ToString("D2"))       // 小时，D2确保为两位数
                       .Replace("#mm", now.Minute.ToString("D2"))     // 分钟，D2确保为两位数
                       .Replace("#ss", now.Second.ToString("D2"));    // 秒钟，D2确保为两位数
        }
    }
}
