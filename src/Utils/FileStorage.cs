/*
 * Keeps the clipboard history as a text file beside the settings file. SaveRecord appends one
 * line. ReadAll parses the whole file and reverses it so the newest record comes first.
 * ReadRecords, SearchRecords and DeleteRecords all work from that list, and DeleteRecords rewrites
 * the whole file from the records it keeps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TypePal.Services;

namespace TypePal.Utils
{
    /// <summary>
    /// The clipboard history, kept in clipboard.db beside config.db: one record a line, the Unix
    /// seconds when it was stored, a tab, then the text escaped as in config.db.
    /// </summary>
    internal class FileStorage
    {
        /// <summary>
        /// Serialises calls on this instance only. C# locks are re-entrant, which lets
        /// DeleteRecords call ReadAll while holding it.
        /// </summary>
        private readonly object _lock = new object();

        private static string StoragePath
        {
            get { return Path.Combine(Path.GetDirectoryName(Config.filePath), "clipboard.db"); }
        }

        public void SaveRecord(string text)
        {
            // Unix seconds in UTC, as uint to match the parsed key type.
            uint now = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            lock (_lock)
            {
                System.IO.File.AppendAllText(StoragePath, now + "\t" + File.Escape(text) + "\n", new UTF8Encoding(false));
            }
        }

        /// <summary>
        /// Newest first.
        /// </summary>
        public List<KeyValuePair<uint, string>> ReadRecords(int limit)
        {
            return ReadAll().Take(limit).ToList();
        }

        public List<KeyValuePair<uint, string>> SearchRecords(string key)
        {
            // Ordinal, case-sensitive substring match; an empty key matches every record.
            return ReadAll().Where(r => r.Value.Contains(key)).ToList();
        }

        public void DeleteRecords(string text)
        {
            lock (_lock)
            {
                // Drops every record whose text equals the argument, not just one. Reverse turns
                // ReadAll's newest-first list back into file order before rewriting.
                var kept = ReadAll().Where(r => r.Value != text).Reverse()
                    .Select(r => r.Key + "\t" + File.Escape(r.Value) + "\n");
                System.IO.File.WriteAllText(StoragePath, string.Concat(kept), new UTF8Encoding(false));
            }
        }

        private IEnumerable<KeyValuePair<uint, string>> ReadAll()
        {
            lock (_lock)
            {
                if (!System.IO.File.Exists(StoragePath))
                {
                    // A missing file is an empty history, not an error.
                    return new List<KeyValuePair<uint, string>>();
                }
                var records = new List<KeyValuePair<uint, string>>();
                foreach (string line in System.IO.File.ReadAllLines(StoragePath, Encoding.UTF8))
                {
                    int tab = line.IndexOf('\t');
                    // Lines with no tab after a non-empty prefix, or whose prefix is not a uint,
                    // are skipped. Only the first tab splits, so tabs inside the text survive.
                    if (tab > 0 && uint.TryParse(line.Substring(0, tab), out uint time))
                    {
                        records.Add(new KeyValuePair<uint, string>(time, File.Unescape(line.Substring(tab + 1))));
                    }
                }
                records.Reverse();
                return records;
            }
        }
    }
}
