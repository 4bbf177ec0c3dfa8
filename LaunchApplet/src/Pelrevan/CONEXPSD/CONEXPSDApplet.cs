/*
 * Hosts a Windows Forms applet that drives one device through Main, Setup, Diagnostics and About
 * tabs, and keeps a per-applet XML configuration. The constructor sets default configuration paths
 * and wires the device and main control to the form. StartApplet then takes the caption and
 * instrument keys and runs ConfigureApplet, which derives applet-specific configuration and log
 * file names, copies the default configuration if needed, builds the setup grid and applies the
 * loaded settings to the device and main control. SetInstruments initialises the device from the
 * first key, and Load shows the setup grid, fills the About list and starts polling. Polling stops
 * while Diagnostics is shown, where commands typed or read from a file are sent and echoed, and
 * closing the form saves the configuration and stops the device.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using Pelrevan.CONEXPSD.AppletFormHandler;

using XmlViewer;

using Properties = global::CONEXPSD.StandAlone.Properties;

namespace Pelrevan.CONEXPSD
{
    /// <summary>
    /// Main Applet Class
    /// </summary>
    public class CONEXPSDApplet : AppletToolBox.AppletBaseForm
    {
        /// <summary>
        /// Constants.
        /// </summary>
        private const int MIN_POLLING_INTERVAL = 20;
        /// <summary>
        /// Capacity of the parallel name and version arrays for the About list; a Bin folder with
        /// more DLLs than this shows only this many.
        /// </summary>
        private const int MAX_NB_ASSEMBLIES = 20;
        private const bool ENABLE_MULTIPLE_APPLET_CONFIGURATION = true;

        // Fields
        private ConfigurationManager m_configManager = null;
        /// <summary>
        /// Parallel to m_strAssVers: index i holds the name of the i-th DLL read from the Bin
        /// folder, filled by GetAssembliesFromBinFolder.
        /// </summary>
        private string[] m_strAssName;
        /// <summary>
        /// Version string matching m_strAssName at the same index.
        /// </summary>
        private string[] m_strAssVers;
        /// <summary>
        /// Number of DLL files found in the Bin folder. It can exceed MAX_NB_ASSEMBLIES, so readers
        /// must bound their loops by both values.
        /// </summary>
        private int m_nbAssemblies;
        /// <summary>
        /// Set only through EnableLog. ConfigureApplet reads it to decide whether to create the log
        /// once the applet-specific log name is known.
        /// </summary>
        private bool m_bLogEnabled;
        /// <summary>
        /// Values of every start parameter whose name contains "InstrumentKey", in parameter order;
        /// SetInstruments uses only the first.
        /// </summary>
        private List<string> m_instrumentKeys;
        private string m_configurationXMLDefaultPath; // Default Configuration file path, used if there is no specific configuration file
        /// <summary>
        /// Built once in the constructor and never changed, so it still points at the shared
        /// default file after ConfigureApplet renames the working file.
        /// </summary>
        private string m_configurationXMLDefaultFullPath; // Full Default Configuration file path

        // Designer fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPageDiagnostics;
        private System.Windows.Forms.ListBox listBoxCommandHistory;
        private System.Windows.Forms.RichTextBox richTextBoxResponse;
        private System.Windows.Forms.TextBox textBoxCommand;
        private System.Windows.Forms.Label labelCmdHistory;
        private System.Windows.Forms.Button buttonSendFileCmdsX;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Label labelResponse;
        private System.Windows.Forms.Label labelCommand;
        private System.Windows.Forms.TabPage tabPageMain;
        private MainControl m_Main;
        private System.Windows.Forms.Button buttonConnection;

        /// <summary>
        /// Disable the controls and show the setup page when there is no communication
        /// </summary>
        private void DisableAllWhenNotCommunicating()
        {
            // Turns off Send and Send Command file, then switches to Setup so the user can correct
            // the configuration.
            DisableBtnFrmDiagnosticTab();
            tabControl.SelectedTab = tabPageSetUp;
        }

        /// <summary>
        /// The one device this applet talks to. Its key is applied later by InitializeApplet in
        /// InitApplet.
        /// </summary>
        private DeviceInterface m_ConexDevice = new DeviceInterface(string.Empty);

        /// <summary>
        /// Replaced by the "Caption" start parameter when present. It feeds both the window title
        /// and the applet-specific file names.
        /// </summary>
        private string m_strAppletName = "Pelrevan CONEX-PSD"; 

        /// <summary>
        /// Renamed by ConfigureApplet before the log is opened there.
        /// </summary>
        private string m_LogFileName = Properties.Resources.ConexPSD;
        private string m_LogSourceName = Properties.Resources.LogSource;

        /// <summary>
        /// Parent of the folder holding the executing assembly; Config, Data, Bin and Scripts1 are
        /// all resolved beneath it.
        /// </summary>
        private string m_assemblyPath = String.Empty;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CONEXPSDApplet()
        {
            // Applies the resource log source until ConfigureApplet replaces it with one derived
            // from the applet name.
            LogSource = m_LogSourceName;
            // Constructor

            m_strAssName = new string[MAX_NB_ASSEMBLIES];
            // Both arrays are allocated to full capacity up front, so GetAssembliesFromBinFolder
            // fills slots in place without resizing.
            m_strAssVers = new string[MAX_NB_ASSEMBLIES];

            // If the assembly sits in X\Bin, this yields X, one level above the assembly's own
            // folder.
            m_assemblyPath = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
            m_configurationPath = @"\Config\";
            m_configurationXMLFileName = "Pelrevan.CONEXPSD.Configuration.xml";
            m_configurationXMLPath = m_configurationPath + m_configurationXMLFileName;
            m_configurationXMLDefaultPath = m_configurationXMLPath;
            // Until ConfigureApplet runs, the full path points at the default file, e.g.
            // X\Config\Pelrevan.CONEXPSD.Configuration.xml.
            m_configurationXMLFullPath = m_assemblyPath + m_configurationXMLPath;
            // Both full paths are identical at this point and diverge only after ConfigureApplet
            // adds the applet-name suffix to the working file.
            m_configurationXMLDefaultFullPath = m_assemblyPath + m_configurationXMLDefaultPath;

            InitializeComponent();
            // Removing and re-adding the About page moves it to the end of the tab strip, after
            // the pages the designer added.
            tabControl.TabPages.Remove(tabPageAbout);
            tabControl.TabPages.Add(tabPageAbout);

            // The device and main control are given this form as their FormInterface before any
            // configuration or initialisation is done.
            m_ConexDevice.FormInterface = this;

            m_Main.FormInterface = this;
            // Each connection change flips the Diagnostics buttons and the Connect/Disconnect
            // caption through EnableDiagnosticsPageButtons.
            m_ConexDevice.ConnectionChanged += new ChangedConnectionHandler(Device_ConnectionChanged);

            m_setListBoxDelegate = UpdateStatusListbox;

        }

        // Public method to force the log to disabled or enabled
        public void EnableLog(bool bEnabled)
        {
            // Disabling only clears the flag; a log that already exists is kept and still written
            // to wherever ConexLog is not null.
            m_bLogEnabled = bEnabled;

            // Force log initialization  if not done yet
            if (bEnabled && ConexLog == null)
            {
                // If this runs before StartApplet, the log opens under the unsuffixed resource
                // file name, and ConfigureApplet then skips its own log set-up because ConexLog is
                // already set.
                InitializeLog();

                ConexLog = Diagnostics.Logging.Applet.LogManager.Instance.GetLog(m_LogFileName);

                if (ConexLog != null)
                {
                    ConexLog.Info(LogSource, Properties.Resources.Load_Config);
                    ConexLog.Info(LogSource, Properties.Resources.Log_Initialze);
                }
            }
        }

        void Device_ConnectionChanged(bool isStopped)
        {
			// isStopped true disables the buttons and captions the button "Connect"; false enables
			// them and captions it "Disconnect".
			EnableDiagnosticsPageButtons(!isStopped);
        }

        /// <summary>
        /// Initialize the applet
        /// </summary>
        /// <param name="deviceKey"></param>
        /// <param name="dev"></param>
        /// <returns></returns>
        private bool InitApplet(string deviceKey, DeviceInterface dev)
        {
            string logMessage;
            // The out log message is ignored; the outcome is reported through ConexLog and the
            // status bar below.
            bool initSuccessful = dev.InitializeApplet(deviceKey, out logMessage);
            // The stopped state is tested before the return value, so a stopped device reports
            // registration failure even if initialisation returned true.
            if (dev.IsCommunicationStopped)
            {
                // Communication was stopped
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_Registration_Failure);
                }
                labelStatusBar.Text = Properties.Resources.Error_Registration_Failure;
            }
            else if (initSuccessful)
            {
                // Communication successful
                if (ConexLog != null)
                {
                    ConexLog.Info(LogSource, Properties.Resources.Communication_Initialized);
                }
                labelStatusBar.Text = Properties.Resources.Initialized;
            }
            else
            {
                // Communication was not stopped bur an error occur
                dev.StopApplet();
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Communication_Initialization_Fail);
                }
                labelStatusBar.Text = Properties.Resources.InitializeFailed;
            }

            // The caller uses this value to choose between initialising the main control with the
            // device or with null.
            return initSuccessful;
        }

        /// <summary>
        /// Configure the applet - load the configuration, apply it to the various elements
        /// </summary>
        private void ConfigureApplet()
        {
            try
            {
                // Take into account potential applet name modifications due to multiconfiguration, could affect both the Logfile and the XMLConfiguration file
                string appletName = m_strAppletName;
                // Each of the characters \ / : * ? < > | becomes '_' so the name can be part of a
                // file name; "A/B" becomes "A_B".
                foreach (char s in @"\/:*?<>|")
                    appletName = appletName.Replace(s, '_');

                // Multiple Applet Configuration
                m_configurationXMLFileName = m_configurationXMLFileName.Replace(".xml", string.Format("_{0}.xml", appletName)); 
                // Example: caption "Bench 1" turns Pelrevan.CONEXPSD.Configuration.xml into
                // Pelrevan.CONEXPSD.Configuration_Bench 1.xml. The field is changed in place, so a
                // second call would add a second suffix.
                m_configurationXMLPath = m_configurationPath + m_configurationXMLFileName;
                m_configurationXMLFullPath = m_assemblyPath + m_configurationXMLPath;

                // Every '.' gains the suffix in front of it, e.g. a log name "a.log" with applet
                // name "Bench" becomes "a_Bench.log", and the source below becomes "a_Bench".
                m_LogFileName = m_LogFileName.Replace(".", string.Format("_{0}.", appletName));
                m_LogSourceName = m_LogFileName.Split('.')[0];
                LogSource = m_LogSourceName;

                // If no configuration file is found, copy the existing default one
                if (!File.Exists(m_configurationXMLFullPath))
                {
                    // The first start under a new name seeds its own file from the shared default.
                    // A missing default makes File.Copy throw, which the catch blocks below
                    // report.
                    File.Copy(m_configurationXMLDefaultFullPath, m_configurationXMLFullPath);
                }

                // The grid is built on the applet-specific file before it is read, so
                // FillSetupController and SaveXMLConfiguration work on the same path.
                m_xmlGridsetup = new XmlGrid(m_configurationXMLFullPath);

                // Pushes the polling interval, buffer depth and chart limits from the file into
                // the device and the main control.
                ReadXMLConfigurationFile();

                // Force log initialization now if not done yet
                if (m_bLogEnabled && ConexLog == null)
                {
                    // Runs here, after the renaming above, so the log uses the applet-specific
                    // file name.
                    InitializeLog();

                    ConexLog = Diagnostics.Logging.Applet.LogManager.Instance.GetLog(m_LogFileName);

                    if (ConexLog != null)
                    {
                        ConexLog.Info(LogSource, Properties.Resources.Load_Config);
                        ConexLog.Info(LogSource, Properties.Resources.Log_Initialze);
                    }
                }
            }
            catch (DirectoryNotFoundException excpt)
            {
                // The specific catch must come before IOException, which it derives from. All
                // three handlers report the same way, to the status list and to the log if one
                // exists.
                InsertTextInStatusListBox("ConfigureApplet : " + Properties.Resources.Error_Path + excpt.Message);
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_Path + excpt.Message);
                }
            }
            catch (IOException excpt)
            {
                InsertTextInStatusListBox("ConfigureApplet : " + Properties.Resources.Error_Path + excpt.Message);
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_Path + excpt.Message);
                }
            }
            catch (Exception excp)
            {
                InsertTextInStatusListBox("ConfigureApplet : " + Properties.Resources.Error_Path + excp.Message);
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_Path + excp.Message);
                }
            }
        }

        /// <summary>
        /// Update the various tab pages
        /// </summary>
        /// <param name="isVisible"></param>
        public void UpdateTabVisible(bool isVisible)
        {
			// Position where the next page is inserted; 1 places Main right after the first tab
			// and Diagnostics right after Main.
			int idx = 1;

            if (!isVisible)
            {
                // Hiding removes Main and Diagnostics only if they are present, so repeated calls
                // do nothing more.
                if (tabControl.TabPages.Contains(tabPageMain))
                {
                    tabControl.TabPages.Remove(tabPageMain);
                }
            }
            else
            {
                if (!tabControl.TabPages.Contains(tabPageMain))
                {
                    // Inserting only when absent keeps a page from appearing twice when the method
                    // is called again with true.
                    tabControl.TabPages.Insert(idx, tabPageMain);
                }
				// idx only advances on the visible branch, so Diagnostics follows Main.
				idx++;
            }

            if (!isVisible)
            {
                if (tabControl.TabPages.Contains(tabPageDiagnostics))
                {
                    tabControl.TabPages.Remove(tabPageDiagnostics);
                }
            }
            else
            {
                if (!tabControl.TabPages.Contains(tabPageDiagnostics))
                {
                    tabControl.TabPages.Insert(idx, tabPageDiagnostics);
                }
				// Hidden or shown, Setup and About are never touched here.
				idx++;
            }
        }

        /// <summary>
        /// This is called when this applet is started
        /// </summary>
        /// <param name="parameterName">Name of the parameter defined in Viewer.</param>
        /// <param name="parameterValue">Value of the parameter defined in Viewer.</param>
        public override void StartApplet(string[] parameterName, string[] parameterValue)
        {
            try
            {
                // Names and values are parallel lists. A missing values array, or one shorter than
                // the names, throws and is reported by the catch below.
                List<string> paramNames = parameterName.ToList<string>();
                List<string> paramValues = parameterValue.ToList<string>();

                if (paramNames.Contains("Caption"))
                {
                    // IndexOf takes the first "Caption" entry if the name appears more than once.
                    m_strAppletName = paramValues[paramNames.IndexOf("Caption")];
                }
                // The name must be set before ConfigureApplet, because the configuration and log
                // file names are derived from it.
                Text = m_strAppletName;

                // Runs once per start; see the in-place renaming inside it.
                ConfigureApplet();

                // Retrieve the instrument keys
                m_instrumentKeys = new List<string>();
                for (int cnt = 0; cnt < paramNames.Count; cnt++)
                {
                    // Contains matches any name holding the text, so "InstrumentKey1" and
                    // "InstrumentKey2" are both collected, in parameter order.
                    if (paramNames[cnt].Contains("InstrumentKey"))
                    {
                        m_instrumentKeys.Add(paramValues[cnt]);
                    }
                }

                // Configure the applet
                SetInstruments();

                // Select the main page, update the position and laser power
                if (m_ConexDevice.IsOpened)
                {
                    // Only an opened device moves the user to Main and gets an immediate position
                    // and laser power read.
                    tabControl.SelectedTab = tabPageMain;
                    m_ConexDevice.UpdatePositionsAndLaserPower();
                }

                //Set version on main text row
                this.Text = string.Format("{0} {1}", m_strAppletName, m_ConexDevice.ControllerVersion);
            }
            catch (Exception e)
            {
                // Any failure during start is shown in a message box and logged if a log exists,
                // and the form stays open.
                MessageBox.Show("StartApplet exception:" + e.Message);
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, "StartApplet exception:" + e.Message);
                }

            }
        }

        /// <summary>
        /// Finish applet configuration
        /// </summary>
        private void SetInstruments()
        {
			try
			{
				// Stays false when there are no instrument keys, which takes the not-communicating
				// path below.
				bool isSuccess = false;

				if (m_instrumentKeys.Count > 0)
				{
					// Only the first collected key is used, even when several were passed.
					isSuccess = InitApplet(m_instrumentKeys[0], m_ConexDevice);
					if (isSuccess)
					{
						// On success the main control is bound to the device; otherwise it gets
						// null and false below.
						m_Main.initializeInterface(m_ConexDevice, true);
					}
				}

				if (!isSuccess)
				{
					m_Main.initializeInterface(null, false);
					// Without a working device the Diagnostics buttons are disabled and the Setup
					// page is selected.
					DisableAllWhenNotCommunicating();
				}
				else
				{
					// Button state is recomputed from the device state and the command text rather
					// than forced on.
					EnableBtnFrmDiagnosticTab();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(string.Format("Conex-PSD Applet SetInstruments: {0}",e.Message));
			}
        }

        /// <summary>
        /// Form load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CONEXPSDApplet_Load(object sender, EventArgs e)
        {
			// m_xmlGridsetup is created only in ConfigureApplet, so if the form loads before
			// StartApplet the setup panel stays empty.
			FillSetupController();
			FillAboutDataGrid();
			// Polling and the main control's timers start on load whatever the outcome of
			// SetInstruments.
			m_ConexDevice.StartPolling();
			m_Main.StartTimers();

			// Requires an AssemblyDescriptionAttribute on the assembly; indexing [0] throws if
			// there is none, and nothing here catches it.
			textBoxAboutHeader.Text = ((AssemblyDescriptionAttribute)(this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0])).Description;
        }

        /// <summary>
        /// Form closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CONEXPSDApplet_FormClosing(object sender, FormClosingEventArgs e)
        {
			// Every failure is swallowed so closing always goes ahead.
			try
			{
				if (m_ConexDevice != null)
				{
					// Polling stops before the save so the device is no longer polled while the
					// configuration is written and reloaded.
					m_ConexDevice.StopPolling();
				}

				// Saving on close keeps unsaved grid edits, the same as pressing the Setup save
				// button.
				SaveXMLConfiguration();
			}
			catch (Exception)
			{
			}
        }

        /// <summary>
        /// Form closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CONEXPSDApplet_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after FormClosing, so the applet is stopped only once polling has ended and the
            // configuration has been saved.
            m_ConexDevice.StopApplet();
        }

        /// <summary>
        /// Display the setup controller
        /// </summary>
        private void FillSetupController()
        {
            try
            {
                // Null when ConfigureApplet has not run or failed before the grid was built.
                if (m_xmlGridsetup != null)
                {
                    // Filling the panel lets the grid resize with the Setup page.
                    m_xmlGridsetup.Dock=DockStyle.Fill;
                    panelSetUp.Controls.Add(m_xmlGridsetup);
                }
            }
            catch (ArgumentException excpt)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, "FillSetupController exception: " + excpt.Message);
                }
            }
        }

        /// <summary>
        /// Save setup button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSetupSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Only InvalidOperationException is caught; other failures propagate from the
                // click handler.
                SaveXMLConfiguration();
            }
            catch (InvalidOperationException excpt)
            {
                // The grid has written a value that the configuration cannot read back.
                labelStatusBar.Text = excpt.Message;
            }
        }

        /// <summary>
        /// Read the XML configuration file
        /// </summary>
        private void ReadXMLConfigurationFile()
        {
            try
            {
                // Shared configuration instance; the loaded Config is read later by
                // SaveXMLConfiguration, ReadCommandFile and FillAboutDataGrid.
                m_configManager = ConfigurationManager.GetInstance();
                if (m_configManager != null)
                {
                    // If no configuration file is found, copy the existing default one
                    if (!File.Exists(m_configurationXMLFullPath))
                    {
                        // Repeats ConfigureApplet's check so this method also works when the
                        // working file was deleted in between.
                        File.Copy(m_configurationXMLDefaultFullPath, m_configurationXMLFullPath);
                    }
                    m_configManager.loadConfiguration(m_configurationXMLFullPath);

                    // Apply the configration parsed to the various elements
                    m_ConexDevice.PollingInterval = m_configManager.Config.InstrumentInformation.PollingInterval;
                    m_Main.RefreshInterval = m_configManager.Config.InstrumentInformation.PollingInterval;
                    // The data folder sits beside Config under m_assemblyPath, e.g. X\Data.
                    m_Main.m_strDataPath = m_assemblyPath + @"\Data";
                    m_Main.BufferDepth = m_configManager.Config.Charts.Configuration.BufferDepth;
                    // Default positions values are meaningless, so don't replace with invalid ones, use default instead
                    if (m_configManager.Config.Charts.Positions.YMax > m_configManager.Config.Charts.Positions.YMin)
                        m_Main.ChartPositionsMax = m_configManager.Config.Charts.Positions.YMax;
                    if (m_configManager.Config.Charts.Positions.YMin < m_configManager.Config.Charts.Positions.YMax)
                        m_Main.ChartPositionsMin = m_configManager.Config.Charts.Positions.YMin;
                }
            }
            catch (DirectoryNotFoundException excpt)
            {
                // Only directory and other IO failures are caught here; a parse failure inside
                // loadConfiguration passes to ConfigureApplet's general catch.
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_Path + excpt.Message);
                }
            }
            catch (IOException excpt)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_Path + excpt.Message);
                }
            }
        }

        /// <summary>
        /// Save the XML configuration
        /// </summary>
        private void SaveXMLConfiguration()
        {
            // Nothing is saved before ConfigureApplet has created both the manager and the grid.
            if (m_configManager != null && m_xmlGridsetup != null)
            {
                // The grid's save step runs first, and only then is the configuration reloaded
                // from the same path the grid was built on.
                m_xmlGridsetup.BtnSave_Click();
                m_configManager.loadConfiguration(m_configurationXMLFullPath);
                labelStatusBar.Text = Properties.Resources.Config_Save;
                if (ConexLog != null)
                {
                    ConexLog.Info(LogSource, Properties.Resources.Config_Save + Properties.Resources.Load_Config);
                }

                 // Apply the configration parsed to the various elements
                if (m_ConexDevice.PollingInterval != m_configManager.Config.InstrumentInformation.PollingInterval)
                {
                    m_ConexDevice.PollingInterval = m_configManager.Config.InstrumentInformation.PollingInterval;
                    m_Main.RefreshInterval = m_configManager.Config.InstrumentInformation.PollingInterval;
                }
                if (m_Main.BufferDepth != m_configManager.Config.Charts.Configuration.BufferDepth)
                {
                    m_Main.BufferDepth = m_configManager.Config.Charts.Configuration.BufferDepth;
                }
                // Default positions values are meaningless, so don't replace with invalid ones, use default instead
                if (m_Main.ChartPositionsMax != m_configManager.Config.Charts.Positions.YMax && m_configManager.Config.Charts.Positions.YMax > m_configManager.Config.Charts.Positions.YMin)
                {
                    m_Main.ChartPositionsMax = m_configManager.Config.Charts.Positions.YMax;
                }
                if (m_Main.ChartPositionsMin != m_configManager.Config.Charts.Positions.YMin && m_configManager.Config.Charts.Positions.YMin < m_configManager.Config.Charts.Positions.YMax)
                {
                    m_Main.ChartPositionsMin = m_configManager.Config.Charts.Positions.YMin;
                }
            }
        }

        /// <summary>
        /// Tab selection called when the tab is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
			try
			{
				// Main tab page or diagnostics page
				if (e.TabPage == tabPageDiagnostics)
				{
					// Polling is paused while Diagnostics is shown; any other page, including
					// Setup and About, restarts it.
					m_ConexDevice.StopPolling();
				}
				else
				{
					// Start the automatic position and laser power updates
					m_Main.StartTimers();
					m_ConexDevice.StartPolling();

					// An immediate position and laser power read is requested only for Main and
					// only while communication is running.
					if (e.TabPage == tabPageMain && !m_ConexDevice.IsCommunicationStopped)
					{
						m_ConexDevice.UpdatePositionsAndLaserPower();
					}
				}
			}
			catch (Exception excpt)
			{
				// Failures on a tab change go to a message box and are not logged.
				MessageBox.Show("tabControl_Selected exception: " + excpt.Message);
			}
        }

        /// <summary>
        /// Text changed on send command field
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxCommand_TextChanged(object sender, EventArgs e)
        {
            // Text made only of whitespace counts as empty and disables Send.
            if (textBoxCommand.Text.Trim() == String.Empty)
            {
                buttonSend.Enabled = false;
            }
            else
            {
                // Non-empty text enables Send only while communicating; otherwise the button is
                // left as it is.
                if (!m_ConexDevice.IsCommunicationStopped)
                {
                    buttonSend.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Connect or disconnect the instrument - diagnostics page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonConnection_Click(object sender, EventArgs e)
        {
            if (m_ConexDevice.IsCommunicationStopped)
            {
                if (m_ConexDevice != null)
                {
                    // Polling restarts only when Connect returns true; on failure the buttons and
                    // caption stay unchanged.
                    if (m_ConexDevice.Connect())
                    {
						EnableDiagnosticsPageButtons(true);
                        m_ConexDevice.StartPolling();
                    }
                }
            }
			else
			{
				if (m_ConexDevice != null && !m_ConexDevice.IsCommunicationStopped)
				{
					// Disable send button to leave time to the stop polling command
					EnableDiagnosticsPageButtons(false);
					m_ConexDevice.StopPolling();
					m_ConexDevice.Disconnect(); 
				}
			}
        }

        /// <summary>
        /// Clear button clicked, clear all fields
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Clears the history, the command field and the response log; the status list is left
            // alone.
            listBoxCommandHistory.Items.Clear();
            textBoxCommand.Text = String.Empty;
            richTextBoxResponse.Text = String.Empty;
        }

        /// <summary>
        /// Send button clicked send command to device
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            Send(m_ConexDevice);
        }

        /// <summary>
        /// Sending command to device and print command and response on the diagnostic tab and on the listbox
        /// </summary>
        /// <param name="dev"></param>
        private void Send(DeviceInterface dev)
        {
            try
            {
                string response = string.Empty;

                if (!dev.IsCommunicationStopped)
				{
					// Send command to device and print command and response on the diagnostic tab and on the listbox
                    int success = dev.WriteCommand(textBoxCommand.Text, ref response);
					DisplayResponse(dev.ShortName, textBoxCommand.Text, response, success);
                }
                // The field is cleared even when nothing was sent. That raises TextChanged, which
                // disables Send again.
                textBoxCommand.Text = string.Empty;
            }
            catch (Exception excpt)
            {
                if (ConexLog != null)
                {
                    // Failures are only logged; the user sees no message box.
                    ConexLog.Error(LogSource, "Exception occured when sending command to instrument. Message = " + excpt.Message);
                }                
            }
        }

		/// <summary>
		/// Send Command file button clicked, send a command file through the main control's device
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonSendFileCmdsX_Click(object sender, EventArgs e)
		{
			// The command file goes through the main control's device, not through m_ConexDevice
			// directly.
			buttonSendFileCmds(m_Main);
		}
        /// <summary>
        /// Send the commands of a command file to the device
        /// </summary>
        /// <param name="mainControl"></param>
        private void buttonSendFileCmds(MainControl mainControl)
        {
            // Both buttons stay disabled while the dialog is open and while the file is being
            // sent.
            DisableBtnFrmDiagnosticTab();
            string myPath = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
            // Scripts are looked for in X\Scripts1, next to Config and Bin.
            myPath += "\\Scripts1\\";
            openFileDialogSendFileCmd.InitialDirectory = myPath;
            openFileDialogSendFileCmd.Filter = "txt files (*.txt)|*.txt";
            DialogResult response = openFileDialogSendFileCmd.ShowDialog();
            if (response == DialogResult.OK)
            {
                ReadCommandFile(openFileDialogSendFileCmd.FileName, mainControl.Device);
                textBoxCommand.Text = string.Empty;
            }

            // The main control's status is set whether the dialog was confirmed or cancelled.
            mainControl.StatusVal = Properties.Resources.Communicating;

            // Re-enabling follows the current device state and command text, so a device that
            // stopped during the file run leaves the buttons off.
            EnableBtnFrmDiagnosticTab();
        }

        /// <summary>
        /// Open and read the command file (*.txt). each line of command is printed on the diagnostic tab and on the listbox
        /// </summary>
        /// <param name="file"></param>
        private void ReadCommandFile(string file, DeviceInterface dev)
        {
            string str = "";
            StreamReader srReader = null;

            try
            {
                srReader = new StreamReader(file);
                InsertTextInStatusListBox(Properties.Resources.Reading_Command_File);

                // One command per line, sent in file order; an empty line is still written, but
                // DisplayResponse leaves it out of the history.
                while (!srReader.EndOfStream)
                {
                    str = srReader.ReadLine();

                    string response = "";
                    int success = dev.WriteCommand(str, ref response);
                    DisplayResponse(dev.ShortName, str, response, success);

                    // Breath
                    if (!srReader.EndOfStream)
                    {
                        // DoEvents lets the form repaint and show each response before the pause
                        // that comes before the next line.
                        Application.DoEvents();
                        // Without a loaded configuration there is no delay to wait.
                        if (m_configManager != null && m_configManager.Config != null)
                            Thread.Sleep(m_configManager.Config.Diagnostics.Delay);
                    }
                }

                // Closing again in finally is harmless; finally also closes the reader when
                // writing a line throws.
                srReader.Close();
            }
            catch (FileNotFoundException e)
            {
                // FileNotFoundException must come before IOException, which it derives from; both
                // only log.
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_FileOpen + e.Message);
                }
            }
            catch (IOException e)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_FileOpen + e.Message);
                }
            }
            finally
            {
                if (srReader != null)
                {
                    srReader.Close();
                }
            }
        }

        /// <summary>
        /// Disable buttons from the diagnostic tab
        /// </summary>
        private void DisableBtnFrmDiagnosticTab()
        {
            // Unlike the designer's initial state, the Connect/Disconnect button is left enabled.
            buttonSend.Enabled = false;
            buttonSendFileCmdsX.Enabled = false;
        }

        /// <summary>
        /// Enable buttons from the diagnostic tab
        /// </summary>
        private void EnableBtnFrmDiagnosticTab()
        {
            // Send also needs non-whitespace command text, matching textBoxCommand_TextChanged.
            buttonSend.Enabled = !m_ConexDevice.IsCommunicationStopped && !String.IsNullOrEmpty(textBoxCommand.Text.Trim());
            buttonSendFileCmdsX.Enabled = !m_ConexDevice.IsCommunicationStopped;

        }

		/// <summary>
		/// Enable or disable the diagnostics page buttons
		/// </summary>
		/// <param name="bEnabled"></param>
		public void EnableDiagnosticsPageButtons(bool bEnabled)
		{
			// Both branches apply bEnabled to the two buttons alike; only the caption differs.
			// Enabling here turns Send on even with an empty command field.
			if (bEnabled)
			{
				buttonConnection.Text = Properties.Resources.Disconnect;
				buttonSend.Enabled = bEnabled;
				buttonSendFileCmdsX.Enabled = bEnabled;
			}
			else
			{
				buttonConnection.Text = Properties.Resources.Connect;
				buttonSend.Enabled = bEnabled;
				buttonSendFileCmdsX.Enabled = bEnabled;
			}

		}

		/// <summary>
		/// Display the diagnistic 
		/// </summary>
		/// <param name="command"></param>
		/// <param name="response"></param>
		/// <param name="successResp"></param>
		private void DisplayResponse(string devShortName, string command, string response, int successResp)
		{
			// Empty commands are skipped by the history insert, but the echo below is still
			// written.
			InsertTextInCommandHistoryListBox(command);
			// richTextBoxResponse_TextChanged keeps the caret at the end, so the colour set here
			// applies to the next appended text. With short name "D1" and command "X" this appends
			// "D1>>X".
			richTextBoxResponse.SelectionColor = Color.Blue;
			richTextBoxResponse.AppendText(string.Format("{0}>>{1}\r\n",devShortName, command));

			// Zero is success: green with the response, or, when the response is empty, the
			// command followed by the Send_Command text.
			if (successResp == 0)
			{
				if (response != "")
				{
					richTextBoxResponse.SelectionColor = Color.Green;
					richTextBoxResponse.AppendText(string.Format("{0}<<{1}\r\n", devShortName, response));
					if (ConexLog != null)
					{
						ConexLog.Info(LogSource, Properties.Resources.Command_Response + response);
					}
					labelStatusBar.Text = Properties.Resources.Command_Execution_Sucessful;
				}
				else
				{
					richTextBoxResponse.SelectionColor = Color.Green;
					richTextBoxResponse.AppendText(string.Format("{0}<<{1} {2}\r\n",devShortName, command, Properties.Resources.Send_Command));
					richTextBoxResponse.AppendText("\r\n");
					if (ConexLog != null)
					{
						ConexLog.Info(LogSource, command + " " + Properties.Resources.Send_Command);
					}
					labelStatusBar.Text = Properties.Resources.Send_Command;
				}
			}
			else
			{
				// Any nonzero result is shown in red with the device's response text.
				richTextBoxResponse.SelectionColor = Color.Red;
				richTextBoxResponse.AppendText(string.Format("{0}<<{1}\r\n", devShortName, response));
				richTextBoxResponse.AppendText("\r\n");
				if (ConexLog != null)
				{
					// The method name is read at run time, so it always yields DisplayResponse.
					ConexLog.Info(LogSource, MethodBase.GetCurrentMethod().Name + " " + Properties.Resources.Error_InCommandExecution + response);
				}
				labelStatusBar.Text = MethodBase.GetCurrentMethod().Name + " " + Properties.Resources.Error_InCommandExecution;
			}
		}

        /// <summary>
        /// Text changed on response field
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void richTextBoxResponse_TextChanged(object sender, EventArgs e)
        {
            // Always go to the last text input
            richTextBoxResponse.SelectionStart = richTextBoxResponse.Text.Length;
            // Runs after every change, including Clear, keeping the newest response in view.
            richTextBoxResponse.ScrollToCaret();
        }

        /// <summary>
		/// Insert text in the command history list. The command history contains all the inputs, warning or response.
        /// </summary>
        /// <param name="command"></param>
        private void InsertTextInCommandHistoryListBox(string command)
        {
            // Blank commands from command files are left out of the history.
            if (command != string.Empty)
            {
                listBoxCommandHistory.Items.Add(command);
                // Scrolls so the newly added last item is the top visible line.
                listBoxCommandHistory.TopIndex = listBoxCommandHistory.Items.Count - 1;
            }
        }

        /// <summary>
        /// Call when a command is chosen from the command history list. Displays the the selected command in the command text field.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxCommandHistory_Click(object sender, EventArgs e)
        {
            if (listBoxCommandHistory.SelectedItem != null)
            {
                string str = listBoxCommandHistory.SelectedItem.ToString();
                // Text after the first ':' is kept: "x:y" gives "y". With no ':' IndexOf returns
                // -1, so the whole item is kept.
                textBoxCommand.Text = str.Substring(1 + str.IndexOf(':'));
            }
        }

        /// <summary>
        /// Rebuilds the About list from assembly attributes, the loaded configuration, the device
        /// and the Bin folder DLLs, in that row order.
        /// </summary>
        private void FillAboutDataGrid()
        {
            try
            {
                listViewAbout.Items.Clear();

                // Get values in assembly info
                Assembly assembly = this.GetType().Assembly;
                string assemblyVersion = assembly.GetName().Version.ToString();
                // Each attribute must exist on the assembly; indexing [0] otherwise throws
                // IndexOutOfRangeException, which the ArgumentNullException handler below does not
                // catch.
                string assemblyCopyright = ((AssemblyCopyrightAttribute)(assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0])).Copyright;
                string assemblyTitle = ((AssemblyTitleAttribute)(assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0])).Title;
                string fileVersion = ((AssemblyFileVersionAttribute)(assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0])).Version;

                // Get assemblies from binFolder
                GetAssembliesFromBinFolder();

                listViewAbout.View = View.Details;
                listViewAbout.GridLines = true;

                // Set data in Listview
                DataTable table = new DataTable();
                table.Columns.Add("Property");
                table.Columns.Add("Value");

                table.Rows.Add(Properties.Resources.Assembly, assemblyTitle);
                table.Rows.Add(Properties.Resources.AssemblyVersion, assemblyVersion);
                table.Rows.Add(Properties.Resources.FileVersion, fileVersion);
                table.Rows.Add(Properties.Resources.Copyright, assemblyCopyright);
                // This uses the configuration loaded in StartApplet; the row is left out when it
                // did not load.
                if (m_configManager != null && m_configManager.Config != null)
                    table.Rows.Add(Properties.Resources.Supported_Models, m_configManager.Config.Models.InstrumentInfo.InstrumentType);

                // Controller version and instrument key rows appear only for an opened device; an
                // empty version string omits its row.
                if (m_ConexDevice != null && m_ConexDevice.IsOpened)
                {
                    string strVersion = m_ConexDevice.GetControllerVersion();
                    if (strVersion != string.Empty)
                    {
                        table.Rows.Add(Properties.Resources.Controller_Version, strVersion.Trim());
                    }

                    table.Rows.Add(Properties.Resources.Instrument_Key, m_ConexDevice.InstrumentKey.Trim());
                }

                if (m_nbAssemblies > 0)
                {
                    // An empty row separates the applet's own details from the Bin folder
                    // assemblies.
                    table.Rows.Add("", "");
                    // Bounded by both values: with 25 DLLs, m_nbAssemblies is 25 but only the 20
                    // stored entries are listed.
                    for (int cnt = 0; cnt < m_nbAssemblies && cnt < MAX_NB_ASSEMBLIES; cnt++)
                    {
                        table.Rows.Add(m_strAssName[cnt], m_strAssVers[cnt]);
                    }
                }

                // Convert the data from the table and add it to the list view like a string table
                foreach (DataRow dr in table.Rows)
                {
                    // Each cell is turned into a string, giving one ListViewItem per row, property
                    // first and value second.
                    string[] strDataRow = Array.ConvertAll<object, string>(dr.ItemArray, delegate(object p) { return p.ToString(); });
                    listViewAbout.Items.Add(new ListViewItem(strDataRow));
                }
            }
            catch (ArgumentNullException e)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, "Exception occured in FillAboutDataGrid: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Get all the assemblies from the bin folder
        /// </summary>
        private void GetAssembliesFromBinFolder()
        {
            try
            {
                // Reset first, so a missing Bin folder lists no assemblies.
                m_nbAssemblies = 0;
                // Get values in assembly info
                string strFileName = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName + "\\Bin";
                DirectoryInfo folderInfo = new DirectoryInfo(strFileName);
                if (folderInfo.Exists)
                {
                    FileSystemInfo[] assemblies = folderInfo.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
                    // The count is the full file count, even when it exceeds the arrays' capacity.
                    m_nbAssemblies = assemblies.Length;
                    if (m_nbAssemblies > 0)
                    {
                        for (int i = 0; i < m_nbAssemblies && i < MAX_NB_ASSEMBLIES; i++)
                        {
                            // Assemblies are loaded for reflection only, to read their name and
                            // version. A failure stops the loop, and the count set above is kept.
                            AssemblyName assemblyName = Assembly.ReflectionOnlyLoadFrom(strFileName + "\\" + assemblies[i].Name).GetName();
                            m_strAssName[i] = assemblyName.Name;
                            m_strAssVers[i] = assemblyName.Version.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are shown in a message box, not logged.
                MessageBox.Show("GetAssembliesFromBinFolder exception: " + e.Message);
            }
        }

        /// <summary>
        /// Locaized string function
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public override string GetString(string text)
        {
            // Looks the key up in the applet's resources for the resource Culture; per
            // ResourceManager, an unknown key returns null.
            return Properties.Resources.ResourceManager.GetString(text, Properties.Resources.Culture);

        }

        /// <summary>
        /// Updates the current tab
        /// </summary>
        /// <param name="appletTab"></param>
        public override void SetAppletActiveTab(string appletTab)
        {
			// Checked in order Main, Setup, Diagnostics, so the first resource text contained in
			// appletTab wins; anything else selects About.
			if (appletTab.Contains(Properties.Resources.MainX))
			{
				tabControl.SelectTab(tabPageMain);
			}
			else if (appletTab.Contains(Properties.Resources.Setup))
			{
				tabControl.SelectTab(tabPageSetUp);
			}
			else if (appletTab.Contains(Properties.Resources.Diagnostics))
			{
                tabControl.SelectTab(tabPageDiagnostics);
			}
			else
			{
				tabControl.SelectTab(tabPageAbout);
			}
        }

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			try
			{
				// Only designer components are disposed here; the base class handles the rest.
				if (disposing && (components != null))
				{
					components.Dispose();
				}
				// Any exception during disposal, including one from the base class, is swallowed.
				base.Dispose(disposing);
			}
			catch (Exception)
			{
			}
		}

		#region Designer generated code

		/// <summary>
		/// Initialize components
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CONEXPSDApplet));
			this.tabPageDiagnostics = new System.Windows.Forms.TabPage();
			this.buttonConnection = new System.Windows.Forms.Button();
			this.listBoxCommandHistory = new System.Windows.Forms.ListBox();
			this.richTextBoxResponse = new System.Windows.Forms.RichTextBox();
			this.textBoxCommand = new System.Windows.Forms.TextBox();
			this.labelCmdHistory = new System.Windows.Forms.Label();
			this.buttonSendFileCmdsX = new System.Windows.Forms.Button();
			this.buttonClear = new System.Windows.Forms.Button();
			this.buttonSend = new System.Windows.Forms.Button();
			this.labelResponse = new System.Windows.Forms.Label();
			this.labelCommand = new System.Windows.Forms.Label();
			this.tabPageMain = new System.Windows.Forms.TabPage();
			this.m_Main = new Pelrevan.CONEXPSD.MainControl();
			this.tabPageAbout.SuspendLayout();
			this.tabPageSetUp.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageDiagnostics.SuspendLayout();
			this.tabPageMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBoxStatus
			// 
			this.listBoxStatus.Location = new System.Drawing.Point(4, 393);
			this.listBoxStatus.Size = new System.Drawing.Size(433, 80);
			// 
			// labelStatusBar
			// 
			this.labelStatusBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.labelStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.labelStatusBar.Location = new System.Drawing.Point(0, 487);
			this.labelStatusBar.Size = new System.Drawing.Size(470, 23);
			// 
			// buttonClearListBox
			// 
			this.buttonClearListBox.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClearListBox.Location = new System.Drawing.Point(443, 395);
			this.buttonClearListBox.Size = new System.Drawing.Size(21, 87);
			// 
			// tabPageAbout
			// 
			this.tabPageAbout.Size = new System.Drawing.Size(458, 363);
			// 
			// listViewAbout
			// 
			this.listViewAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.listViewAbout.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.listViewAbout.Location = new System.Drawing.Point(0, 69);
			this.listViewAbout.Size = new System.Drawing.Size(458, 294);
			// 
			// textBoxAboutHeader
			// 
			this.textBoxAboutHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.textBoxAboutHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.textBoxAboutHeader.Location = new System.Drawing.Point(0, 0);
			this.textBoxAboutHeader.Size = new System.Drawing.Size(458, 63);
			// 
			// tabPageSetUp
			// 
			this.tabPageSetUp.Size = new System.Drawing.Size(458, 363);
			// 
			// buttonSetupSave
			// 
			this.buttonSetupSave.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonSetupSave.Location = new System.Drawing.Point(378, 334);
			this.buttonSetupSave.Click += new System.EventHandler(this.buttonSetupSave_Click);
			// 
			// panelSetUp
			// 
			this.panelSetUp.Size = new System.Drawing.Size(449, 328);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageMain);
			this.tabControl.Controls.Add(this.tabPageDiagnostics);
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Size = new System.Drawing.Size(466, 389);
			this.tabControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl_Selected);
			this.tabControl.Controls.SetChildIndex(this.tabPageDiagnostics, 0);
			this.tabControl.Controls.SetChildIndex(this.tabPageMain, 0);
			this.tabControl.Controls.SetChildIndex(this.tabPageAbout, 0);
			this.tabControl.Controls.SetChildIndex(this.tabPageSetUp, 0);
			// 
			// tabPageDiagnostics
			// 
			this.tabPageDiagnostics.BackColor = System.Drawing.Color.Transparent;
			this.tabPageDiagnostics.Controls.Add(this.buttonConnection);
			this.tabPageDiagnostics.Controls.Add(this.listBoxCommandHistory);
			this.tabPageDiagnostics.Controls.Add(this.richTextBoxResponse);
			this.tabPageDiagnostics.Controls.Add(this.textBoxCommand);
			this.tabPageDiagnostics.Controls.Add(this.labelCmdHistory);
			this.tabPageDiagnostics.Controls.Add(this.buttonSendFileCmdsX);
			this.tabPageDiagnostics.Controls.Add(this.buttonClear);
			this.tabPageDiagnostics.Controls.Add(this.buttonSend);
			this.tabPageDiagnostics.Controls.Add(this.labelResponse);
			this.tabPageDiagnostics.Controls.Add(this.labelCommand);
			this.tabPageDiagnostics.Location = new System.Drawing.Point(4, 22);
			this.tabPageDiagnostics.Name = "tabPageDiagnostics";
			this.tabPageDiagnostics.Size = new System.Drawing.Size(458, 363);
			this.tabPageDiagnostics.TabIndex = 2;
			this.tabPageDiagnostics.Text = "Diagnostics";
			this.tabPageDiagnostics.UseVisualStyleBackColor = true;
			// 
			// buttonConnection
			// 
			this.buttonConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonConnection.Location = new System.Drawing.Point(12, 337);
			this.buttonConnection.Name = "buttonConnection";
			this.buttonConnection.Size = new System.Drawing.Size(127, 23);
			this.buttonConnection.TabIndex = 17;
			this.buttonConnection.Text = "Disconnect";
			this.buttonConnection.UseVisualStyleBackColor = true;
			this.buttonConnection.Click += new System.EventHandler(this.buttonConnection_Click);
			// 
			// listBoxCommandHistory
			// 
			this.listBoxCommandHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listBoxCommandHistory.FormattingEnabled = true;
			this.listBoxCommandHistory.HorizontalScrollbar = true;
			this.listBoxCommandHistory.Location = new System.Drawing.Point(12, 82);
			this.listBoxCommandHistory.Name = "listBoxCommandHistory";
			this.listBoxCommandHistory.Size = new System.Drawing.Size(403, 30);
			this.listBoxCommandHistory.TabIndex = 16;
			this.listBoxCommandHistory.Click += new System.EventHandler(this.listBoxCommandHistory_Click);
			// 
			// richTextBoxResponse
			// 
			this.richTextBoxResponse.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.richTextBoxResponse.BackColor = System.Drawing.Color.White;
			this.richTextBoxResponse.Location = new System.Drawing.Point(12, 148);
			this.richTextBoxResponse.Name = "richTextBoxResponse";
			this.richTextBoxResponse.ReadOnly = true;
			this.richTextBoxResponse.Size = new System.Drawing.Size(403, 183);
			this.richTextBoxResponse.TabIndex = 15;
			this.richTextBoxResponse.Text = "";
			this.richTextBoxResponse.TextChanged += new System.EventHandler(this.richTextBoxResponse_TextChanged);
			// 
			// textBoxCommand
			// 
			this.textBoxCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxCommand.Location = new System.Drawing.Point(90, 10);
			this.textBoxCommand.Name = "textBoxCommand";
			this.textBoxCommand.Size = new System.Drawing.Size(355, 20);
			this.textBoxCommand.TabIndex = 1;
			this.textBoxCommand.TextChanged += new System.EventHandler(this.textBoxCommand_TextChanged);
			// 
			// labelCmdHistory
			// 
			this.labelCmdHistory.Location = new System.Drawing.Point(9, 62);
			this.labelCmdHistory.Name = "labelCmdHistory";
			this.labelCmdHistory.Size = new System.Drawing.Size(148, 17);
			this.labelCmdHistory.TabIndex = 14;
			this.labelCmdHistory.Text = "Command History :";
			// 
			// buttonSendFileCmdsX
			// 
			this.buttonSendFileCmdsX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSendFileCmdsX.Location = new System.Drawing.Point(304, 36);
			this.buttonSendFileCmdsX.Name = "buttonSendFileCmdsX";
			this.buttonSendFileCmdsX.Size = new System.Drawing.Size(141, 23);
			this.buttonSendFileCmdsX.TabIndex = 8;
			this.buttonSendFileCmdsX.Text = "Send Command file";
			this.buttonSendFileCmdsX.UseVisualStyleBackColor = true;
			this.buttonSendFileCmdsX.Click += new System.EventHandler(this.buttonSendFileCmdsX_Click);
			// 
			// buttonClear
			// 
			this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonClear.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClear.Location = new System.Drawing.Point(421, 82);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(24, 249);
			this.buttonClear.TabIndex = 6;
			this.buttonClear.Text = "C\r\nL\r\nE\r\nA\r\nR";
			this.buttonClear.UseVisualStyleBackColor = true;
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// buttonSend
			// 
			this.buttonSend.Enabled = false;
			this.buttonSend.Location = new System.Drawing.Point(90, 36);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.Size = new System.Drawing.Size(50, 23);
			this.buttonSend.TabIndex = 5;
			this.buttonSend.Text = "Send";
			this.buttonSend.UseVisualStyleBackColor = true;
			this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
			// 
			// labelResponse
			// 
			this.labelResponse.Location = new System.Drawing.Point(9, 127);
			this.labelResponse.Name = "labelResponse";
			this.labelResponse.Size = new System.Drawing.Size(148, 22);
			this.labelResponse.TabIndex = 1;
			this.labelResponse.Text = "Response History : ";
			// 
			// labelCommand
			// 
			this.labelCommand.AutoSize = true;
			this.labelCommand.Location = new System.Drawing.Point(9, 10);
			this.labelCommand.Name = "labelCommand";
			this.labelCommand.Size = new System.Drawing.Size(63, 13);
			this.labelCommand.TabIndex = 0;
			this.labelCommand.Text = "Command : ";
			// 
			// tabPageMain
			// 
			this.tabPageMain.Controls.Add(this.m_Main);
			this.tabPageMain.Location = new System.Drawing.Point(4, 22);
			this.tabPageMain.Name = "tabPageMain";
			this.tabPageMain.Size = new System.Drawing.Size(458, 363);
			this.tabPageMain.TabIndex = 4;
			this.tabPageMain.Text = "Main";
			// 
			// m_Main
			// 
			this.m_Main.BufferDepth = 0;
			this.m_Main.ChartPositionsMax = 0;
			this.m_Main.ChartPositionsMin = 0;
			this.m_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Main.Location = new System.Drawing.Point(0, 0);
			this.m_Main.Name = "m_Main";
			this.m_Main.RefreshInterval = 200;
			this.m_Main.Size = new System.Drawing.Size(458, 363);
			this.m_Main.StatusVal = "";
			this.m_Main.TabIndex = 0;
			// 
			// CONEXPSDApplet
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.ClientSize = new System.Drawing.Size(470, 510);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = true;
			this.Name = "CONEXPSDApplet";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CONEXPSDApplet_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CONEXPSDApplet_FormClosed);
			this.Load += new System.EventHandler(this.CONEXPSDApplet_Load);
			this.Controls.SetChildIndex(this.listBoxStatus, 0);
			this.Controls.SetChildIndex(this.labelStatusBar, 0);
			this.Controls.SetChildIndex(this.buttonClearListBox, 0);
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.tabPageAbout.ResumeLayout(false);
			this.tabPageAbout.PerformLayout();
			this.tabPageSetUp.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPageDiagnostics.ResumeLayout(false);
			this.tabPageDiagnostics.PerformLayout();
			this.tabPageMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
    }
}
