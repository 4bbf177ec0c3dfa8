using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pelrevan.Communication.VCP;
using System.IO;
using System.Reflection;
using System.Threading;
namespace LaunchAppletEXE
{
    public partial class LaunchApplet : Form
    {
        /// <summary>
        /// One slot each for the instrument key and the caption, matched by index with
        /// m_paramValue.
        /// </summary>
        private const int  NB_PARAMETERS = 2;
        /// <summary>
        /// Only one instrument can be launched at a time.
        /// </summary>
        private const int  NB_DEVICES = 1;
        
        // This array contains key names for parameters of applet constructor = ("InstrumentKey,"Caption")
        private string[] m_paramName;        
        // This array contains value for parameters related with parameter from paramName[][] = (model instrument string, caption string)
        private string[] m_paramValue;

        private string[] m_selectedDevices = null;

        private string m_strAssemblyPath;
        private string m_configurationINIPath = string.Empty;
        // This is the full path of the INI file, where full path = path + name
        private string m_configurationINIFullPath = string.Empty;
              
        private string m_IniLine = null;

        private bool m_logEnabled = false;
        
        private Pelrevan.CONEXPSD.IniFile m_iniConfigFile;

        // GIve a generic name for this INI file, shall be programmed by user who shares the directory with multiple drivers
        private const string INI_FILE_NAME = "Pelrevan.CONEXPSD.Configuration.ini";

        // Section name
        private const string SECTION_NAME = "CONEXPSD Applet";

        // Possible section parameter     
        // This key name is used for storing of the configuration in the INI file.  
        // This refers to the Instrument Model Key (should only connect to a single instrument selected in the list of the Discover button list) 
        private const string KEY_INSTRUMENT = "InstrumentKey";

        // LOG
        // This key name is used for storing of the configuration in the INI file. 
        // This refers to Log ON or OFF : "1" or "0" (If ON Log mode is Enabled other log mode is disabled) 
        private const string KEY_LOG = "Log";
        
        /// <summary>
        /// Initializes the parameter arrays, loads the INI configuration file
        /// and reads the last selected instrument and the log setting
        /// </summary>
        public LaunchApplet()
        {
            try
            {
                InitializeComponent();

                //Initilizing paramName and paramvalue by setting their value according to the length

                m_paramName = new string[NB_PARAMETERS];
                m_paramValue = new string[NB_PARAMETERS];

                for (int i = 0; i < NB_PARAMETERS; i++)
                {
                    m_paramName[i] = String.Empty;
                    m_paramValue[i] = String.Empty;
                }

                // Config file path
                m_strAssemblyPath = System.IO.Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
                // The INI lives in a Config folder beside the executable's folder, not inside it.
                // An exe in C:\App\Bin reads C:\App\Config\Pelrevan.CONEXPSD.Configuration.ini.
                m_configurationINIPath = "\\Config\\";
                m_configurationINIFullPath = m_strAssemblyPath + m_configurationINIPath + INI_FILE_NAME;

                m_iniConfigFile = new Pelrevan.CONEXPSD.IniFile();

                ReadInitializationFile();

                // If anything above throws, this array stays null. The lookup in
                // buttonDiscover_Click then throws, that catch shows it, and no item is
                // pre-checked.
                m_selectedDevices = new string[NB_DEVICES];

                m_selectedDevices[0] = m_iniConfigFile.GetKeyValue(SECTION_NAME, KEY_INSTRUMENT);
                m_IniLine = m_iniConfigFile.GetKeyValue(SECTION_NAME, KEY_LOG);
                m_logEnabled = decode_Log_Key(m_IniLine);
                
            }
            catch (System.SystemException err)
            {
                MessageBox.Show("LaunchApplet " + err.Message, "SystemException");
            }
        }

        /// <summary>
        /// Handle Thread Operations
        /// </summary>
                
        delegate void LabelViewUpdate(string[] instrumentList);
        private void Loadlabel(string[] instrumentList)
        {
            // Off the UI thread, the list and label are filled through Invoke; both branches do
            // the same work.
            if (this.labelInstrumentsNumber.InvokeRequired)
            {
                LabelViewUpdate d = new LabelViewUpdate(Updatelabel);

                this.labelInstrumentsNumber.Invoke(d, new object[] { instrumentList });
            }
            else
            {
                UpdateInstruments(instrumentList);                
            }

        }
        
        private void UpdateInstruments( string[] instrumentList)
        {                                
            var count = 0;
            foreach (var instrument in instrumentList)
            {                
                // Null or empty names from the scan are neither listed nor counted.
                if (!String.IsNullOrEmpty(instrument))
                {
                    this.DiscoveredInstrumentList.Items.Add(instrument);
                    count++;
                }
            }
            this.labelInstrumentsNumber.Text = Convert.ToString(count);
        }

        private void Updatelabel( string[] instrumentList)
        {            
            var count = 0;            
            foreach (var instrument in instrumentList)
            {
                if (!String.IsNullOrEmpty(instrument))
                {
                    this.DiscoveredInstrumentList.Items.Add(instrument);
                    count++;
                }
            }
            this.labelInstrumentsNumber.Text = Convert.ToString(count);          
        }

        /// <summary>
        /// Event Handler for launch button
        /// Loads the CONEXPSDApplet through parameters and show the CONEXPSD applet
        /// </summary>
        private void buttonlaunch_Click(object sender, EventArgs e)
        {
            try
            {
                int nbInstrumentChecked = 0;
                string[] instrumentChecked = new string[NB_DEVICES];
                
                for (int i = 0; i <= this.DiscoveredInstrumentList.Items.Count - 1; i++)
                {
                    if (this.DiscoveredInstrumentList.GetItemCheckState(i) == CheckState.Checked)
                    {
                        // Counting goes on past NB_DEVICES so that several checked items reach the
                        // error branch below without writing past the array.
                        if (nbInstrumentChecked < NB_DEVICES)
                        {
                            instrumentChecked[nbInstrumentChecked] = this.DiscoveredInstrumentList.Items[i].ToString();
                        }
                        
                        nbInstrumentChecked++;
                    }
                }
                
                // An empty list gets its own message before the checked count is looked at.
                if (this.DiscoveredInstrumentList.Items.Count > 0)
                {
                    if (nbInstrumentChecked == 0)
                    {
                        MessageBox.Show(CONEXPSD.StandAlone.Properties.Resources.Error_SelectInstrument, CONEXPSD.StandAlone.Properties.Resources.Title);
                    }
                    else if (nbInstrumentChecked == NB_DEVICES)
                    {
                        Pelrevan.CONEXPSD.CONEXPSDApplet applet = new Pelrevan.CONEXPSD.CONEXPSDApplet();

                        applet.FormClosing += new FormClosingEventHandler(applet_FormClosing);

                        m_paramName[0] = KEY_INSTRUMENT;
                        m_paramValue[0] = instrumentChecked[0];

                        // Save in the INI file
                        m_iniConfigFile.AddSection(SECTION_NAME).AddKey(KEY_INSTRUMENT).Value = m_paramValue[0];

                        // The applet caption is the same string as the instrument key.
                        this.m_paramName[1] = "Caption";
                        this.m_paramValue[1] = this.m_paramValue[0];
                        // This writes the file to disk before the applet starts, so the choice is
                        // kept even if StartApplet throws.
                        SaveNewConfiguration(SECTION_NAME, KEY_INSTRUMENT, m_paramValue[0]);
                        
                        applet.StartApplet(m_paramName, m_paramValue);
                        applet.EnableLog(m_logEnabled);
                        applet.Show();
                        // Hide rather than Close, because closing this form runs
                        // LaunchApplet_FormClosing and ends the process while the applet is open.
                        this.Hide();
                    }
                    else
                    {
                        MessageBox.Show(CONEXPSD.StandAlone.Properties.Resources.Error_MultipleInstrumentSelected, CONEXPSD.StandAlone.Properties.Resources.Title);
                    }
                }
                else
                {
                    MessageBox.Show(CONEXPSD.StandAlone.Properties.Resources.Error_NoDevices, CONEXPSD.StandAlone.Properties.Resources.Title);
                }
            }
            catch (System.ArgumentOutOfRangeException)
            {
                MessageBox.Show(CONEXPSD.StandAlone.Properties.Resources.Error_EmptyInstrumentList, CONEXPSD.StandAlone.Properties.Resources.Title);
            }
            catch (System.SystemException ex)
            {
                MessageBox.Show(CONEXPSD.StandAlone.Properties.Resources.Error_AppletLaunch + ex.Message, CONEXPSD.StandAlone.Properties.Resources.Title);                
            }
        }

        private void applet_FormClosing(object sender, FormClosingEventArgs e)
        {
            Close();
            // Closing the applet ends the whole program with exit code 0.
            Environment.Exit(0);
        }

        /// <summary>
        /// Event Handler for Device Discovering.
        /// Launch the Discover USB Method and Populate the Instrument List on the AVAILABLE INSTRUMENT section
        /// </summary>
        private void buttonDiscover_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first keeps repeated Discover clicks from duplicating entries.
                DiscoveredInstrumentList.Items.Clear();  
                Loadlabel(VCPWrap.GetInstruments());
                DiscoveredInstrumentList.SelectionMode = SelectionMode.One;
                // Sorting reorders the items already added, so the index lookup below has to come
                // after this line.
                DiscoveredInstrumentList.Sorted = true;
                // Restores the last launched instrument only on an exact string match; IndexOf
                // gives -1 when it is absent.
                int index = this.DiscoveredInstrumentList.Items.IndexOf(m_selectedDevices[0]);
                if (index != -1)
                {
                    this.DiscoveredInstrumentList.SetItemChecked(index, true);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("LaunchApplet::buttonDiscover_Click(): " + err.Message, "Exception");
            }
        }

        //Event Handler for the form closing
        //Exits the application
        private void LaunchApplet_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Environment.Exit never returns, so this close cannot be cancelled and any open
            // applet ends with it.
            Environment.Exit(0);
        }

        // Decodes the Log key value : true when it is a non-zero number
        private bool decode_Log_Key(string LogKey)
        {
            bool retVal = false;

            // Convert.ToInt32 throws FormatException on text such as "on" and OverflowException on
            // out-of-range numbers. Both reach the constructor's catch, so logging stays off.
            // Otherwise "2" gives true and "0" gives false.
            if (!String.IsNullOrEmpty(LogKey) && (Convert.ToInt32(LogKey) != 0))
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// This loads the configuration INI file.
        /// </summary>

        private void ReadInitializationFile()
        {
            try
            {
                m_iniConfigFile.Load(m_configurationINIFullPath);

            }
            catch (System.SystemException err)
            {
                MessageBox.Show("LaunchApplet::ReadInitializationFile(): " + err.Message, "SystemException");
            }
        }

        //Saves the configured key value
        //It saves in the INI file

        private void SaveNewConfiguration(string sectionName, string keyName, string strValue)
        {
            m_iniConfigFile.SetKeyValue(sectionName, keyName, strValue);
            m_iniConfigFile.Save(m_configurationINIFullPath);
        }

        private void DeleteSection(string sectionName)
        {
            m_iniConfigFile.RemoveSection(sectionName);
        }
    }
}
