/*
 * Exercises the launcher form and its ini handling. Tests prepare the ini file through WriteIni
 * before building the form, since the constructor reads the last instrument and the log setting.
 * They then cover discovery into the checked list, launching an applet that takes over from the
 * hidden launcher, saving on close in a separate process, decoding the log key and an IniFile
 * round trip through save and load.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using LaunchAppletEXE;
using Pelrevan.CONEXPSD;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    public class LauncherTests
    {
        [Fact]
        public void StartReadsTheLastInstrumentAndTheLogSetting()
        {
            // "2" is a non-zero Log value, so logging must come out enabled.
            WriteIni("PSD07", "2");
            LaunchApplet launcher = new LaunchApplet();
            Assert.Equal("Map Applet", launcher.Text);
            Assert.Equal("PSD07", Get<string[]>(launcher, "m_selectedDevices")[0]);
            Assert.True(Get<bool>(launcher, "m_logEnabled"));
        }

        [Fact]
        public void DiscoverListsSortedInstrumentsOnceAndChecksTheLastOne()
        {
            // The instruments are given out of order; the finally block passes null so later tests
            // see the usual list again.
            SetInstruments("PSD02=CONEX-PSD;PSD01=CONEX-PSD");
            try
            {
                WriteIni("PSD02", "0");
                LaunchApplet launcher = new LaunchApplet();
                launcher.Show();
                // Discover is pressed twice, yet each instrument appears once, sorted, with a
                // count of 2 and only the last used one checked.
                Click(launcher, "buttonDiscover");
                Click(launcher, "buttonDiscover");
                CheckedListBox list = Get<CheckedListBox>(launcher, "DiscoveredInstrumentList");
                Assert.Equal(new[] { "PSD01", "PSD02" }, list.Items.Cast<string>());
                Assert.Equal("2", Get<Label>(launcher, "labelInstrumentsNumber").Text);
                Assert.Equal(new[] { "PSD02" }, list.CheckedItems.Cast<string>());
                launcher.Hide();
            }
            finally
            {
                SetInstruments(null);
            }
        }
    
        [Fact]
        public void LaunchSavesTheInstrumentOpensItsAppletAndHidesTheLauncher()
        {
            // An empty instrument key leaves nothing pre-checked, so checking item 0 is the only
            // selection; the title shows it is PSD01.
            WriteIni("", "0");
            LaunchApplet launcher = new LaunchApplet();
            launcher.Show();
            Click(launcher, "buttonDiscover");
            Get<CheckedListBox>(launcher, "DiscoveredInstrumentList").SetItemChecked(0, true);
            // Open applets are recorded first so that Except finds only the one this launch
            // creates.
            CONEXPSDApplet[] before = Application.OpenForms.OfType<CONEXPSDApplet>().ToArray();
            Click(launcher, "buttonlaunch");
            CONEXPSDApplet applet = Application.OpenForms.OfType<CONEXPSDApplet>().Except(before).Single();
            Assert.Equal("PSD01 CONEX-PSD 1.0.0", applet.Text);
            Assert.False(launcher.Visible);
            // Launching writes the chosen instrument and the unchanged Log value back to the ini
            // file.
            IniFile ini = new IniFile();
            ini.Load(Ini);
            Assert.Equal("PSD01", ini.GetKeyValue("CONEXPSD Applet", "InstrumentKey"));
            Assert.Equal("0", ini.GetKeyValue("CONEXPSD Applet", "Log"));
            // Closing this applet would end the test run: stop it and leave it hidden.
            applet.Hide();
            Get<DeviceInterface>(applet, "m_ConexDevice").StopApplet();
        }

        [Fact]
        public void ClosingTheAppletSavesItsConfigurationAndEndsTheProgram()
        {
            WriteIni("PSD01", "1");
            // The instrument file is given an old write time so that a recent one afterwards
            // proves closing saved the configuration.
            File.Copy(Path.Combine(X, "Config", "Pelrevan.CONEXPSD.Configuration.xml"), InstrumentXml("PSD01"), true);
            File.SetLastWriteTime(InstrumentXml("PSD01"), new DateTime(2020, 1, 1));
            // Closing the applet ends the whole program, so it runs in a child process started
            // with "launch-and-close" and must exit with code 0 within 60 seconds.
            Process child = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" launch-and-close") { UseShellExecute = false });
            Assert.True(child.WaitForExit(60000));
            Assert.Equal(0, child.ExitCode);
            Assert.True(File.GetLastWriteTime(InstrumentXml("PSD01")) > DateTime.Now.AddMinutes(-1));
        }

        [Fact]
        public void LogKeyIsOnForANonZeroNumberOnly()
        {
            LaunchApplet launcher = new LaunchApplet();
            // Call goes through reflection, so a non-numeric value surfaces as a FormatException
            // inside a TargetInvocationException.
            Assert.True((bool)Call(launcher, "decode_Log_Key", "2"));
            Assert.False((bool)Call(launcher, "decode_Log_Key", "0"));
            Assert.False((bool)Call(launcher, "decode_Log_Key", ""));
            Assert.IsType<FormatException>(Assert.Throws<TargetInvocationException>(() => Call(launcher, "decode_Log_Key", "on")).InnerException);
        }

        [Fact]
        public void IniFileKeepsSectionsAndKeysAcrossSaveAndLoad()
        {
            string path = Path.Combine(X, "Config", "roundtrip.ini");
            IniFile ini = new IniFile();
            // Section and key names match without regard to case: "one"/"a" overwrites A=1 with 3,
            // while the file keeps the first spelling.
            ini.AddSection("One").AddKey("A").Value = "1";
            // A value containing "=" comes back whole, as the later read and the file text show.
            ini.SetKeyValue("Two", "B", "x=y");
            ini.SetKeyValue("one", "a", "3");
            ini.Save(path);
            ini = new IniFile();
            ini.Load(path);
            Assert.Equal("3", ini.GetKeyValue("One", "A"));
            Assert.Equal("x=y", ini.GetKeyValue("Two", "B"));
            Assert.Equal("", ini.GetKeyValue("Two", "C"));
            // RemoveSection changes only the loaded object; the saved file still holds section
            // Two.
            ini.RemoveSection("Two");
            Assert.Equal("", ini.GetKeyValue("Two", "B"));
            // Each section is written as a bracketed name, one key=value line per key, then a
            // blank line.
            Assert.Equal("[One]\nA=3\n\n[Two]\nB=x=y\n\n", File.ReadAllText(path).Replace("\r", ""));
        }
    }
}
