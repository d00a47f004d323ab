/*
 * Builds a summary of a text with one labelled count per line, each from its own helper. Letters,
 * Chinese characters, English words and digits are regex match counts. Paragraphs are non-blank
 * pieces between line breaks. The two size figures are byte lengths under Encoding.Default and
 * under ASCII.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TypePal.Services
{
    internal class TextStatistics
    {
        internal static string Info(string text)
        {
            string output = "";

            // 字节数
            int byteCount = GetByteCount(text, System.Text.Encoding.Default);
            output += string.Format("字　节： {0}", byteCount);

            // 字符数
            int charCount = GetByteCount(text, System.Text.Encoding.ASCII);
            // ASCII encodes each non-ASCII character as a single ?, so this figure counts
            // characters: "a你" gives 2.
            output += string.Format("\r\n字　符： {0}", charCount);

            // 字母数
            int letterCount = CountLetters(text);
            output += string.Format("\r\n字　母： {0}", letterCount);

            // 汉字数
            int chineseCharacterCount = CountChineseCharacters(text);
            output += string.Format("\r\n汉　字： {0}", chineseCharacterCount);

            // 英文词数
            int englishWordCount = CountEnglishWords(text);
            output += string.Format("\r\n英文词： {0}", englishWordCount);

            // 段落数
            int paragraphCount = CountParagraphs(text);
            output += string.Format("\r\n段落数： {0}", paragraphCount);

            // 数字数
            int numberCount = CountNumbers(text);
            output += string.Format("\r\n数　字： {0}", numberCount);

            return output;
        }
        internal static int CountLetters(string input)
        {
            Regex regex = new(@"[a-zA-Z]");
            return regex.Matches(input).Count;
        }
        internal static int GetByteCount(string text, Encoding encoding)
        {
            byte[] bytes = encoding.GetBytes(text);
            return bytes.Length;
        }
        internal static int CountChineseCharacters(string text)
        {
            // The range U+4E00 to U+9FA5 is the main CJK ideograph block; ideographs outside it
            // are not counted.
            Regex regex = new(@"[一-龥]");
            return regex.Matches(text).Count;
        }
        static int CountEnglishWords(string text)
        {
            // Because of the word boundaries, "abc123" counts as no word while "don't" counts as
            // two.
            Regex regex = new(@"\b[A-Za-z]+\b");
            return regex.Matches(text).Count;
        }
        static int CountParagraphs(string text)
        {
            Regex regex = new(@"(\r\n|\n)");
            // Splitting on a capture group also returns the breaks themselves, which Trim blanks
            // and the filter drops. For example, "a\r\n\r\nb" counts 2.
            return Array.FindAll(regex.Split(text), p => !string.IsNullOrEmpty(p.Trim())).Length;
        }
        static int CountNumbers(string text)
        {
            // \d matches any Unicode decimal digit, so full-width digits count as well.
            Regex regex = new(@"\d");
            return regex.Matches(text).Count;
        }
    }
}
