/*
 * Holds one entry of a checksum list: the expected hash read from the list, the hash computed from
 * the file on disk, whether that file exists, and hashing progress. ComputeHash streams the file
 * at Path through MD5 or CRC32 into FileHash, so Hash and FileHash can be compared afterwards.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using Force.Crc32;

namespace TalreLio.Classes
{
    public class SFVSubFile
    {
        /// <summary>
        /// Every string starts empty rather than null, so Hash and FileHash can be compared before
        /// any hashing has run.
        /// </summary>
        public SFVSubFile()
        {
            FileName = "";
            Exists = false;
            Hash = "";
            FileHash = "";
            Progress = 0;
            Path = "";
        }

        public string FileName { get; set; }

        public bool Exists { get; set; }

        public string Hash { get; set; }

        public string FileHash { get; set; }

        public int Progress { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Reads the file at Path into FileHash as hex, MD5 or CRC32, with Progress running from
        /// 0 to 100 and report called as it reads.
        /// </summary>
        public void ComputeHash(bool isMd5, Action report)
        {
            Progress = 0;
            using (var algorithm = isMd5 ? (HashAlgorithm)MD5.Create() : new Crc32Algorithm())
            using (var stream = File.OpenRead(Path))
            {
                // Reads one MiB at a time. An empty file ends the loop at once, so the Progress
                // division by a zero Length never runs.
                var buffer = new byte[1 << 20];
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    algorithm.TransformBlock(buffer, 0, read, null, 0);
                    // This is the percent of bytes read so far. For example, a 3 MiB file gives 33
                    // after the first buffer and 66 after the second.
                    Progress = (int)(stream.Position * 100 / stream.Length);
                    report();
                }
                algorithm.TransformFinalBlock(buffer, 0, 0);
                FileHash = BitConverter.ToString(algorithm.Hash).Replace("-", "");
            }
            Progress = 100;
        }
    }
}
