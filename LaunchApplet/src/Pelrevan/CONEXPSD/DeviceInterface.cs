/*
 * Drives one CONEX-PSD controller through the ConexPSD command library and reports its connection,
 * status, positions and laser power to the applet form through three events. Callers set
 * FormInterface, call InitializeApplet, which builds the library object and runs Connect, and then
 * StartPolling, whose background thread runs poll. Each poll cycle reads the status with TS and
 * the X, Y and laser power values with GP, raising ControllerStateChanged only on a change and
 * PositionsAndLaserPowerChanged after every read. Every command result passes through
 * IsQuerySuccess, so any failed command while the link is open runs Disconnect, which also ends
 * the polling loop.
 */
using CommandInterfaceConexPSD;
using Pelrevan.CONEXPSD.AppletFormInterface;
using System;
using System.Threading;
using System.Resources;

namespace Pelrevan.CONEXPSD
{
    /// <summary>
    /// CONEXPSD device interface layer
    /// </summary>
    public class DeviceInterface
    {
        #region define internal fields
        /// <summary>
        /// The same status codes as the ControllerState constants below, written as the two hex
        /// digits that TS returns.
        /// </summary>
        private const string STATUS_READY_default_param = "10";
        private const string STATUS_CONFIGURATION = "14";
        private const string STATUS_READY_new_param = "32";

        public const int STATUS_READY = 0;

        private const string STR_STATUS_CONFIGURATION = "Configuration";
        private const string STR_STATUS_READY_default_param = "Ready with default parameters";
        private const string STR_STATUS_READY_new_param = "Ready";

        
        /// <summary>
        /// Numeric forms of the TS status text after hex parsing: IsReady accepts 0x10 and 0x32,
        /// and IsInConfiguration accepts 0x14.
        /// </summary>
        public const int ControllerState10 = 0x10;
        public const int ControllerState14 = 0x14;
        public const int ControllerState32 = 0x32;

        /// <summary>
        /// Number of slots in the X position, Y position and laser power value arrays.
        /// </summary>
        public const int NB_VALUES = 3;

        public const int TIMEOUT_DEFAULT = 5000;
        public const int TIMEOUT_MA = 120000;

        /// <summary>
        /// Starts true because no link exists until Connect succeeds. The polling loop exits once
        /// this is true, and IsOpened returns its inverse.
        /// </summary>
        private bool m_CommunicationIsStopped = true;
        private string m_currentControllerError = String.Empty;
        private string m_controllerVersion = String.Empty;
        /// <summary>
        /// Controller address sent with every command; it is fixed at 1 here.
        /// </summary>
        private int m_controllerAddress = 1;
        private int m_controllerState;
        /// <summary>
        /// Holds the previous values; UpdatePositionsAndLaserPower assigns it before each read.
        /// </summary>
        double[] m_lastValues;
        double[] m_currentValues;
        /// <summary>
        /// Not allocated by the constructor. GetAnalogInputs writes two slots into it, so
        /// CurrentAnalogInputs must be set to an array of at least two elements first.
        /// </summary>
        double[] m_currentAnalogInputs;

        /// <summary>
        /// Raised with the controller error text and the parsed state, and only when either differs
        /// from its value before the last TS read.
        /// </summary>
        public event AppletFormHandler.ChangedStateHandler ControllerStateChanged;
        /// <summary>
        /// Raised after every position read, with the m_currentValues array itself, which the next
        /// read overwrites in place.
        /// </summary>
        public event AppletFormHandler.ChangedPositionsAndLaserPowerHandler PositionsAndLaserPowerChanged;
        /// <summary>
        /// Raised with the stopped flag, so an argument of true means the link is closed.
        /// </summary>
        public event AppletFormHandler.ChangedConnectionHandler ConnectionChanged;

        #endregion

        #region Constructor
        public DeviceInterface(string shortName)
        {
            ShortName = shortName;
            // Three slots for the X position, the Y position and the laser power, filled in that
            // order by GetCurrentPositionsAndLaserPower.
            m_lastValues = new double[NB_VALUES] { 0, 0, 0 };
            m_currentValues = new double[NB_VALUES] { 0, 0, 0 };
        }
        #endregion

        #region Properties
        public bool IsCommunicationStopped
        {
            set
            {
                m_CommunicationIsStopped = value;
            }
            get
            {
                return m_CommunicationIsStopped;
            }
        }

        public string ControllerVersion
        {
            set
            {
                m_controllerVersion = value;
            }
            get
            {
                return m_controllerVersion;
            }
        }

        public int ControllerState
        {
            set
            {
                m_controllerState = value;
            }
            get
            {
                return m_controllerState;
            }
        }

        public string CurrentControllerError
        {
            set
            {
                m_currentControllerError = value;
            }
            get
            {
                return m_currentControllerError;
            }
        }

        public double[] CurrentAnalogInputs
        {
            set
            {
                m_currentAnalogInputs = value;
            }
            get
            {
                return m_currentAnalogInputs;
            }
        }


        public double[] CurrentValues
        {
            set
            {
                m_currentValues = value;
            }
            get
            {
                return m_currentValues;
            }
        }

        /// <summary>
        /// Pause between poll cycles in milliseconds, passed to Thread.Sleep. It defaults to 0,
        /// which only yields the time slice, so reads follow each other with no delay.
        /// </summary>
        public int PollingInterval
        {
            get;
            set;
        }


        /// <summary>
        /// Set to true by poll itself on the polling thread and cleared by StopPolling;
        /// StartPolling and StopApplet read it.
        /// </summary>
        private bool m_pollingFlag; // polling flag
        /// <summary>
        /// Marks a cycle in progress; poll sets it before the two reads and clears it before
        /// sleeping.
        /// </summary>
        private bool m_pollingThreadBusy;
        private Thread m_threadPolling; // thread for the polling
        private CommandInterfaceConexPSD.ConexPSD m_ConexInterface;
        #endregion

        /// <summary>
        /// Must be set before InitializeApplet and the commands, because their logging and error
        /// paths dereference it.
        /// </summary>
        private IAppletBaseForm m_formInterface;
        public IAppletBaseForm FormInterface
        {
            set { m_formInterface = value; }
        }

        public string ShortName // easier piece of identification in status box
        {
            get;
            set;
        }

        public string InstrumentKey
        {
            get;
            set;
        }

        public bool IsOpened
        {
            get { return !m_CommunicationIsStopped; }
        }

        /// <summary>
        /// Initialize the communication with the device.
        /// </summary>
        public bool InitializeApplet(string deviceKey, out string error)
        {
            // The cached version is cleared first, so it stays empty unless Connect reads a new
            // one. Any exception while creating the library object or connecting is logged and
            // gives false.
            bool bInit = false;

            error = String.Empty;
            m_controllerVersion = String.Empty;

            try
            {
                InstrumentKey = deviceKey;

                // The library object writes to the form's log, so FormInterface must already be
                // set here.
                m_ConexInterface = new CommandInterfaceConexPSD.ConexPSD(m_formInterface.ConexLog);
                if (m_ConexInterface != null)
                {
                    bInit = Connect();
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, String.Format("{0} exception: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
                bInit = false;
            }

            return bInit;
        }

        /// <summary>
        /// Start the polling thread.
        /// </summary>
        public void StartPolling()
        {
            try
            {
                // A new thread starts only while the flag is false. The flag is set by poll on
                // that new thread, not here.
                if (m_pollingFlag == false)
                {
                    m_pollingThreadBusy = false;
                    // poll takes an object, so this is a parameterized thread; Start with no
                    // argument passes null, which poll ignores. As a background thread it does not
                    // keep the process alive.
                    m_threadPolling = new Thread(poll);
                    m_threadPolling.IsBackground = true;
                    m_threadPolling.Start();
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, String.Format("{0} exception: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        /// <summary>
        /// Stop the polling thread.
        /// </summary>
        public void StopPolling()
        {
            try
            {
                // Clearing the flag lets the loop condition fail; Abort additionally interrupts
                // the thread if it is sleeping or waiting on a command.
                m_pollingFlag = false;
                if (m_threadPolling != null)
                    m_threadPolling.Abort();
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, String.Format("{0} exception: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        /// <summary>
        /// Stop the applet.
        /// </summary>
        public void StopApplet()
        {
            try
            {
                // Polling is stopped only if a poll thread has set the flag, and then the
                // instrument is closed. Only NullReferenceException is caught here, so any other
                // exception reaches the caller.
                if (m_pollingFlag)
                {
                    StopPolling();
                }
                if (m_ConexInterface != null)
                {
                    m_ConexInterface.CloseInstrument();
                }
            }
            catch (NullReferenceException ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, String.Format("{0} exception: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        /// <summary>
        /// Update the controller status in case of error or modification.
        /// </summary>
        public void UpdateControllerStatus()
        {
            try
            {
                // The values from before the read are kept so the event below fires only on a
                // change. For example, a move from 0x14 to 0x32 raises it, but two reads of 0x32
                // with the same error text do not.
                int previousControllerState = m_controllerState;
                string previousControllerError = m_currentControllerError;

                // On a failed query GetControllerStatus leaves both fields unchanged, so a failed
                // read raises no event.
                GetControllerStatus();

                if (m_controllerState != previousControllerState || m_currentControllerError != previousControllerError)
                {
                    if (ControllerStateChanged != null)
                    {
                        ControllerStateChanged(m_currentControllerError, m_controllerState);
                    }
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, String.Format("{0} exception: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        /// <summary>
        /// Update the controller current positions and laser power.
        /// </summary>
        public void UpdatePositionsAndLaserPower()
        {
            try
            {
                m_lastValues = m_currentValues;
                GetCurrentPositionsAndLaserPower();

                // Raised after every call, including failed reads, because the array is filled in
                // either case.
                if (PositionsAndLaserPowerChanged != null)
                {
                    PositionsAndLaserPowerChanged(m_currentValues);
                }

            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, String.Format( "{0} exception: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        public void UpdateConnectionStatus()
        {
            try
            {
                if (ConnectionChanged != null)
                {
                    ConnectionChanged(m_CommunicationIsStopped);
                }

            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, String.Format("{0} exception: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
            }
        }

        /// <summary>
        /// Polling thread body.
        /// </summary>
        /// <param name="obj"></param>
        public void poll(object obj)
        {
            try
            {
                // The state is reset to 0 and the error to empty, so the first successful read
                // that differs from them raises ControllerStateChanged.
                m_pollingFlag = true;
                m_controllerState = 0;
                m_currentControllerError = String.Empty;

                // The loop ends when StopPolling clears the flag, or when a failed command runs
                // Disconnect, which sets the stopped flag.
                while (m_pollingFlag && !m_CommunicationIsStopped)
                {
                    // The busy flag is shared by the whole instance. If another thread has set it,
                    // this thread returns rather than overlapping its reads.
                    if (m_pollingThreadBusy)
                    {
                        return;
                    }

                    try
                    {
                        // Status is read before positions in each cycle. Both methods catch and
                        // log their own exceptions, so this catch is rarely reached.
                        m_pollingThreadBusy = true;
                        UpdateControllerStatus();
                        UpdatePositionsAndLaserPower();
                    }
                    catch (Exception ex)
                    {
                        m_formInterface.ConexLog.Error(m_formInterface.LogSource, string.Format("{0} exception: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
                    }

                    m_pollingThreadBusy = false;
                    // With PollingInterval at 200, each cycle is the two reads followed by a 200
                    // ms pause. A negative value other than -1 makes Sleep throw, and the outer
                    // catch then logs it and the thread ends.
                    Thread.Sleep(PollingInterval);
                }
            }
            catch (Exception ex)
            {
                // The log is checked for null here, unlike in the other catch blocks.
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, string.Format("{0} exception: {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message));
                }
            }
        }



        ///////////////////////////////////////////////////////////////////////////
        #region Commands
        //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Write command
        /// </summary>
        /// <param name="command"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public int WriteCommand(string command, ref string response)
        {
            // A raw command is passed straight to the library, and its result code is returned
            // without going through IsQuerySuccess. m_ConexInterface is not null-checked, so
            // InitializeApplet must have run.
            return m_ConexInterface.WriteToInstrument(command, ref response, 0);
        }

        /// <summary>
        /// Execute RS (Reset) command
        /// </summary>
        public void ResetController()
        {
            string strErrorString;

            // The result goes to ManageResult, which logs success as "RS: <success text>" or logs
            // the error, and disconnects on a nonzero result.
            int queryResult = m_ConexInterface.RS(m_controllerAddress, out strErrorString);
            ManageResult(queryResult, strErrorString, global::CONEXPSD.StandAlone.Properties.Resources.RS, global::CONEXPSD.StandAlone.Properties.Resources.Reset_Controller_Success, global::CONEXPSD.StandAlone.Properties.Resources.Error_Reset_Controller);
        }

        /// <summary>
        /// Execute GP (Get Positon and laser power) command
        /// </summary>
        public double[] GetCurrentPositionsAndLaserPower()
        {
            try
            {
                string strErrorString = String.Empty;
                double dPositionX = 0;
                double dPositionY = 0;
                double dLaserPower = 0;

                // GP fills three out values. Its result code decides whether an error is logged
                // and the link is closed, but the values are still copied below.
                int queryResult = m_ConexInterface.GP( m_controllerAddress, 
                                                                                    out dPositionX, 
                                                                                    out dPositionY, 
                                                                                    out dLaserPower,
                                                                                    out strErrorString);

                // A failed query is logged, and the link is disconnected if it was open; the
                // method still goes on to store the values.
                if (!IsQuerySuccess(queryResult))
                {
                    UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, global::CONEXPSD.StandAlone.Properties.Resources.Error_InCommandExecution, strErrorString);
                }

                // GP writes every slot, double.MinValue for a value it could not read.
                m_currentValues[0] = dPositionX;
                m_currentValues[1] = dPositionY;
                m_currentValues[2] = dLaserPower;
            }
            catch (Exception ex)
            {
                // Exceptions here go to the form's status list box rather than to the log.
                m_formInterface.InsertTextInStatusListBox(System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }

            return m_currentValues;
        }

        /// <summary>
        /// Execute RA (Read analog input) command
        /// </summary>
        public double[] GetAnalogInputs()
        {
            string strErrorString = String.Empty;
            double dRawAnalogInput1 = 0;
            double dRawAnalogInput2 = 0;
            double dSum = 0;

            // RA returns two raw inputs and their sum. Exceptions are not caught here and reach
            // the caller.
            int queryResult = m_ConexInterface.RA(m_controllerAddress, 
                                                                                out dRawAnalogInput1, 
                                                                                out dRawAnalogInput2, 
                                                                                out dSum,
                                                                                out strErrorString);

            if (!IsQuerySuccess(queryResult))
            {
                UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, global::CONEXPSD.StandAlone.Properties.Resources.Error_InCommandExecution, strErrorString);
            }

            // Only the two inputs are kept; the sum is discarded.
            m_currentAnalogInputs[0] = dRawAnalogInput1;
            m_currentAnalogInputs[1] = dRawAnalogInput2;

            return m_currentAnalogInputs;
        }

        /// <summary>
        /// Call GetError method
        /// </summary>
        public string ExecuteGetErrorCommand()
        {
            try
            {
                string strErrorString = String.Empty;
                string strError = String.Empty;

                if (m_ConexInterface != null)
                {
                    // TE returns the controller's error text. A failed query logs an error and
                    // falls through to return an empty string, the same result as no error.
                    int queryResult = m_ConexInterface.TE(m_controllerAddress, out strError, out strErrorString);
                    if (!IsQuerySuccess(queryResult))
                    {
                        UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, global::CONEXPSD.StandAlone.Properties.Resources.Error_InCommandExecution, strErrorString);
                    }
                    else
                    {
                        string strErrorMsg = String.Empty;

                        // A reply containing "@" is treated as no error and gives an empty string.
                        // For example, a reply of "@" returns "", while any reply without "@" is
                        // returned unchanged.
                        if (!strError.Contains("@"))
                        {
                            strErrorMsg = strError;
                        }

                        return strErrorMsg;
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }

            return String.Empty;
        }


        /// <summary>
        /// Execute TS command to get controller status
        /// </summary>
        public int GetControllerStatus()
        {
            try
            {
                string strErrorString = String.Empty;
                string strError = String.Empty;
                string strStatusString = String.Empty;

                // On failure the state and error fields keep their previous values. Status text
                // that is not valid hex makes Convert throw, and the catch logs it with the state
                // unchanged.
                int queryResult = m_ConexInterface.TS(m_controllerAddress, out strError, out strStatusString, out strErrorString);
                if (!IsQuerySuccess(queryResult))
                {
                    UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, global::CONEXPSD.StandAlone.Properties.Resources.Error_InCommandExecution, strErrorString);
                }
                else
                {
                    m_currentControllerError = strError;
                    // Status text is hex: "14" parses to 0x14 (20), the configuration state. An
                    // empty status maps to 0.
                    if (! string.IsNullOrEmpty(strStatusString))
                        m_controllerState = Convert.ToInt32(strStatusString, 16);
                    else
                        m_controllerState = 0;
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }

            // Returns the last known state, which is also the result when the query fails.
            return m_controllerState;
        }


        /// <summary>
        /// Get controller version
        /// </summary>
        public string GetControllerVersion()
        {
            string strVersion = String.Empty;
            try
            {
                string strErrorString = String.Empty;
                // The trimmed version is cached in m_controllerVersion, but the untrimmed text
                // from VE is returned. After a failure the cached version keeps its old value.
                int queryResult = m_ConexInterface.VE(m_controllerAddress, out strVersion, out strErrorString);
                if (!IsQuerySuccess(queryResult))
                {
                    UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, global::CONEXPSD.StandAlone.Properties.Resources.Error_InCommandExecution, strErrorString);
                }
                else if (!string.IsNullOrEmpty(strVersion))
                {
                    m_controllerVersion = strVersion.Trim();
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are shown in the status bar instead of the log.
                m_formInterface.StatusBarText = "GetControllerVersion : " + ex.Message;
            }

            return strVersion;
        }

        /// <summary>
        /// Indicates if controller is in configuration state
        /// </summary>
        public bool IsInConfiguration()
        {
            // Reads only the cached state from the last TS read; it sends no command.
            if (m_controllerState == ControllerState14)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if controller is ready
        /// </summary>
        public bool IsReady()
        {
            // Both ready codes count, 0x10 and 0x32, again from the cached state.
            if (m_controllerState == ControllerState10 ||
                    m_controllerState == ControllerState32)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates if an error has occurred after a specific command execution.
        /// </summary>
        /// <param name="errMsg">Error message</param>
        /// <param name="successMsg">Message in case of success</param>
        /// <param name="statusMsg">Message to display in the status bar</param>
        /// <param name="command">Last executed command</param>
        public bool CheckErrorInCommand(string errMsg, string successMsg, string statusMsg, string command)
        {
            // Sends TE. Any nonempty text means the previous command failed: it is logged as
            // "<Error_In_Command> <command>: <text>" and false is returned without showing the
            // success or status message.
            string strResult = ExecuteGetErrorCommand();
            if (strResult != String.Empty)
            {
                string strMessage = String.Format("{0} {1}: {2}", global::CONEXPSD.StandAlone.Properties.Resources.Error_In_Command, command, strResult);
                SaveErrorMessage(strMessage, false);
                return false;
            }

            // An empty success or status message is skipped, so callers pass String.Empty to
            // suppress either one.
            if (successMsg != String.Empty)
            {
                SaveInfoMessage(successMsg);
            }

            if (statusMsg != String.Empty)
            {
                m_formInterface.StatusBarText = statusMsg; //status message in a bar out of the StatusListBox, 
                //which can get too cluttered with messages otherwise
            }

            return true;
        }

        #endregion Commands

        ///////////////////////////////////////////////////////////////////////////
        #region internal methods
        //////////////////////////////////////////////////////////////////////////

        private void ManageResult(int queryResult, string errString, string command, string successMessage, string errorMessage)
        {
            // If command fail
            if (!IsQuerySuccess(queryResult))
            {
                UpdateErrorMessage(command, errorMessage, errString);
                return;
            }

            SaveInfoMessage(String.Format("{0}: {1}", command, successMessage));
        }

        private bool IsQuerySuccess(int queryResult)
        {
            // Any nonzero code counts as failure. For example, a code of -1 with the link open
            // runs Disconnect and returns false; a second failure while stopped only returns
            // false.
            if (queryResult != 0 && !m_CommunicationIsStopped)
            {
                Disconnect();
            }

            return (queryResult == 0);
        }

        private void UpdateErrorMessage(string strCurrentMethodName, string strErrorMessage, string strErrorStringReturnedByCommand)
        {
            // For example, it builds "GetControllerStatus: <Error_InCommandExecution text>
            // (<library error>)".
            string strMessage = String.Format("{0}: {1} ({2})", strCurrentMethodName, strErrorMessage, strErrorStringReturnedByCommand);
            SaveErrorMessage(strMessage, false);
        }

        /// <summary>
        /// Every call in this class passes false, so these errors reach only the log. Nothing is
        /// written when no form interface is set.
        /// </summary>
        private void SaveErrorMessage(string strMessage, bool bDisplayMessage)
        {
            if (m_formInterface != null)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, strMessage);
                if (bDisplayMessage)
                {
                    m_formInterface.InsertTextInStatusListBox(strMessage);
                }
            }
        }

        private void SaveInfoMessage(string strMessage)
        {
            // Unlike SaveErrorMessage, this does not check m_formInterface for null.
            m_formInterface.ConexLog.Info(m_formInterface.LogSource, strMessage);
        }
        #endregion

        ///////////////////////////////////////////////////////////////////////////
        #region communication
        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Communication connection
        /// </summary>
        public bool Connect()
        {
            bool bInit = false;

            // The link is marked stopped during the handshake, so a failed VE below makes
            // IsQuerySuccess return false without running Disconnect's status and position reads
            // on a half-open link.
            m_CommunicationIsStopped = true;

            if (m_ConexInterface != null && m_ConexInterface.OpenInstrument(InstrumentKey) == 0)
            {
                string strErrorString = String.Empty;
                string strVersion = String.Empty;
                // VE is the handshake: a successful reply whose text contains the InstrumentType
                // resource string accepts the device. Any other reply closes the instrument and is
                // reported as an invalid device.
                int queryResult = m_ConexInterface.VE(m_controllerAddress, out strVersion, out strErrorString);
                if (IsQuerySuccess(queryResult))
                {
                    bInit = true;
                    m_controllerVersion = strVersion;
                    if (strVersion.Contains(global::CONEXPSD.StandAlone.Properties.Resources.InstrumentType))
                    {
                        bInit = true;
                    }
                    else
                    {
                        m_ConexInterface.CloseInstrument();
                        bInit = false;
                        m_formInterface.InsertTextInStatusListBox(String.Format("({0}: {1}) {2}", ShortName, strVersion, global::CONEXPSD.StandAlone.Properties.Resources.Error_Invalid_Device));
                    }
                }
                else
                {
                    // On this path ConnectionChanged is raised twice, once from Disconnect and
                    // once at the end of Connect, both with true.
                    m_formInterface.InsertTextInStatusListBox(String.Format("({0}: {1}) {2}", ShortName, InstrumentKey, global::CONEXPSD.StandAlone.Properties.Resources.Communication_Initialization_Fail));
                    // Disconnect closes only a link that is not stopped, so the one opened above
                    // is closed here.
                    m_ConexInterface.CloseInstrument();
                    Disconnect();
                }
            }

            // The final flag follows the handshake result, and the form is told the new connection
            // state.
            m_CommunicationIsStopped = !bInit;
            UpdateConnectionStatus();
            return bInit;
        }

        /// <summary>
        /// Communication disconnection
        /// </summary>
        public void Disconnect()
        {

            // The final reads run only when a link is open, so calling Disconnect on a closed link
            // does not touch the instrument.
            if (m_ConexInterface != null && m_CommunicationIsStopped == false)
            {
                // The last status and position reads are taken while the link is still open; the
                // flag is set first, so a failed read does not call Disconnect again.
                m_CommunicationIsStopped = true;
                UpdateControllerStatus();
                UpdatePositionsAndLaserPower();
                m_ConexInterface.CloseInstrument();
            }
            
            // The flag is set even when no library object exists. The status message and
            // ConnectionChanged are produced on every call, even if the link was already stopped.
            m_CommunicationIsStopped = true;
            m_formInterface.InsertTextInStatusListBox(global::CONEXPSD.StandAlone.Properties.Resources.CommunicationIsStopped);
            UpdateConnectionStatus();
        }

        #endregion Communication
    }
}
