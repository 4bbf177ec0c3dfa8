/*
 * xUnit tests that open the CONEX-PSD applet form and check its behaviour through its private
 * controls and fields, which the Helpers methods reach by name. They cover connecting, the live
 * main tab, reset, saving readings, editing the configuration grid, the About list, the status
 * list and its menu, the log file, the calls a host makes, device state handling and a
 * configuration that fails to load. Every test opens its own applet and closes it at the end. Some
 * tests change state that outlives the applet, such as the instrument list, the configuration
 * files and a static manager field, so the order in which tests run can matter.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommandInterfaceConexPSD;
using Pelrevan.CONEXPSD;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    public class AppletTests
    {
        [Fact]
        public void StartCopiesTheConfigurationConnectsAndShowsTheVersion()
        {
            // After opening, the instrument-specific configuration file must exist, and the title
            // must join the key with the controller's version text.
            CONEXPSDApplet applet = OpenApplet("PSD01");
            Assert.True(File.Exists(InstrumentXml("PSD01")));
            Assert.Equal("PSD01 CONEX-PSD 1.0.0", applet.Text);
            Assert.Equal("tabPageMain", Get<TabControl>(applet, "tabControl").SelectedTab.Name);
            // The expected value 100 is the PollingInterval held in the shipped configuration
            // file, the same value the last test replaces.
            Assert.Equal(100, Get<DeviceInterface>(applet, "m_ConexDevice").PollingInterval);
            Close(applet);
        }

        [Fact]
        public void AnUnknownKeyOrAnotherControllerTypeLeavesItDisconnected()
        {
            // Registers a second key with a different model. The finally block resets the list
            // with null so that later tests do not see it.
            SetInstruments("PSD01=CONEX-PSD;OTHER01=OTHER-MODEL");
            try
            {
                // NOPE is not registered at all, while OTHER01 is registered under another model.
                // Both must end on the set-up tab with the file-command button disabled. Only
                // OTHER01 gets far enough to log the "Invalid device type" line, which is what the
                // status-list assertion checks.
                foreach (string key in new[] { "NOPE", "OTHER01" })
                {
                    CONEXPSDApplet applet = OpenApplet(key);
                    Assert.Equal("Instrument registration failed", Get<Label>(applet, "labelStatusBar").Text);
                    Assert.Equal("tabPageSetUp", Get<TabControl>(applet, "tabControl").SelectedTab.Name);
                    Assert.False(Get<Button>(applet, "buttonSendFileCmdsX").Enabled);
                    Assert.Equal(key == "OTHER01", Get<ListBox>(applet, "listBoxStatus").Items.Cast<string>().Any(s => s.EndsWith("(: OTHER-MODEL 1.0.0) Invalid device type")));
                    Close(applet);
                }
            }
            finally
            {
                SetInstruments(null);
            }
        }

        [Fact]
        public void MainTabShowsTheMovingReadingsAndTheState()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            MainControl main = Get<MainControl>(applet, "m_Main");
            Label x = Find<Label>(main, "labelXValue");
            // The first wait needs any reading at all, and the second needs a reading that differs
            // from it. A single poll followed by a stopped timer would therefore fail.
            Assert.True(Until(() => x.Text != ""));
            string first = x.Text;
            Assert.True(Until(() => x.Text != first));
            Assert.Equal("Ready", Find<Label>(main, "labelStateValue").Text);
            // The laser-power range 1.0 to 1.4 matches the range that the library test expects
            // from GP.
            Assert.InRange(double.Parse(Find<Label>(main, "labelPowerValue").Text), 1.0, 1.4);
            Assert.Equal(-1.5, main.ChartPositionsMin);
            Assert.Equal(1.5, main.ChartPositionsMax);
            Assert.Equal(200, main.BufferDepth);
            Close(applet);
        }

        /// <summary>
        /// Passing true to OpenApplet makes the applet write a log file, which this test reads
        /// after Close to find the reset line.
        /// </summary>
        [Fact]
        public void ResetFromTheMainTabResetsTheController()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01", true);
            DeviceInterface device = Get<DeviceInterface>(applet, "m_ConexDevice");
            string response = "";
            // Writing 1PW1 moves the controller into its configuration state, so the test can see
            // the reset bring it back to ControllerState10.
            device.WriteCommand("1PW1", ref response);
            Assert.True(Until(() => device.IsInConfiguration()));
            Click(Get<MainControl>(applet, "m_Main"), "buttonReset");
            Assert.True(Until(() => device.ControllerState == DeviceInterface.ControllerState10));
            Close(applet);
            Assert.Contains("RS: Controller reset", File.ReadAllText(Path.Combine(X, "Logs", "ConexPSD_PSD01.log")));
        }

        [Fact]
        public void SaveWritesTheReadingsUnderData()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            // The Data folder is removed first so that Single() finds exactly the one file this
            // save writes. Pump(500) gives the applet time to gather readings, so the file has at
            // least one data line.
            string data = Path.Combine(X, "Data");
            if (Directory.Exists(data))
                Directory.Delete(data, true);
            Pump(500);
            Click(Get<MainControl>(applet, "m_Main"), "buttonSave");
            string[] lines = File.ReadAllLines(Directory.GetFiles(data).Single());
            Assert.Equal("Time\tX\tY\tLaser power", lines[0]);
            // A data line must have the same four tab-separated fields as the header line.
            Assert.Equal(4, lines[1].Split('\t').Length);
            Assert.Contains(Get<ListBox>(applet, "listBoxStatus").Items.Cast<string>(), s => s.Contains("Readings saved to "));
            Close(applet);
        }

        [Fact]
        public void ConfigurationSaveWritesTheFileAndAppliesItButNotAnInvertedRange()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            MainControl main = Get<MainControl>(applet, "m_Main");
            ShowTab(applet, "tabPageSetUp");
            DataGridView grid = (DataGridView)Get<XmlViewer.XmlGrid>(applet, "m_xmlGridsetup").Controls[0];
            // Finds the grid row whose first cell holds the dotted property path and sets its
            // value cell. Single throws if the path is missing or appears twice.
            Action<string, string> edit = (name, value) => grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == name).Cells[1].Value = value;
            edit("InstrumentInformation.PollingInterval", "50");
            edit("Charts.Configuration.BufferDepth", "7");
            edit("Charts.Positions.YMin", "-0.5");
            edit("Charts.Positions.YMax", "0.5");
            Click(applet, "buttonSetupSave");
            // The new PollingInterval of 50 must reach the main tab as its refresh interval, so a
            // save takes effect without reopening the applet.
            Assert.Equal(50, main.RefreshInterval);
            Assert.Equal(7, main.BufferDepth);
            Assert.Equal(new[] { -0.5, 0.5 }, new[] { main.ChartPositionsMin, main.ChartPositionsMax });
            Assert.Contains("<BufferDepth>7</BufferDepth>", File.ReadAllText(InstrumentXml("PSD01")));
            // A minimum of 2 above a maximum of 1 is an inverted range. Saving it must leave the
            // chart on the -0.5 to 0.5 range applied just before.
            edit("Charts.Positions.YMin", "2");
            edit("Charts.Positions.YMax", "1");
            Click(applet, "buttonSetupSave");
            Assert.Equal(new[] { -0.5, 0.5 }, new[] { main.ChartPositionsMin, main.ChartPositionsMax });
            Close(applet);
        }
    
        [Fact]
        public void AboutListsTheAssemblyTheControllerAndTheBinDlls()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            Assert.StartsWith("CONEXPSD Applet:", Get<TextBox>(applet, "textBoxAboutHeader").Text);
            // Maps the first column of each About row to its second column. ToDictionary throws if
            // two rows share the same first text.
            var rows = Get<ListView>(applet, "listViewAbout").Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.SubItems[1].Text);
            Assert.Equal("CONEXPSD Applet", rows["Assembly"]);
            Assert.Equal("1.0.0.0", rows["File version"]);
            Assert.Equal("CONEX-PSD", rows["Supported models"]);
            Assert.Equal("CONEX-PSD 1.0.0", rows["Controller version"]);
            Assert.Equal("PSD01", rows["Instrument key"]);
            // The Stubs row and the CommandInterfaceConexPSD row come from the DLLs listed
            // alongside the applet assembly.
            Assert.Equal("1.0.0.0", rows["Stubs"]);
            Assert.True(rows.ContainsKey("CommandInterfaceConexPSD"));
            Close(applet);
        }

        [Fact]
        public void StatusListFiltersClearsAndHidesFromItsMenu()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            ListBox status = Get<ListBox>(applet, "listBoxStatus");
            // Of these three lines only the plain one stays in the list, stamped with a timestamp
            // of the form yyyy-MM-dd HH:mm:ss.fff followed by " - ".
            applet.InsertTextInStatusListBox("an error line");
            applet.InsertTextInStatusListBox("Successful line");
            applet.InsertTextInStatusListBox("Plain line");
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} - Plain line$", status.Items.Cast<string>().Single());
            Click(applet, "buttonClearListBox");
            Assert.Empty(status.Items);
            // Clearing the list also blanks the status bar.
            Assert.Equal("", Get<Label>(applet, "labelStatusBar").Text);
            int height = applet.Height;
            Get<ToolStripMenuItem>(applet, "MenuItemHideStatusBox").PerformClick();
            Assert.False(applet.StatusBoxStatus());
            // Hiding the status box shrinks the form by exactly the list's height. The second
            // click on the same menu item shows the box again.
            Assert.Equal(height - status.Height, applet.Height);
            Get<ToolStripMenuItem>(applet, "MenuItemHideStatusBar").PerformClick();
            Assert.False(applet.StatusBarStatus());
            Get<ToolStripMenuItem>(applet, "MenuItemHideStatusBox").PerformClick();
            Assert.True(applet.StatusBoxStatus());
            Close(applet);
        }

        [Fact]
        public void WithLogOnTheAppletLogFileReceivesItsLines()
        {
            string log = Path.Combine(X, "Logs", "ConexPSD_PSD01.log");
            // Deleting the log first means the asserted lines can only come from this run.
            File.Delete(log);
            CONEXPSDApplet applet = OpenApplet("PSD01", true);
            Close(applet);
            string text = File.ReadAllText(log);
            Assert.Contains("INFO [ConexPSD_PSD01] Log initialized", text);
            Assert.Contains("INFO [ConexPSD_PSD01] Configuration saved. Configuration loaded", text);
        }

        [Fact]
        public void HostCallsSelectTabsShowPagesAndSetTheStatusControls()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            // An unknown tab name such as "anything" selects the About tab.
            applet.SetAppletActiveTab("Diagnostics");
            Assert.Contains("Diagnostics", applet.AppletActiveTab());
            applet.SetAppletActiveTab("Configuration");
            Assert.Contains("Configuration", applet.AppletActiveTab());
            applet.SetAppletActiveTab("anything");
            Assert.Contains("About", applet.AppletActiveTab());
            TabControl tabs = Get<TabControl>(applet, "tabControl");
            // With false only Configuration and About stay. With true all four pages come back, in
            // the order the assertion lists.
            applet.UpdateTabVisible(false);
            Assert.Equal(new[] { "Configuration", "About" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            applet.UpdateTabVisible(true);
            Assert.Equal(new[] { "Configuration", "Main", "Diagnostics", "About" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            applet.SetStatusBoxStatus(false);
            applet.SetStatusBarStatus(false);
            Assert.False(applet.StatusBoxStatus() || applet.StatusBarStatus());
            Assert.Equal("Map Applet", applet.GetString("Title"));
            Close(applet);
        }

        [Fact]
        public void DeviceStateCodesAndDisconnectOnAFailedQuery()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01", true);
            ShowTab(applet, "tabPageDiagnostics");
            DeviceInterface device = Get<DeviceInterface>(applet, "m_ConexDevice");
            string response = "";
            Assert.True(device.IsReady());
            // Writing 1PW0 gives controller state 32, which still counts as ready.
            device.WriteCommand("1PW0", ref response);
            Assert.Equal(DeviceInterface.ControllerState32, device.GetControllerStatus());
            Assert.True(device.IsReady());
            // Closing the library link under the device makes the next status query fail. That
            // failure must mark communication as stopped and set the button back to Connect.
            Get<ConexPSD>(device, "m_ConexInterface").CloseInstrument();
            device.GetControllerStatus();
            Assert.True(device.IsCommunicationStopped);
            Assert.Equal("Connect", Get<Button>(applet, "buttonConnection").Text);
            // A link that opens but fails the version query is closed again.
            CommandLibraryTests.ScriptedLink link;
            // Swaps the device's private m_ConexInterface for a library wired to a ScriptedLink.
            // Setting Code to -1 then makes every write and query fail, so the connect attempt
            // cannot succeed.
            typeof(DeviceInterface).GetField("m_ConexInterface", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(device, CommandLibraryTests.Scripted(out link));
            link.Code = -1;
            Click(applet, "buttonConnection");
            Assert.Equal("Connect", Get<Button>(applet, "buttonConnection").Text);
            Assert.Null(Get<string>(link, "m_model"));
            Close(applet);
        }

        [Fact]
        public void AConfigurationThatDoesNotLoadLeavesTheAppletUsable()
        {
            // A new process starts with no configuration loaded.
            typeof(ConfigurationManager).GetField("m_configurationManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            // Clearing the static m_configurationManager field just above forces this applet to
            // load its configuration afresh. Replacing the number 100 with abc then makes that
            // instrument file fail to deserialize.
            string xml = File.ReadAllText(Path.Combine(X, "Config", "Pelrevan.CONEXPSD.Configuration.xml"));
            File.WriteAllText(InstrumentXml("PSD01"), xml.Replace("<PollingInterval>100<", "<PollingInterval>abc<"));
            CONEXPSDApplet applet = OpenApplet("PSD01", false, true);
            // Even with the broken configuration, the About page and the Diagnostics command file
            // must still work. A two-line script gives two entries in the command history.
            Assert.StartsWith("CONEXPSD Applet:", Get<TextBox>(applet, "textBoxAboutHeader").Text);
            Assert.Contains(Get<ListView>(applet, "listViewAbout").Items.Cast<ListViewItem>(), i => i.Text == "Instrument key");
            ShowTab(applet, "tabPageDiagnostics");
            string script = Path.Combine(X, "Config", "two.txt");
            File.WriteAllText(script, "1TE\n1TE\n");
            Call(applet, "ReadCommandFile", script, Get<DeviceInterface>(applet, "m_ConexDevice"));
            Assert.Equal(2, Get<ListBox>(applet, "listBoxCommandHistory").Items.Count);
            ShowTab(applet, "tabPageSetUp");
            Click(applet, "buttonSetupSave");
            // Saving the broken configuration puts the XmlSerializer exception message on the
            // status bar instead of throwing.
            Assert.StartsWith("There is an error in XML document", Get<Label>(applet, "labelStatusBar").Text);
            Close(applet);
            File.Delete(InstrumentXml("PSD01"));
        }
    }
}
