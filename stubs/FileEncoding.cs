// Stand-in for the SimpleHelpers FileEncoding helper, which no registry here serves. It offers only
// the two members that Services/Files.cs calls; the detection itself is Ude.NetStandard's.
using System.IO;
using System.Text;

namespace TypePal.SimpleHelpers
{
    internal static class FileEncoding
    {
        /// <summary>
        /// The charset Ude finds in the file. When Ude finds none, valid UTF-8 is read as UTF-8 and
        /// anything else as GB18030, the encoding of Chinese text files that carry no mark.
        /// </summary>
        public static Encoding DetectFileEncoding(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            var detector = new Ude.CharsetDetector();
            detector.Feed(bytes, 0, bytes.Length);
            detector.DataEnd();
            if (detector.Charset != null)
            {
                return Encoding.GetEncoding(detector.Charset);
            }
            try
            {
                new UTF8Encoding(false, true).GetString(bytes);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding("GB18030");
            }
        }

        /// <summary>
        /// The file's text in its detected encoding, or defaultValue when it cannot be read.
        /// </summary>
        public static string TryLoadFile(string path, string defaultValue)
        {
            try
            {
                return File.ReadAllText(path, DetectFileEncoding(path));
            }
            catch (IOException)
            {
                return defaultValue;
            }
        }
    }
}
