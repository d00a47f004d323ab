/*
 * Converts text between half-width ASCII characters and their full-width forms, per category
 * chosen by a bit mask of CharType values, where the default 7 selects letters, digits and
 * punctuation. BuildDict merges the per-category tables for one direction into one char-to-char
 * map, and Replace applies that map to the text one entry at a time. The tables are rebuilt on
 * every call; nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TypePal.Utils
{
    enum CharType
    {
        Letter = 1,
        Number = 2,
        Punctuation = 4
    }

    class HalfFullCharTrans
    {
        internal static string ToFull(string text, int type = 7)
        {
            return Replace(true, text, type);
        }

        internal static string ToHalf(string text, int type = 7)
        {
            return Replace(false, text, type);
        }

        /// <summary>
        /// Each entry replaces its key across the whole string. No value in a map is also one of
        /// that map's keys, so a converted character is never converted a second time. With type 0
        /// the map is empty and the text is returned as given.
        /// </summary>
        internal static string Replace(bool toFull, string text, int type = 7)
        {
            foreach (var pair in BuildDict(toFull, type))
            {
                text = text.Replace(pair.Key, pair.Value);
            }
            return text;
        }

        internal static Dictionary<char, char> BuildDict(bool toFull = true, int type = 7)
        {
            Dictionary<char, char> dict = new Dictionary<char, char>();
            // ToDictionary throws on a duplicate key, which cannot occur here since the letter,
            // digit and punctuation tables cover disjoint characters.
            if ((type & (int)CharType.Letter) != 0)
            {
                dict = dict.Concat(GetLetterDict(toFull))
                        .ToDictionary(kv => kv.Key, kv => kv.Value);
            }
            if ((type & (int)CharType.Number) != 0)
            {
                dict = dict.Concat(GetNumDict(toFull))
                        .ToDictionary(kv => kv.Key, kv => kv.Value);
            }
            if ((type & (int)CharType.Punctuation) != 0)
            {
                dict = dict.Concat(GetPunctDict(toFull))
                            .ToDictionary(kv => kv.Key, kv => kv.Value);
            }
            return dict;
        }

        internal static Dictionary<char, char> GetLetterDict(bool toFull = true)
        {
            var dict = new Dictionary<char, char>();
            // Each upper-case letter comes from char.ToUpper of the lower-case one, and both shift
            // by a fixed offset, e.g. 'c' (99) maps to 65345 + 2 = 65347 and 'C' (67) to 65313 + 2
            // = 65315; the half direction stores the same pairs reversed.
            for (char cHalfLower = 'a'; cHalfLower <= 'z'; cHalfLower++)
            {
                var cHalfUpper = char.ToUpper(cHalfLower);

                if (toFull)
                {
                    dict[cHalfLower] = (char)(65345 + (cHalfLower - 97));
                    dict[cHalfUpper] = (char)(65313 + (cHalfUpper - 65));
                }
                else
                {
                    dict[(char)(65345 + (cHalfLower - 97))] = cHalfLower;
                    dict[(char)(65313 + (cHalfUpper - 65))] = cHalfUpper;
                }
            }
            return dict;
        }

        internal static Dictionary<char, char> GetNumDict(bool toFull = true)
        {
            var dict = new Dictionary<char, char>();
            // Toward half width the loop runs over the full-width digits.
            char start = toFull ? '0' : '０';
            char end = toFull ? '9' : '９';

            for (char ch = start; ch <= end; ch++)
            {
                int offset = toFull ? ch - '0' : ch - '０';
                // Example: '7' has offset 7 and maps to '０' + 7.
                dict[ch] = (char)(toFull ? '０' + offset : '0' + offset);
            }
            return dict;
        }

        /// <summary>
        /// Unlike the other builders, this defaults to the half-width direction. The four loops
        /// cover the four ASCII punctuation runs, 32 characters in all, each moved by the same
        /// distance, e.g. '#' (35) has offset 2 and becomes 65281 + 2 = 65283.
        /// </summary>
        internal static Dictionary<char, char> GetPunctDict(bool toFull = false)
        {
            var dict = new Dictionary<char, char>();
            char start, end;

            // !~/
            start = toFull ? '!' : '！';
            end = toFull ? '/' : '／';
            for (char ch = start; ch <= end; ch++)
            {
                int offset = toFull ? ch - 33 : ch - 65281;
                if (toFull)
                {
                    dict[ch] = (char)(65281 + offset);
                }
                else
                {
                    dict[ch] = (char)(33 + offset);
                }
            }

            // :~@
            start = toFull ? ':' : '：';
            end = toFull ? '@' : '＠';
            for (char ch = start; ch <= end; ch++)
            {
                int offset = toFull ? ch - ':' : ch - 65306;
                if (toFull)
                {
                    dict[ch] = (char)(65306 + offset);
                }
                else
                {
                    dict[ch] = (char)(':' + offset);
                }
            }

            // [~`
            start = toFull ? '[' : '［';
            end = toFull ? '`' : '｀';
            for (char ch = start; ch <= end; ch++)
            {
                int offset = toFull ? ch - '[' : ch - 65339;
                if (toFull)
                {
                    dict[ch] = (char)(65339 + offset);
                }
                else
                {
                    dict[ch] = (char)('[' + offset);
                }
            }

            // {~
            start = toFull ? '{' : '｛';
            end = toFull ? '~' : '～';
            for (char ch = start; ch <= end; ch++)
            {
                int offset = toFull ? ch - '{' : ch - 65371;
                if (toFull)
                {
                    dict[ch] = (char)(65371 + offset);
                }
                else
                {
                    dict[ch] = (char)('{' + offset);
                }
            }

            // These three keys exist only toward half width, so ToFull never turns '.' or the
            // straight quote back into them.
            if (!toFull)
            {
                // ideographic full stop
                dict['。'] = '.';

                // smart quotes
                dict['“'] = '"';
                dict['”'] = '"';
            }

            return dict;
        }

        /// <summary>
        /// Writes one "key: value" line per entry to the console.
        /// </summary>
        internal static void PrintDict(Dictionary<char, char> dict)
        {
            foreach (var pair in dict)
            {
                Console.WriteLine($"{pair.Key}: {pair.Value}");
            }
        }
    }
}
