/*
 * Loads an SFV (CRC32) or .md5 checksum list and turns each usable line into an SFVSubFile, whose
 * Path is the list's own folder joined with the named file. Lines starting with ';' and lines
 * shorter than nine characters are dropped before parsing. Verify then hashes each entry whose
 * file exists, and PercentIntegrity and PercentFound sum up the results as whole percentages. The
 * format is chosen once from the extension, and it decides both how lines are split and which hash
 * algorithm Verify uses.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace TalreLio.Classes
{
    public class SFVfile
    {
        private string nicePath;
        private string fileName;
        private bool isMd5;
        private List<SFVSubFile> subFiles = new List<SFVSubFile>();

        public SFVfile(string path, string nicepath)
        {
            FullPath = path;
            var inFile = new FileInfo(path);
            Verified = 0;
            RootPath = inFile.DirectoryName;
            nicePath = nicepath;
            fileName = inFile.Name;
            // Only an .md5 extension, in any letter case, selects the MD5 layout; every other
            // extension is parsed as SFV with CRC32.
            if (inFile.Extension.ToLower() == ".md5") { isMd5 = true; }
            var content = File.ReadAllLines(path);

            content = CleanUpArray(content);

            foreach (var line in content)
            {
                // For SFV, the 18-character line "movie.avi 1A2B3C4D" gives FileName "movie.avi"
                // and Hash "1A2B3C4D".
                var sub = new SFVSubFile {FileName = StripHash(line), Hash = StripFile(line)};
                sub.Path = RootPath + "\\" + sub.FileName;
                if (File.Exists(sub.Path)) { sub.Exists = true; }
                subFiles.Add(sub);
            }
        }

        /// <summary>
        /// Leaves FullPath, RootPath and the name unset, with an empty entry list.
        /// </summary>
        public SFVfile()
        {
        }

        public string FullPath { get; set; }

        public string RootPath { get; set; }

        public string NicePath
        {
            get { return nicePath + "\\" + fileName; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public int PercentIntegrity
        {
            get
            {
                var counter = 0;
                for (var i = 0; i < subFiles.Count; i++)
                {
                    // The comparison ignores case. An entry that was never hashed keeps an empty
                    // FileHash, which does not match a non-empty Hash.
                    if (subFiles[i].Hash.ToUpper() == subFiles[i].FileHash.ToUpper()) { counter++; }
                }
                // This equals counter / count * 100, so 3 matches out of 4 entries give 75. With
                // no entries it is 0, as 0/0 would give NaN.
                if (subFiles.Count == 0) { return 0; }
                return (int)Math.Round(((float)(counter * 100) / (subFiles.Count * 100)) * 100, 0);
            }
        }

        public string PercentFound
        {
            get
            {
                var counter = 0;
                foreach (var sub in subFiles)
                {
                    if (sub.Exists) { counter++; }
                }
                if (subFiles.Count == 0) { return "0%"; }
                // Uses the same rounding as PercentIntegrity, but counts files present on disk and
                // returns text such as "75%".
                return Math.Round(((float)(counter * 100) / (subFiles.Count * 100)) * 100, 0) + "%";
            }
        }

        public int Verified { get; set; }

        public bool IsMd5
        {
            get { return isMd5; }
            set { isMd5 = value; }
        }

        public List<SFVSubFile> SubFiles
        {
            get { return subFiles; }
            set { subFiles = value; }
        }

        /// <summary>
        /// Hashes the file of every entry that exists, counting them in Verified.
        /// </summary>
        public void Verify(Action report)
        {
            Verified = 0;
            foreach (var sub in subFiles)
            {
                if (!sub.Exists) { continue; }
                // ComputeHash also calls report after each buffer, so report fires once per chunk
                // and again here once per finished file.
                sub.ComputeHash(isMd5, report);
                Verified++;
                report();
            }
        }

        private string StripFile(string line)
        {
            if (isMd5)
            {
                // MD5 lines put the 32 hex digits first, and a shorter line yields an empty hash.
                if (line.Length < 32) { return ""; }
                return line.Substring(0, 32);
            }
            if (line.Length < 8) { return ""; }
            // SFV lines end with the 8 hex digits of the CRC32.
            return line.Substring(line.Length - 8, 8);
        }

        private string StripHash(string line)
        {
            if (isMd5)
            {
                // Skips the 32 hex digits plus two separator characters, so "<hash>  name.txt"
                // gives "name.txt".
                if (line.Length > 34) { return line.Substring(34); }
                return null;
            }
            // Drops the trailing separator and the 8 hex digits.
            if (line.Length > 9) { return line.Substring(0, line.Length - 9); }
            return null;
        }

        private static bool StringIsEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }

        private static string[] CleanUpArray(string[] content)
        {
            var newContent = new List<string>();

            int count = 0;

            foreach (var line in content)
            {
                // Comment lines, and lines too short to hold a name plus a CRC (blank lines
                // included), are set to null in the input array itself. StringIsEmpty later
                // removes these nulls from the copy, along with any empty strings.
                if (Regex.IsMatch(line, @"^[;].*")) { content[count] = null; }
                else if (line.Length < 9) { content[count] = null; }
                count++;
            }
            
            foreach (var line in content)
            {
                newContent.Add(line);
            }

            newContent.RemoveAll(StringIsEmpty);

            return newContent.ToArray();
        }
    }
}
