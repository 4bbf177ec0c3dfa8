/*
 * Base window for applets, with a tab control, a status list box that has a clear button, and a
 * status bar label; it implements IAppletBaseForm. Status updates may come from any thread: the
 * two update methods re-post themselves to the UI thread through the delegates the constructor
 * creates. InitializeLog pushes the assembly title, the file version and LogSource into the shared
 * LogManager, so derived forms set LogSource before calling it. The context-menu items toggle the
 * status box and status bar and resize the form to match.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using Pelrevan.CONEXPSD.AppletFormInterface;
using Diagnostics.Logging.Applet;
using XmlViewer;

namespace Pelrevan.CONEXPSD.AppletToolBox
{
    public partial class AppletBaseForm : Form, IAppletBaseForm
    {
        public Log ConexLog
        {
            get { return m_conexLog; }
            protected set { m_conexLog = value; }
        }
        public String LogSource
        {
            get { return m_logSource; }
            protected set { m_logSource = value; }
        }
        public String StatusBarText
        {
            // Write-only; it goes through UpdateLabelStatusBar, so it may be set from a worker
            // thread.
            set
            {
                UpdateLabelStatusBar(value);
            }
        }

        private String m_logSource = String.Empty;

        private Log m_conexLog;
        protected bool m_isLoaded;

        protected string m_configurationXML = string.Empty;
        protected string m_configurationXMLFileName = string.Empty;
        protected string m_configurationXMLPath = string.Empty;
        protected string m_configurationXMLFullPath = string.Empty;

        protected string m_errorXML = string.Empty;
        protected string m_configurationPath = string.Empty;
        protected string m_currentControllerError = String.Empty;


        protected XmlGrid m_xmlGridsetup;

        /// <summary>
        /// These delegate types let the update methods hand themselves to BeginInvoke when called
        /// off the UI thread.
        /// </summary>
        protected delegate void SetListboxStatusValue(String status);
        protected SetListboxStatusValue m_setListBoxDelegate;
        protected delegate void SetLabelStatusBarValue(String text);
        protected SetLabelStatusBarValue m_setLabelStatusBarDelegate;

        public AppletBaseForm()
        {
            InitializeComponent();
            // Both delegates must exist before any cross-thread status call, because the update
            // methods pass them to BeginInvoke.
            m_setListBoxDelegate = new SetListboxStatusValue(UpdateStatusListbox);
            m_setLabelStatusBarDelegate = new SetLabelStatusBarValue(UpdateLabelStatusBar);
        }

        protected void InitializeLog()
        {
            Assembly assembly = this.GetType().Assembly;
            // Index [0] requires the concrete form's assembly to carry AssemblyTitle and
            // AssemblyFileVersion attributes; without one this line or the next throws.
            String applicationName = ((AssemblyTitleAttribute)assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
            String applicationVersion = ((AssemblyFileVersionAttribute)assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version;
            LogManager.Instance.SetBaseProperty("loggingMechanism", typeof(SingleFileLoggingMethod).FullName);
            LogManager.Instance.SetBaseProperty("applicationName", applicationName);
            LogManager.Instance.SetBaseProperty("applicationVersion", applicationVersion);
            // Reads LogSource, which is empty unless a derived form has set it.
            LogManager.Instance.SetBaseProperty("instanceName", LogSource);
            LogManager.Instance.SetBaseProperty("logFileExtension", "log");
        }

        /// <summary>
        /// Returns the text unchanged; derived forms may override it to supply other strings.
        /// </summary>
        public virtual string GetString(string text)
        {
            return text;
        }

        public void UpdateStatusListbox(String status)
        {
            // Off the UI thread, the call is queued and returns at once; the queued call re-enters
            // this method on the UI thread and takes the normal path.
            if (listBoxStatus.InvokeRequired)
            {
                listBoxStatus.BeginInvoke(m_setListBoxDelegate, status);
                return;
            }

            // Each entry gets a local timestamp to the millisecond followed by " - ".
            String stateString = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " - ";
            listBoxStatus.Items.Add(stateString + status);
            // Scrolls so the newest entry is visible.
            listBoxStatus.TopIndex = listBoxStatus.Items.Count - 1;
        }

        public void UpdateLabelStatusBar(string text)
        {
            // Off the UI thread, the update is queued on the label and the method returns.
            if (listBoxStatus.InvokeRequired)
            {
                labelStatusBar.BeginInvoke(m_setLabelStatusBarDelegate, text);
                return;
            }
            
            labelStatusBar.Text = text;
        }

        private void buttonClearListBox_Click(object sender, EventArgs e)
        {
            listBoxStatus.Items.Clear();
            // Clearing the list also blanks the status bar.
            UpdateLabelStatusBar("");
        }

        public void InsertTextInStatusListBox(string msgString)
        {
            // Drops empty text, text containing lowercase "error" (the check is case-sensitive)
            // and text containing "Successful". For example, "Move done" is listed, but "Move
            // error" and "Move Successful" are not. A null message throws at IndexOf.
            if ((msgString != String.Empty) && (msgString.IndexOf("error") == -1) && (!msgString.Contains("Successful")))
            {
                UpdateStatusListbox(msgString);
            }
        }

        /// <summary>
        /// Empty hook for derived applets to override.
        /// </summary>
        public virtual void StartApplet(string[] parameterName, string[] parameterValue)
        {
        }

        public virtual void SetAppletActiveTab(string appletTab)
        {
        }

        public string AppletActiveTab()
        {
            // Returns the ToString() text of the selected TabPage, not its Name.
            return tabControl.SelectedTab.ToString();
        }

        public void SetStatusBoxStatus(bool stateStatusBox)
        {
            // Unlike the context-menu handlers, this does not resize the form, move the status bar
            // or change the menu check marks.
            listBoxStatus.Visible = stateStatusBox;
            buttonClearListBox.Visible = stateStatusBox;
        }

        public void SetStatusBarStatus(bool stateStatusBar)
        {
            labelStatusBar.Visible = stateStatusBar;
        }

        public bool StatusBarStatus()
        {
            return labelStatusBar.Visible;
        }

        public bool StatusBoxStatus()
        {
            return listBoxStatus.Visible;
        }

        private void MenuItemHideStatusBox_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked when Click fires, so unchecked here means
            // the user just hid the box.
            if (!MenuItemHideStatusBox.Checked)
            {
                listBoxStatus.Visible = false;
                buttonClearListBox.Visible = false;
                // Shrinks the form by the list box height (80 at design time) and moves the status
                // bar up by the same amount; the else branch reverses both.
                Height -= listBoxStatus.Height;
                labelStatusBar.Top -= listBoxStatus.Height;
            }
            else
            {
                listBoxStatus.Visible = true;
                buttonClearListBox.Visible = true;
                Height += listBoxStatus.Height;
                labelStatusBar.Top += listBoxStatus.Height;
            }
        }

        private void MenuItemHideStatusBar_Click(object sender, EventArgs e)
        {
            if (!MenuItemHideStatusBar.Checked)
            {
                labelStatusBar.Visible = false;
                // Only the form height changes; the list box is not moved.
                Height -= labelStatusBar.Height;
            }
            else
            {
                labelStatusBar.Visible = true;
                Height += labelStatusBar.Height;
            }
        }

    }
}
