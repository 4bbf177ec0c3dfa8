using System.Linq;
using System.Windows.Forms;
using LaunchAppletEXE;
using Pelrevan.CONEXPSD;
using static Tests.Helpers;

namespace Tests
{
    /// <summary>
    /// "Tests.exe launch-and-close" runs the launcher in a process of its own, launches the
    /// first instrument and closes its applet, which should end the process with code 0.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            LaunchApplet launcher = new LaunchApplet();
            launcher.Show();
            Click(launcher, "buttonDiscover");
            Click(launcher, "buttonlaunch");
            CONEXPSDApplet applet = Application.OpenForms.OfType<CONEXPSDApplet>().Single();
            Pump(500);
            applet.Close();
            return 3;
        }
    }
}
