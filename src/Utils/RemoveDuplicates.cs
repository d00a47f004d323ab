/*
 * Removes repeated lines, either from a file or from a string, by collecting the lines into a
 * HashSet<string>. The set compares lines exactly and case-sensitively and keeps each distinct
 * line once. file() reads stopwords.txt and writes stopwords_uni.txt, both resolved against the
 * current working directory, and reads the whole input before it writes anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TypePal.Utils
{
    class RemoveDuplicates
    {
        internal static void file()
        {
            string inputFilePath = "stopwords.txt";
            string outputFilePath = "stopwords_uni.txt";

            HashSet<string> uniqueData = ReadAndRemoveDuplicates(inputFilePath);
            WriteToFile(outputFilePath, uniqueData);

            Console.WriteLine("Duplicates removed successfully.");
        }

        internal static string Do(string text)
        {
            var uniqueData = new HashSet<string>();
            // Splits on CRLF or \n, so lines compare without their line breaks. Empty lines are
            // dropped; whitespace-only lines are kept.
            var dataLines = text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

            foreach (var item in dataLines)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    uniqueData.Add(item);
                }

            }
            // Lines are rejoined with CRLF whatever break style the input used, and the result has
            // no trailing line break.
            return string.Join("\r\n", uniqueData.ToArray());
        }

        internal static HashSet<string> ReadAndRemoveDuplicates(string filePath)
        {
            HashSet<string> uniqueData = new HashSet<string>();

            try
            {
                using (StreamReader sr = new StreamReader(filePath))
                {
                    string line;
                    // ReadLine strips the line terminator; unlike Do, empty lines are added here,
                    // so one empty line can survive.
                    while ((line = sr.ReadLine()) != null)
                    {
                        uniqueData.Add(line);
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the error is passed on, so file() writes nothing and reports no
                // success.
                Console.WriteLine("Error reading file: " + ex.Message);
                throw;
            }

            return uniqueData;
        }

        internal static void WriteToFile(string filePath, HashSet<string> data)
        {
            try
            {
                // StreamWriter given a path overwrites any existing file, and WriteLine ends every
                // line, the last included, with a line break.
                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    foreach (string item in data)
                    {
                        sw.WriteLine(item);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error writing to file: " + ex.Message);
                throw;
            }
        }
    }
}
