/*
 * Static string helpers that are used independently of each other: integer parsing, random strings
 * drawn with a cryptographic generator, punctuation swapping after non-ASCII text, short sentence
 * extraction, file name and markup cleanup, and formatting of Unix-second timestamps.
 * GetFirstSentence is the only one that relies on other code, HalfFullCharTrans.ToHalf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TypePal.Utils
{
    /// <summary>
    /// The type bits of String.GenerateRandomString.
    /// </summary>
    class StringHelper
    {
        internal enum RandomMode
        {
            AlphumericsSymbols = 15 // digits 1, upper case 2, lower case 4, symbols 8
        }
    }

    class String
    {
        /// <summary>
        /// Exceptions from int.Parse reach the caller unchanged, since the catch only rethrows.
        /// </summary>
        internal static int ToInt(string Number)
        {
            try
            {
                return int.Parse(Number);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The charset is the union of the groups whose bits are set, and each position takes a
        /// 32-bit random value modulo its size. With the default 15 that is 10 + 26 + 26 + 32 = 94
        /// characters. A len of zero or below returns an empty string.
        /// </summary>
        internal static string GenerateRandomString(int len, int type = (int)StringHelper.RandomMode.AlphumericsSymbols)
        {
            if (len == 0 || type == 0) { return ""; }
            var randname = string.Empty;
            HashSet<char> charset = new HashSet<char>();
            if ((type & 1) != 0) // numbers
            {
                for (var i = '0'; i <= '9'; i++)
                {
                    charset.Add(i);
                }
            }
            if ((type & 2) != 0) // upper-case letters
            {
                for (var i = 'A'; i <= 'Z'; i++)
                {
                    charset.Add(i);
                }
            }
            if ((type & 4) != 0) // lower-case letters
            {
                for (var i = 'a'; i <= 'z'; i++)
                {
                    charset.Add(i);
                }
            }
            if ((type & 8) != 0) //punctuations that are allowed in password/username
            {
                for (var i = '!'; i <= '/'; i++)
                {
                    charset.Add(i);
                }
                for (var i = ':'; i <= '@'; i++)
                {
                    charset.Add(i);
                }
                for (var i = '['; i <= '`'; i++)
                {
                    charset.Add(i);
                }
                for (var i = '{'; i <= '~'; i++)
                {
                    charset.Add(i);
                }
            }
            var CharSets = charset.ToArray();
            using (var RndObj = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                var buffer = new byte[4];
                for (var i = 0; i < len; i++)
                {
                    RndObj.GetBytes(buffer);
                    var r = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)CharSets.Length);
                    randname += CharSets[r];
                }
            }
            return randname;
        }

        internal static bool IsSingleByteCharacter(char character)
        {
            return character < 128;
        }

        /// <summary>
        /// Replaces p1 with p2 only where the character before it is non-ASCII, e.g. with "," and
        /// "，", "你好,世界" becomes "你好，世界" but "a,b" stays. Searching starts at index 1, so text[pos -
        /// 1] always exists. Remove drops one character, and pos-- restarts the search at the spot
        /// just replaced.
        /// </summary>
        internal static string ConvertPunctuation(string text, string p1, string p2)
        {
            int pos = 0;
            while ((pos = text.IndexOf(p1, pos + 1)) != -1)
            {
                if (!IsSingleByteCharacter(text[pos - 1]))
                {
                    text = text.Remove(pos, 1).Insert(pos, p2);
                    pos--;
                }
            }
            return text;
        }

        internal static string GetFirstSentence(string text)
        {
            var charLimit = 2; // at least 2 characters
            var maxTextLen = 100; // maximum characters per text

            text = text.Trim();
            // Converting to half width first lets full-width punctuation match the ASCII-only
            // pattern below.
            text = HalfFullCharTrans.ToHalf(text);

            // Define a regular expression for half-width punctuation
            string pattern = @"[,\.:!\?/\\|`~@,#$%^&*\(\)\.:;<>{}+\[\]=""']";
            MatchCollection matches = Regex.Matches(text, pattern);
            // The text is cut before the first punctuation if at least two characters precede it,
            // otherwise before the second; e.g. "Hi, there." gives "Hi", while ".a, b" gives ".a".
            // One early mark alone leaves the text whole.
            if (matches.Count > 0 && matches[0].Index >= charLimit)
            {
                text = text.Substring(0, matches[0].Index);
            }
            else if (matches.Count >= 2)
            {
                text = text.Substring(0, matches[1].Index);
            }

            if (text.Length > maxTextLen)
            {
                return text.Substring(0, maxTextLen);
            }
            return text;
        }
        internal static string SanitizeFileName(string fileName)
        {
            string invalidChars = Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()));
            string invalidReStr = $@"[{invalidChars}]";
            return Regex.Replace(fileName, invalidReStr, "");
        }

        internal static string RemoveHtmlTags(string input)
        {
            // Script and style elements go first, with their contents, because the generic pattern
            // below would strip only their tags and leave the code as text.
            string scriptStylePattern = "<script\\b[^<]*(?:(?!</script>)<[^<]*)*</script>|<style\\b[^<]*(?:(?!</style>)<[^<]*)*</style>";
            input = Regex.Replace(input, scriptStylePattern, string.Empty);
            input = Regex.Replace(input, "<.*?>", string.Empty);
            return input;
        }

        internal static string RemoveUBBTags(string input)
        {
            // The lazy match removes each bracketed span up to its first ']', e.g. "[b]hi[/b]"
            // becomes "hi"; any other bracketed text goes the same way.
            string UBBPattern = "\\[.*?\\]";
            return Regex.Replace(input, UBBPattern, string.Empty);
        }

        /// <summary>
        /// Seconds are added to the Unix epoch in UTC, and the result is shown in the machine's
        /// local time zone.
        /// </summary>
        internal static string TimestampToDateTime(uint timestamp)
        {
            // lagrange timestamp is in seconds
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp)
                                .ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
        }

        internal static string TimestampToTimeAgo(uint timestamp)
        {
            // A future timestamp gives a negative span and lands in the first bucket. Years count
            // as 365 days, e.g. 90000 seconds is floor(90000 / 86400) = 1, "1 天前", and 40 days
            // stay "40 天前".
            TimeSpan timeSpan = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp);

            double timeDifference = timeSpan.TotalSeconds;
            string result = string.Empty;
            if (timeDifference < 60)
            {
                result = "刚刚";
            }
            else if (timeDifference < 3600)
            {
                result = $"{Math.Floor(timeDifference / 60)} 分钟前";
            }
            else if (timeDifference < 86400)
            {
                result = $"{Math.Floor(timeDifference / 3600)} 小时前";
            }
            else if (timeDifference < 31536000)
            {
                result = $"{Math.Floor(timeDifference / 86400)} 天前";
            }
            else
            {
                result = $"{Math.Floor(timeDifference / 31536000)} 年前";
            }
            return result;
        }
    }
}
