/*
 * Reads and writes whole text files and deletes directory trees. WriteContentToFile can wrap a
 * file in one OpenAccess.DSW root element through SetXmlRoot, which rereads the file, strips
 * existing wrapper tags and calls WriteContentToFile again with setRoot false, so the round trip
 * happens once.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Text.RegularExpressions;

namespace Telerik.OpenAccess.DSW.Common
{
    /// <summary>
    /// Class to help all IO operation within the data services wizard
    /// </summary>
    public static class IOHelper
    {
        /// <summary>
        /// Writes the content to a file.
        /// </summary>
        public static void WriteContentToFile(string filePath, string content, bool append, bool setRoot)
        {
            // A null or empty path writes nothing and returns without error.
            if (!String.IsNullOrEmpty(filePath))
            {
                using (StreamWriter writer = new StreamWriter(filePath, append))
                {
                    writer.Write(content);
                    writer.Close();
                }
                if (setRoot)
                {
                    // Runs after the writer is disposed, so SetXmlRoot reads the complete file,
                    // appended text included.
                    SetXmlRoot(filePath);
                }
            }
        }

        /// <summary>
        /// Reads the content from a file
        /// </summary>
        public static string ReadContentFromFile(string filePath)
        {
            string content = string.Empty;

            using (StreamReader reader = new StreamReader(filePath))
            {
                content = reader.ReadToEnd();
                reader.Close();
            }
            return content;
        }

        /// <summary>
        /// Deletes the directory - recurrsively!
        /// </summary>
        public static void DeleteDirectory(string directoryPath)
        {
            Thread.Sleep(10);
            if (Directory.Exists(directoryPath))
            {
                string[] files = Directory.GetFiles(directoryPath);
                string[] dirs = Directory.GetDirectories(directoryPath);

                foreach (string file in files)
                {
                    // Clearing attributes such as read-only lets File.Delete remove the file.
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                foreach (string dir in dirs)
                {
                    DeleteDirectory(dir);
                }
                // The non-recursive delete succeeds because the files and subdirectories are
                // already gone.
                Directory.Delete(directoryPath, false);
            }
        }

        /// <summary>
        /// Help the parsing of the custom xml content higher up in the proc.
        /// </summary>
        private static void SetXmlRoot(string filePath)
        {
            if (!String.IsNullOrEmpty(filePath))
            {
                var content = string.Empty;
                using (StreamReader reader = new StreamReader(filePath))
                {
                    // The lazy middle group makes each match either empty or one opening or
                    // closing tag, so every such tag is removed and all else kept:
                    // "<OpenAccess.DSW><a/></OpenAccess.DSW>" becomes "<a/>".
                    content = Regex.Replace(reader.ReadToEnd(), @"(<OpenAccess.DSW>)?([\W\w]*?)(</OpenAccess.DSW>)?", "$2", RegexOptions.Singleline);
                }
                // Append false replaces the file contents, and setRoot false stops a second
                // wrapping.
                WriteContentToFile(filePath, string.Format(@"<OpenAccess.DSW>{0}</OpenAccess.DSW>", content), false, false);
            }
        }
    }
}
