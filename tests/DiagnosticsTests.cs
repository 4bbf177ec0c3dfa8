/*
 * Drives the diagnostics tab of an opened applet by reaching its private controls and fields by
 * name through the shared helpers. Each test opens the applet on one instrument, shows the tab and
 * closes the applet at the end. The tests cover typing and sending commands, the colours of
 * replies and refusals, the command history and Clear button, the connect button with the device's
 * polling flag, and sending a command file picked in the open dialog.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Pelrevan.CONEXPSD;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    public class DiagnosticsTests
    {
        /// <summary>
        /// The applet reacts to the command text itself: the Send button's enabled state follows
        /// it, as the whitespace and "1TS" cases below show.
        /// </summary>
        private static void Type(CONEXPSDApplet applet, string command)
        {
            Get<TextBox>(applet, "textBoxCommand").Text = command;
        }

        [Fact]
        public void SendShowsTheReplyInGreenAndARefusalInRed()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            ShowTab(applet, "tabPageDiagnostics");
            Button send = Get<Button>(applet, "buttonSend");
            RichTextBox responses = Get<RichTextBox>(applet, "richTextBoxResponse");
            // A whitespace-only command counts as empty and leaves Send disabled.
            Type(applet, "  ");
            Assert.False(send.Enabled);
            Type(applet, "1TS");
            Assert.True(send.Enabled);
            send.PerformClick();
            // Sent lines are echoed with ">>" and replies with "<<"; carriage returns are stripped
            // so the check holds whatever line ending the box uses.
            Assert.Equal(">>1TS\n<<1TS000010\n", responses.Text.Replace("\r", ""));
            // Selecting the first three characters of the reply line and reading SelectionColor
            // gives the colour of that run of text.
            responses.Select(responses.Text.IndexOf("<<1TS"), 3);
            Assert.Equal(System.Drawing.Color.Green.ToArgb(), responses.SelectionColor.ToArgb());
            Type(applet, "1XX?");
            send.PerformClick();
            // A refused command gets its message followed by an extra blank line.
            Assert.EndsWith("<<Command not recognised by the command interface\n\n", responses.Text.Replace("\r", ""));
            responses.Select(responses.Text.IndexOf("<<Command"), 3);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), responses.SelectionColor.ToArgb());
            // The refused command is still kept in history, in sending order after "1TS".
            Assert.Equal(new[] { "1TS", "1XX?" }, Get<ListBox>(applet, "listBoxCommandHistory").Items.Cast<string>());
            Close(applet);
        }

        [Fact]
        public void HistoryBringsACommandBackAndClearEmptiesTheTab()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            ShowTab(applet, "tabPageDiagnostics");
            ListBox history = Get<ListBox>(applet, "listBoxCommandHistory");
            foreach (string command in new[] { "1VE", "1TE" })
            {
                Type(applet, command);
                Click(applet, "buttonSend");
            }
            // Setting SelectedIndex does not raise Click, so the handler is called directly; index
            // 0 is the first command sent, "1VE".
            history.SelectedIndex = 0;
            Call(applet, "listBoxCommandHistory_Click", history, System.EventArgs.Empty);
            Assert.Equal("1VE", Get<TextBox>(applet, "textBoxCommand").Text);
            Click(applet, "buttonClear");
            Assert.Empty(history.Items);
            // Joining the two texts checks in one assertion that Clear emptied both the command
            // box and the response box.
            Assert.Equal("", Get<TextBox>(applet, "textBoxCommand").Text + Get<RichTextBox>(applet, "richTextBoxResponse").Text);
            Close(applet);
        }

        [Fact]
        public void DisconnectAndConnectToggleTheLinkAndPollingFollowsTheTab()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            DeviceInterface device = Get<DeviceInterface>(applet, "m_ConexDevice");
            Button connection = Get<Button>(applet, "buttonConnection");
            MainControl main = Get<MainControl>(applet, "m_Main");
            ShowTab(applet, "tabPageDiagnostics");
            // Polling has to stop while the diagnostics tab is shown; the test waits for this
            // through Until instead of reading the flag once.
            Assert.True(Until(() => !Get<bool>(device, "m_pollingFlag")));
            // The first click stops communication, so the button offers Connect, the status
            // reports the stop and file sending is disabled.
            connection.PerformClick();
            Assert.True(device.IsCommunicationStopped);
            Assert.Equal("Connect", connection.Text);
            Assert.Equal("Communication is stopped", main.StatusVal);
            Assert.False(Get<Button>(applet, "buttonSendFileCmdsX").Enabled);
            // The second click restores the link and the status.
            connection.PerformClick();
            Assert.False(device.IsCommunicationStopped);
            Assert.Equal("Disconnect", connection.Text);
            Assert.Equal("Communicating", main.StatusVal);
            Type(applet, "1TS");
            Assert.True(Get<Button>(applet, "buttonSend").Enabled);
            // Leaving the tab must switch polling back on.
            ShowTab(applet, "tabPageMain");
            Assert.True(Until(() => Get<bool>(device, "m_pollingFlag")));
            Close(applet);
        }

        [Fact]
        public void SendCommandFileSendsEachLineWithItsReply()
        {
            CONEXPSDApplet applet = OpenApplet("PSD01");
            ShowTab(applet, "tabPageDiagnostics");
            string script = Path.Combine(X, "Scripts1", "ps.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(script));
            File.WriteAllText(script, "1PS0.7\n1PS?\n");
            // The Open dialog is modal, so the click below blocks; a forms timer still ticks on
            // that dialog's message loop, and its one-second delay gives the dialog time to appear
            // before the tick fills it in.
            Timer answer = new Timer { Interval = 1000 };
            answer.Tick += (s, e) =>
            {
                // Types the file name in the open dialog and presses Open.
                answer.Stop();
                // Single fails the test unless exactly one form titled "Open" is showing.
                Form dialog = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Open");
                // The empty combo box is taken to be the file name field.
                dialog.Controls.OfType<ComboBox>().Single(c => c.Text == "").Text = script;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            };
            answer.Start();
            // The finally block stops and disposes the timer even when the click throws, so no
            // tick can fire later into another test.
            try
            {
                Click(applet, "buttonSendFileCmdsX");
            }
            finally
            {
                answer.Stop();
                answer.Dispose();
            }
            string text = Get<RichTextBox>(applet, "richTextBoxResponse").Text;
            // Lines are sent in file order: the set command is acknowledged as sent and followed
            // by a blank line, and the query then returns the value the first line set.
            Assert.Equal(">>1PS0.7\n<<1PS0.7 command sent\n\n>>1PS?\n<<1PS0.7\n", text.Replace("\r", ""));
            Close(applet);
        }
    }
}
