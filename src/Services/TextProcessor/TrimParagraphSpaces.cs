/*
 * Normalizes paragraph starts in LF-separated text. Action trims each line and, only when
 * switchParaIndent is on, puts the indentation before each non-empty line. AddSpacesInEmptyLines
 * fills each empty line with a string and returns CRLF breaks.
 */
using System;
using System.Text;

namespace TypePal.Services.TextProcessor
{
    /// <summary>
    /// 趋除段前空格
    /// </summary>
    internal static class TrimParagraphSpaces
    {
        //
        // 摘要:
        //     趋除段前空格（旧）
        //
        // 参数:
        //   text:
        //     文本
        //
        //   indentation:
        //     每一段的开头插入的内容，用于在文本开头添加缩进
        internal static void Action(ref string text, string indentation = "　　", bool switchParaIndent = false)
        {
            if (String.IsNullOrEmpty(text))
            {
                text = string.Empty;
                return; // 如果字符串为空，则直接返回空字符串
            }

            StringBuilder sb = new();
            string[] parts = text.Split(new[] { "\n" }, StringSplitOptions.None);

            if (!switchParaIndent)
            {
                indentation = ""; // 如果不进行缩进，则置空
            }

            foreach (string part in parts)
            {
                string trimmedPart = part.Trim();
                if (!String.IsNullOrEmpty(trimmedPart))
                {
                    sb.Append(indentation); // 添加目标数量的全角空格
                }
                sb.Append(trimmedPart); // 添加当前部分（去除了首尾空白的文本）
                sb.Append("\n"); // 重新添加回车符作为段落分隔
            }

            // 移除结尾多余的回车
            text = sb.ToString().TrimEnd('\n');
            return;
        }

        internal static void AddSpacesInEmptyLines(ref string text, string data = "　　")
        {
            text = text.Replace("\r\n", "\n");
            while (text.Contains("\n\n"))
            {
                text = text.Replace("\n\n", "\n" + data + "\n");
            }
            text = text.Replace("\n", "\r\n");
        }
    }
}
