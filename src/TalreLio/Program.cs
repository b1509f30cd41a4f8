using System;
using System.Windows.Forms;

namespace TalreLio
{
    static class Program
    {
        /// <summary>
        /// Opens the main window on the folders given as arguments.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args));
        }
    }
}
