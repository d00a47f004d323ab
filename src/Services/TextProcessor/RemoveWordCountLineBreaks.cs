/*
 * Rejoins lines that were broken inside a sentence. Each non-blank line, trimmed, keeps a line
 * break after it when it is shorter than 20 characters or ends in a listed punctuation mark;
 * otherwise it runs straight into the next kept line. Blank lines are dropped and the result is
 * trimmed at both ends. The console lines only trace each decision.
 */
using System;
using System.Linq;
using System.Text;

namespace TypePal.Services.TextProcessor
{
    internal class RemoveWordCountLineBreaks
    {
        // 处理文本，移除不自然的段落中间换行符  
        public static void Action(ref string inputText)
        {
            // Only these ASCII and full-width periods, question marks, exclamation marks, colons
            // and commas end a line for good. A long line ending in a quote mark or a semicolon is
            // joined to the next.
            char[] punctuation = { '.', '。', '?', '？', '!', '！', ':', '：', '，', ',' };
            string[] lines = inputText.Split('\n');
            StringBuilder outputText = new();
            foreach (var l in lines)
            {
                var line = l.Trim();
                if (string.IsNullOrEmpty(line))
                {
                    // 继续
                    continue;
                }

                // 新的章节分段
                bool isChapterTitle = IsChapterTitle(line);

                // 这一段中间的换行符删除
                var mlines = line.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                foreach (var ml in mlines)
                {
                    if (IsUnnaturalLineBreak(ml, isChapterTitle, punctuation) == false)
                    {
                        // Kept breaks come from AppendLine, so every output break is
                        // Environment.NewLine whatever the input used.
                        outputText.AppendLine(ml);
                    }
                    else
                    {
                        outputText.Append(ml);
                    }
                }
            }
            inputText = outputText.ToString().Trim();
        }

        // 判断是否是不自然的换行符  
        static bool IsUnnaturalLineBreak(string line, bool isChapterTitle, char[] punctuation)
        {
            // 这行不为空
            if (line.Length > 0)
            {
                char lastChar = line[line.Length - 1];

                Console.WriteLine("");
                Console.Write("最后一个字符：");
                Console.Write(lastChar);
                if (isChapterTitle)
                {
                    Console.Write("-不删 isChapterTitle");
                    return false;
                }
                // 如果结尾字符在标点符号数组中，则不删除换行符  
                if (Array.IndexOf(punctuation, lastChar) != -1)
                {
                    Console.Write("-不删 指定的标点");
                    return false;
                }
                Console.Write("-删掉");
                // 如果不是特殊标记，则删除换行符  
                return true;
            }
            Console.Write("-删掉");
            // 如果这行为空，则不需要换行
            return true;
        }

        // 判断是否为章节标题
        static bool IsChapterTitle(string line)
        {
            // Length alone decides: any trimmed line under 20 characters counts as a title and
            // keeps its break.
            return line.Length < 20;
        }
    }
}
