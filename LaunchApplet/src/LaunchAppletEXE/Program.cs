using System;
using System.Windows.Forms;

namespace LaunchAppletEXE
{
    static class Program
    {
        /// <summary>
        /// The program's start: runs the launcher window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new LaunchApplet());
        }
    }
}
