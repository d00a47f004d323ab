/*
 * Holds the app's settings as string key/value pairs in items, loaded lazily once from config.db.
 * The file sits beside the executable, or under the user's documents folder when that directory
 * cannot be written. Keys missing from the file are filled from default_dict. Get and GetStatus
 * fall back to the default and then to the caller's value. Booleans are stored as "1" or "0". Set
 * changes only memory and does not call Load, so a read must come first; Save writes the whole
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using TypePal.Utils;

namespace TypePal.Services {
    internal class Config {

        internal static Font textFont = new Font("宋体", 9F, FontStyle.Regular);
        internal static string verName = "内测版";

        /// <summary>
        /// Every value is a string. Flag keys hold "1" or "0", and HalfFullCharTransType stores
        /// combined flag bits as their integer value.
        /// </summary>
        private static Dictionary<string, string> default_dict = new Dictionary<string, string>()
        {
            { "trimParagraphSpaces", "1" },
            { "trimParagraphSpacesChars", "　　" },
            { "switchParaIndent", "1" },
            { "MergeLineBreaks", "1" },
            { "MergeLineBreaksStyle", "2" },
            { "removeWordCountLineBreaks", "0" },
            { "addSpacesInEmptyLines", "0" },
            { "PunctuatorFix", "1" },
            { "QuotesFix", "1" },
            { "fixTildeToDash", "0" },
            { "clearStartEndNoise", "0" },
            { "clipboardMonitor", "0" },
            { "minimizeAfterAction", "0" },
            { "cutAllTextAfterAction", "0" },
            { "copyAllTextAfterAction", "0" },
            { "clearAndPasteBeforeAction", "0" },
            { "HalfFullCharTrans", "0" },
            { "HalfFullCharTrans_ToFull", "1" },
            { "HalfFullCharTransType", ((int)(CharType.Letter | CharType.Number | CharType.Punctuation)).ToString() },
            { "GenerateRandomStringType", ((int)StringHelper.RandomMode.AlphumericsSymbols).ToString() },
            { "AutoFormatOnCopy", "0" },
            { "articleSignature", "0" },
            { "articleSignature_before", "" },
            { "articleSignature_after", "" },
            { "WindowWidth", "1000" },
            { "WindowHeight", "620" },
            { "WindowTopmost", "0" },
            { "windowMaximized", "0" },
            { "replaceUIEnabled", "0" },
            { "panel2Collapsed", "1" },
            { "panel2Width", "200" },
            { "caseSensitive", "0" },
            { "bgc", "-12566464" },
            { "fgc", Color.White.ToArgb().ToString() },
            { "wordWrap", "1" },
            { "versionApiUrl", "https://api.typepal.example/typepal/version" }, // 面板版本检测接口（国际）
        };

        /// <summary>
        /// Stays null until the first Load and is shared by every accessor.
        /// </summary>
        public static Dictionary<string, string> items;
        internal static string filePath;

        private static void Load() {
            // Loading runs once; every later call returns at once.
            if (items != null) {
                return;
            }
            Console.WriteLine("Load default data");
            try {
                if (!Touch()) {
                    // Touch returns false only after creating an empty file, so the defaults are
                    // copied and written to it right away.
                    Reset();
                    Save();
                    return;
                }
                items = TypePal.Utils.File.LoadDict(filePath);
                // Values from the file win. Only keys absent from the file take their defaults.
                foreach (KeyValuePair<string, string> item in default_dict) {
                    if (!items.ContainsKey(item.Key)) {
                        items.Add(item.Key, item.Value);
                    }
                }
            } catch {
                // An unreadable or unparsable file falls back to a copy of the defaults in memory;
                // the file stays as it is until Save.
                Reset();
            }

        }

        /// <summary>
        /// 获取属性状态
        /// </summary>
        /// <param name="key">属性的键</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns></returns>
        public static Boolean GetStatus(string key, Boolean defaultValue = false) {
            Load();
            try {
                // Any value other than "0" counts as true, for example "1" or "yes". A missing key
                // is copied from the defaults. A key absent there too returns defaultValue and is
                // not stored.
                return items[key] != "0";
            } catch {
                try {
                    items.Add(key, default_dict[key]);
                    return items[key] != "0";
                } catch {
                    return defaultValue;
                }
            }
        }

        public static void SetStatus(string key, bool value) {
            // Stored as "1" or "0", the same form GetStatus tests.
            Set(key, value ? "1" : "0");
        }

        /// <summary>
        /// 获取配置项
        /// </summary>
        /// <param name="key">配置项的键</param>
        /// <param name="defaultValue">默认值</param>
        /// <returns>配置项的值</returns>
        public static string Get(string key, string defaultValue = "") {
            Load();
            try {
                // The same fallback applies: "font" has no default, so Get("font") returns "" and
                // adds nothing.
                return items[key];
            } catch {
                try {
                    items.Add(key, default_dict[key]);
                    return items[key];
                } catch {
                    return defaultValue;
                }
            }
        }

        /// <summary>
        /// 获取Int类型的配置项
        /// </summary>
        /// <param name="key">配置项的键</param>
        /// <returns>配置项的值（Int）</returns>
        public static int GetInt(string key) {
            // A missing key with no default becomes "0" before conversion.
            return TypePal.Utils.String.ToInt(Get(key, "0"));
        }

        private static Boolean Touch() {
            if (filePath == null) {
                // The path is resolved once and then reused by every later Load and Save.
                GetFilePath();
            }
            if (System.IO.File.Exists(filePath)) {
                // Reading the whole file proves it is readable. A failure reaches Load's catch and
                // falls back to the defaults.
                _ = System.IO.File.ReadAllText(filePath);
                return true;
            }
            using (System.IO.File.CreateText(filePath)) {
                Console.WriteLine("文件不存在，已创建空白文件。");
            }

            return false;

        }
        /// <summary>
        /// 获取配置文件路径
        /// </summary>
        private static void GetFilePath() {
            try {
                // A probe file is created and deleted on close, to test that the executable's
                // folder can be written before choosing it.
                string exePath = Assembly.GetExecutingAssembly().Location;
                filePath = Path.Combine(Path.GetDirectoryName(exePath), "config.db");
                // 测试该路径是否可读写
                // 注意：这里的File.Create方法与File.CreateText不同，它返回的是一个文件流，而不是写入句柄
                // 使用FileOptions.DeleteOnClose以上写入句柄执行后立即删除
                using (System.IO.File.Create(filePath + ".test", 1, FileOptions.DeleteOnClose)) { }
            } catch {
                // 使用用户文档文件夹下的路径
                string dataFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "TypePal");
                // The fallback folder is created if it does not exist.
                Directory.CreateDirectory(dataFolderPath);
                filePath = Path.Combine(dataFolderPath, "config.db");
                return;
            }
        }

        public static void Reset() {
            // A new copy, so later edits to items never change default_dict.
            items = new Dictionary<string, string>(default_dict);
        }

        public static void Set(string key, string value) {
            try {
                // Only the in-memory dictionary changes; nothing reaches disk until Save.
                items[key] = value;
            } catch {
                items.Add(key, value);
            }
        }

        public static void SetInt(string key, int value) {
            Set(key, value.ToString());
        }


        public static void Save() {
            // An empty dictionary is not written, so the existing file is never overwritten with
            // nothing.
            if (items.Count == 0) {
                return;
            }
            TypePal.Utils.File.SaveDict(items, filePath);
            Console.WriteLine("配置已保存");
        }
    }
}
