using System.Security.Cryptography;
using System.IO;

namespace TalreLio.Classes
{
    public class SFVSubFile
    {
        /// <summary>
        /// Every string starts empty rather than null, so the ToUpper comparison in
        /// PercentIntegrity works before a hash is computed.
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
    }
}
