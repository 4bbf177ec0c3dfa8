/*
 * Sends text commands over a serial connection to a position-sensing controller and turns its text
 * replies into typed values. Each command is the controller address in decimal, then a two-letter
 * mnemonic, then '?' for a read or a value for a write. Getters send through m_COM.Query and call
 * checkReturnCodeAndResponse, which requires the reply to echo the address and mnemonic. They then
 * strip that echo and parse the rest with one of the decode helpers. Setters send through
 * m_COM.Write and check only the transport code. WriteToInstrument handles free text: it sorts a
 * raw command into write-only or query and sends it the same way, while OpenInstrument and
 * CloseInstrument open and close the one connection that all of these share.
 */
using System;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Windows.Forms;
using Pelrevan.Communication.VCP;
using Diagnostics.Logging.Applet;

namespace CommandInterfaceConexPSD
{
    public class ConexPSD
    {
        #region Private members

        /// <summary>
        /// Source of every localized string used here: the labels placed around command and reply
        /// in log lines, the Error_00x messages handed back to callers, and the controller state
        /// and error texts.
        /// </summary>
        ResourceManager m_resManager;
        /// <summary>
        /// The one connection that every command method uses; in this class it is opened only by
        /// OpenInstrument, using USB_BAUDRATE, and closed only by CloseInstrument.
        /// </summary>
        VCPWrap m_COM;
        /// <summary>
        /// May be null when the second constructor is given null; every use below is guarded by a
        /// null check, so logging is then simply skipped and the return values are unchanged.
        /// </summary>
        Log m_logData;

        #endregion

        #region Public constants
        /// <summary>
        /// Appended to a mnemonic to turn it into a read, e.g. address 1 and CMD_PS give "1PS?".
        /// WriteToInstrument also uses it to decide that raw text is a query, and cuts the text at
        /// it to get the echo it expects in the reply.
        /// </summary>
        public const string QMark = "?";

        /// <summary>
        /// Returned by WriteToInstrument on success; the typed command methods return the literal
        /// values 0 and -1 instead of these constants.
        /// </summary>
        public const int SUCCESS = 0;
        public const int FAILURE = -1;
        #endregion

        #region Commands
        /// <summary>
        /// Each command string is the decimal address followed by one of these, e.g. 1 and CMD_GP
        /// give "1GP". The classifiers below look for them as substrings anywhere in the text, so
        /// the order of their checks matters where one mnemonic contains another.
        /// </summary>
        public const string CMD_GP = "GP";
        public const string CMD_ID = "ID";
        public const string CMD_IS = "IS";
        public const string CMD_IX = "IX";
        public const string CMD_IY = "IY";
        public const string CMD_LF = "LF";
        public const string CMD_OF = "OF";
        public const string CMD_PS = "PS";
        public const string CMD_PX = "PX";
        public const string CMD_PY = "PY";
        public const string CMD_PW = "PW";
        public const string CMD_RA = "RA";
        public const string CMD_RC = "RC";
        public const string CMD_RS = "RS";
        /// <summary>
        /// Sent verbatim after the address, including both '#' characters, e.g. address 1 gives
        /// "1RS##". Because this text contains CMD_RS, anything that matches it also matches the
        /// plain RS checks.
        /// </summary>
        public const string CMD_RS485 = "RS##";
        public const string CMD_SA = "SA";
        public const string CMD_TB = "TB";
        public const string CMD_TE = "TE";
        public const string CMD_TS = "TS";
        public const string CMD_VE = "VE";
        #endregion

        #region Constructors
        /// <summary>
        /// Logs to the shared log named ConexPSDCommandInterface.log, obtained from LogManager. The
        /// two label strings read here replace the empty field initializers, which run before the
        /// constructor body.
        /// </summary>
        public ConexPSD()
        {
            m_resManager = new ResourceManager("Pelrevan.CONEXPSD.ResourceConexPSD", typeof(Pelrevan.CONEXPSD.ResourceConexPSD).Assembly);
            // Label written in front of the command text in each trace and error line.
            m_getResourceCmdStr = m_resManager.GetString("Info_start_CMD");
            // Label written in front of the reply text in the same lines.
            m_getResourceResponseStr = m_resManager.GetString("Info_end_CMD");
            // the log of command
            m_logData = LogManager.Instance.GetLog("ConexPSDCommandInterface.log");
            // Only created here; nothing is sent until OpenInstrument opens it.
            m_COM = new VCPWrap();
        }
        /// <summary>
        /// Same as the default constructor except that it logs to the given Log. Passing null turns
        /// logging off without changing any other behavior.
        /// </summary>
        public ConexPSD(Log logData)
        {
            m_resManager = new ResourceManager("Pelrevan.CONEXPSD.ResourceConexPSD", typeof(Pelrevan.CONEXPSD.ResourceConexPSD).Assembly);
            m_getResourceCmdStr = m_resManager.GetString("Info_start_CMD");
            m_getResourceResponseStr = m_resManager.GetString("Info_end_CMD");
            // the log of command
            m_logData = logData;
            m_COM = new VCPWrap();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Open instrument
        /// </summary>
        /// <param name="strDeviceKey"> Device name</param>
        public int OpenInstrument(string strDeviceKey)
        {
            try
            {
                // Passes the device key straight to VCPWrap together with the public USB_BAUDRATE
                // field, so a caller can change the rate before opening. Open's own result is
                // returned unchanged.
                return (m_COM.Open(strDeviceKey, USB_BAUDRATE));
            }
            catch (Exception ex)
            {
                // Any exception becomes -1 and is logged with its full text when a log is set, so
                // callers see only the return code.
                if (m_logData != null)
                    m_logData.Error(m_logSource, string.Format("Exception in OpenInstrument {0}", ex.ToString()));
            }
            return -1;
        }
        /// <summary>
        /// CloseInstrument
        /// </summary>
        public int CloseInstrument()
        {
            try
            {
                // Same pattern as OpenInstrument: the wrapper's result is returned as it is, and
                // an exception becomes -1.
                return (m_COM.Close());
            }
            catch (Exception ex)
            {
                if (m_logData != null)
                    m_logData.Error(m_logSource, string.Format("Exception in CloseInstrument {0}", ex.ToString()));
            }
            return -1;
        }

        /// <summary>
        /// GetDevices
        /// </summary>
        public string[] GetDevices()
        {
            // Static call, so it works whether or not this instance's connection has been opened.
            return VCPWrap.GetInstruments();
        }

        /// <summary>
        /// WriteToInstrument
        /// </summary>
        /// <param name="command">Input command</param>
        /// <param name="response">Is filled with the response to the command</param>
        /// <returns>Return 0 if success, 1 otherwise</returns>
        public int WriteToInstrument(string command, ref string response, int stage)
        {
            // The whole text is upper-cased first. This makes mnemonic matching case-insensitive,
            // but any free text after the mnemonic, such as an identifier after ID, is sent
            // upper-cased as well.
            command = command.ToUpper();

            // Text that contains no known mnemonic never reaches the device; the else branch puts
            // the Error_004 resource text into response and returns 1.
            if (IsConexPSDCommand(command))
            {
                StringBuilder sb = new StringBuilder();
                // Write-only commands read no reply. These are any command containing RS, and
                // setters without '?' such as "1PS0.5". A non-zero code from Write maps to 1, not
                // to FAILURE.
                if (IsOnlyWriteCommand(command))
                {
                    //Write command only
                    int errorCode = m_COM.Write(command);
                    if (errorCode != 0)
                    {
                        return 1;
                    }
                    return SUCCESS;
                }
                else
                {
                    // The reply fills sb. Success is decided below only by whether that reply
                    // contains the echo of the command.
                    m_COM.Query(command, ref sb);
                    // Cuts the command at its first '?', so only the address and mnemonic remain
                    // for the echo test, e.g. "1PS?" becomes "1PS".
                    if (command.Contains(QMark))
                    {
                        int index = command.IndexOf(QMark);
                        if (index != -1)
                        {
                            command = command.Substring(0, index);
                        }
                    }

                    // The raw reply is always handed back to the caller. It counts as success when
                    // it contains the shortened command anywhere, e.g. reply "1PS0.5" for "1PS".
                    // An empty reply, or one without that text, returns 1.
                    response = sb.ToString();
                    if (response.Contains(command))
                    {
                        return SUCCESS;
                    }
                    return 1;

                }
            }
            else
            {
                // Logged at Info level. The resource message replaces whatever text the caller
                // passed in response.
                response = m_resManager.GetString("Error_004");
                if (m_logData != null)
                    m_logData.Info(m_logSource, string.Format("Error in WriteToInstrument {0}", response));
                return 1;
            }
        }

        /// <summary>
        /// Get positions X, Y and laser power
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="PositionX">PD1X position</param>
        /// <param name="PositionY">PD1Y position</param>
        /// <param name="LaserPower">Laser power</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int GP(int controllerAddress, out double PositionX, out double PositionY, out double LaserPower, out string errstring)
        {
            errstring = string.Empty;
            // double.MinValue marks a value as not read: all three outputs keep it when the query
            // fails or the reply is rejected.
            PositionX = double.MinValue;
            PositionY = double.MinValue;
            LaserPower = double.MinValue;
            // The address is written in decimal before the mnemonic, e.g. 2 gives "2GP". This same
            // text is the echo the reply must contain and the prefix that the decoder strips.
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_GP);

            // GP is sent without '?', as are RA, RC, TE, TS and VE further down.
            string command = tmpString;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            // An empty result means the reply was non-empty and contained "<address>GP". Otherwise
            // errstring holds a resource message, a communication error, or the reply text itself.
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                string[] strValues;
                // Exactly three comma-separated fields are expected. For example,
                // "1GP0.1,-0.2,3.5" splits into "1GP0.1", "-0.2" and "3.5". Only the first field
                // carries the echo, which decodeDoubleFromResponse cuts at its first 'P'. The
                // other fields contain no 'P', so they pass through unchanged.
                strValues = response.Split(',');
                if (strValues.Length == 3)
                {
                    // A field that does not parse becomes 0.0 inside decodeDoubleFromResponse, and
                    // no error is reported for it.
                    decodeDoubleFromResponse(tmpString, strValues[0].Trim(), out PositionX);
                    decodeDoubleFromResponse(tmpString, strValues[1].Trim(), out PositionY);
                    decodeDoubleFromResponse(tmpString, strValues[2].Trim(), out LaserPower);
                }
                else
                {
                    // Any other field count, including a reply with no commas, returns the reply
                    // text as the error. All three outputs then stay at double.MinValue.
                    errstring = response;
                }
            }

            // The return value follows errstring alone: -1 when any message was set, 0 otherwise.
            // Every command method below ends the same way.
            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get Sensor identifier
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="SensorIdentifier">Sensor identifier</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int ID_Get(int controllerAddress, out string SensorIdentifier, out string errstring)
        {
            errstring = string.Empty;
            // Stays empty if the query or the echo check fails.
            SensorIdentifier = string.Empty;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_ID);

            // Adding QMark makes this a read, "1ID?". The echo check and the decoder still use
            // "1ID", without the '?'.
            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The identifier is everything after the first 'D' in the reply, e.g. "1IDabc"
                // yields "abc".
                decodeStringFromResponse(tmpString, response, out SensorIdentifier);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set Sensor identifier
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="SensorIdentifier">Sensor identifier</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int ID_Set(int controllerAddress, string SensorIdentifier, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // The identifier is appended exactly as given, with no separator or quoting, e.g.
            // address 1 and "abc" give "1IDabc".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_ID, SensorIdentifier);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            // Writes read no reply, so only the transport code from Write decides the result. A
            // non-zero code yields a "Communication error" message, which is also logged.
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get offset
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Offset">Offset</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int IS_Get(int controllerAddress, out double Offset, out string errstring)
        {
            errstring = string.Empty;
            // Keeps double.MinValue unless a reply is received, echoed and decoded.
            Offset = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_IS);

            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The reply is cut after its first 'S', e.g. "1IS0.25" gives 0.25. Parsing uses
                // the invariant culture, so '.' is the decimal separator on every machine.
                decodeDoubleFromResponse(tmpString, response, out Offset);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set offset
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Offset">Offset</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int IS_Set(int controllerAddress, double Offset, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // The invariant format provider writes the double with '.' whatever the machine
            // culture, e.g. 0.25 gives "1IS0.25". Very small values come out in exponent form,
            // e.g. 0.00001 gives "1IS1E-05".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_IS, Offset);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get X- axis offset
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="OffsetADC1">X offset</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int IX_Get(int controllerAddress, out double OffsetADC1, out string errstring)
        {
            errstring = string.Empty;
            // double.MinValue marks the value as not read.
            OffsetADC1 = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_IX);

            // The read form is "<address>IX?", e.g. "1IX?".
            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The decoder strips at the last letter of "<address>IX", so the first 'X' in the
                // reply marks the start of the value, e.g. "1IX-0.1" gives -0.1.
                decodeDoubleFromResponse(tmpString, response, out OffsetADC1);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set X offset
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="OffsetADC1">X offset</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int IX_Set(int controllerAddress, double OffsetADC1, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // Same layout as IS_Set but with the IX mnemonic, e.g. -0.1 at address 1 gives
            // "1IX-0.1".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_IX, OffsetADC1);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Get Y- axis offset
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="OffsetADC2">Y offset</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int IY_Get(int controllerAddress, out double OffsetADC2, out string errstring)
        {
            errstring = string.Empty;
            OffsetADC2 = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_IY);

            // The read form is "<address>IY?", e.g. "1IY?".
            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The first 'Y' in the reply ends the echo, e.g. "1IY0.3" gives 0.3.
                decodeDoubleFromResponse(tmpString, response, out OffsetADC2);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set Y offset
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="OffsetADC2">Y offset</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int IY_Set(int controllerAddress, double OffsetADC2, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // Same layout as IX_Set but with the IY mnemonic, e.g. "1IY0.3".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_IY, OffsetADC2);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get Lockin frequency
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Frequency">Lock-in frequency</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int LF_Get(int controllerAddress, out double Frequency, out string errstring)
        {
            errstring = string.Empty;
            Frequency = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_LF);

            // The read form is "<address>LF?", e.g. "1LF?".
            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // Parsing uses NumberStyles.Any, which also accepts signs, exponents, thousands
                // separators and a currency symbol in the reply. The echo is cut at the first 'F'.
                decodeDoubleFromResponse(tmpString, response, out Frequency);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set Lockin frequency
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Frequency">Lock-in frequency</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int LF_Set(int controllerAddress, double Frequency, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // The frequency is formatted with the invariant culture, e.g. 1000.5 gives
            // "1LF1000.5".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_LF, Frequency);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Get PD1 offset
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Offset1">Offset value q1</param>
        /// <param name="Offset2">Offset value q2</param>
        /// <param name="Offset3">Offset value q3</param>
        /// <param name="Offset4">Offset value q4</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int OF_Get(int controllerAddress, out double Offset1, out double Offset2, out double Offset3, out double Offset4, out string errstring)
        {
            errstring = string.Empty;
            Offset1 = double.MinValue;
            Offset2 = double.MinValue;
            Offset3 = double.MinValue;
            Offset4 = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_OF);

            // The read form is "<address>OF?", e.g. "1OF?".
            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                string[] strValues;
                strValues = response.Split(',');
                // Four comma-separated fields are required, matching the four values that OF_Set
                // writes. Any other count returns the raw reply as the error and leaves all four
                // outputs at double.MinValue.
                if (strValues.Length == 4)
                {
                    // Only the first field carries the echo, which is cut at its first 'F'. The
                    // remaining fields are parsed as they are.
                    decodeDoubleFromResponse(tmpString, strValues[0].Trim(), out Offset1);
                    decodeDoubleFromResponse(tmpString, strValues[1].Trim(), out Offset2);
                    decodeDoubleFromResponse(tmpString, strValues[2].Trim(), out Offset3);
                    decodeDoubleFromResponse(tmpString, strValues[3].Trim(), out Offset4);
                }
                else
                {
                    errstring = response;
                }
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set PD1 offset
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Offset1">Offset value q1</param>
        /// <param name="Offset2">Offset value q2</param>
        /// <param name="Offset3">Offset value q3</param>
        /// <param name="Offset4">Offset value q4</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int OF_Set(int controllerAddress, double Offset1, double Offset2, double Offset3, double Offset4, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // The four offsets follow the mnemonic separated by commas, the form OF_Get reads
            // back.
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2},{3},{4},{5}", controllerAddress.ToString(), CMD_OF, Offset1, Offset2, Offset3, Offset4);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            // Only the transport code is checked; the comma-separated command is not read back.
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get PID gain
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Gain">Proportional-Integral-Differential gain</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int PS_Get(int controllerAddress, out double Gain, out string errstring)
        {
            errstring = string.Empty;
            Gain = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_PS);

            // The read form is "<address>PS?", e.g. "1PS?".
            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The echo is cut at the first 'S', e.g. "1PS0.5" gives 0.5.
                decodeDoubleFromResponse(tmpString, response, out Gain);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set PID gain
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Gain">Proportional-Integral-Differential gain</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int PS_Set(int controllerAddress, double Gain, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // For example, address 1 and gain 0.5 give "1PS0.5".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_PS, Gain);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get X axis PID gain
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="GainADC1">Proportional-Integral-Differential gain</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int PX_Get(int controllerAddress, out double GainADC1, out string errstring)
        {
            errstring = string.Empty;
            GainADC1 = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_PX);

            // The read form is "<address>PX?", e.g. "1PX?".
            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The decoder cuts the reply at its first 'X', e.g. "1PX2" gives 2.
                decodeDoubleFromResponse(tmpString, response, out GainADC1);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set X_axis PID gain
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="GainADC1">X axis PID gain</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int PX_Set(int controllerAddress, double GainADC1, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // For example, address 1 and gain 2 give "1PX2".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_PX, GainADC1);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get Y axis PID gain
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="GainADC2">Proportional-Integral-Differential gain</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int PY_Get(int controllerAddress, out double GainADC2, out string errstring)
        {
            errstring = string.Empty;
            GainADC2 = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_PY);

            // The read form is "<address>PY?", e.g. "1PY?".
            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The decoder cuts the reply at its first 'Y', e.g. "1PY2" gives 2.
                decodeDoubleFromResponse(tmpString, response, out GainADC2);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set Y axis PID gain
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="GainADC2">Y axis PID gain</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int PY_Set(int controllerAddress, double GainADC2, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // For example, address 1 and gain 2 give "1PY2".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_PY, GainADC2);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get PWM enable flag
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="ConfigurationState">PWM output enable flag</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int PW_Get(int controllerAddress, out int ConfigurationState, out string errstring)
        {
            errstring = string.Empty;
            // int.MinValue marks the flag as not read.
            ConfigurationState = int.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_PW);

            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // Parsed as an integer after the first 'W', so "1PW1" gives 1. A reply that does
                // not parse leaves ConfigurationState at int.MinValue and does not set errstring.
                decodeIntegerFromResponse(tmpString, response, out ConfigurationState);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set or reset PWM enable flag
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="ConfigurationState">PWM output enable flag</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int PW_Set(int controllerAddress, int ConfigurationState, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // The flag is written in decimal with no range check, e.g. 0 gives "1PW0".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_PW, ConfigurationState);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// User return the positions X,Y and the Sum S, without the acquisition.
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="RawAnalogInput1">Position X</param>
        /// <param name="RawAnalogInput2">Postion Y</param>
        /// <param name="Sum">Sum X, Y</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int RA(int controllerAddress, out double RawAnalogInput1, out double RawAnalogInput2, out double Sum, out string errstring)
        {
            errstring = string.Empty;
            RawAnalogInput1 = double.MinValue;
            RawAnalogInput2 = double.MinValue;
            Sum = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_RA);

            // Sent without '?'. The reply must echo "<address>RA" and carry three values, which
            // are handled the same way as in GP.
            string command = tmpString;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                string[] strValues;
                strValues = response.Split(',');
                // For a reply such as "1RA0.1,0.2,0.3", the first field is cut at its first 'A'.
                // Any other field count returns the reply text as the error.
                if (strValues.Length == 3)
                {
                    decodeDoubleFromResponse(tmpString, strValues[0].Trim(), out RawAnalogInput1);
                    decodeDoubleFromResponse(tmpString, strValues[1].Trim(), out RawAnalogInput2);
                    decodeDoubleFromResponse(tmpString, strValues[2].Trim(), out Sum);
                }
                else
                {
                    errstring = response;
                }
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Return the positions X,Y and the Sum S, including the offset treatment.
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="CorrectedAnalogInput1">Position X</param>
        /// <param name="CorrectedAnalogInput2">Postion Y</param>
        /// <param name="Sum">Sum X, Y</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int RC(int controllerAddress, out double CorrectedAnalogInput1, out double CorrectedAnalogInput2, out double Sum, out string errstring)
        {
            errstring = string.Empty;
            CorrectedAnalogInput1 = double.MinValue;
            CorrectedAnalogInput2 = double.MinValue;
            Sum = double.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_RC);

            // Sent without '?'. The reply must echo "<address>RC".
            string command = tmpString;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                string[] strValues;
                strValues = response.Split(',');
                // Same three-field rule as RA. The first field is cut at its first 'C', e.g.
                // "1RC0.1,0.2,0.3".
                if (strValues.Length == 3)
                {
                    decodeDoubleFromResponse(tmpString, strValues[0].Trim(), out CorrectedAnalogInput1);
                    decodeDoubleFromResponse(tmpString, strValues[1].Trim(), out CorrectedAnalogInput2);
                    decodeDoubleFromResponse(tmpString, strValues[2].Trim(), out Sum);
                }
                else
                {
                    errstring = response;
                }
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Reset.
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int RS(int controllerAddress, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // Carries no value and reads no reply: "1RS" goes out through Write, so only the
            // transport code is checked.
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}", controllerAddress.ToString(), CMD_RS);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Reset RS485.
        /// </summary>
        /// <param name="controllerAddress">Controller Address to be reset</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int RS485(int controllerAddress, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // For example, address 1 gives "1RS##". It is sent through Write with no reply read.
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}", controllerAddress.ToString(), CMD_RS485);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get Address of the controller connected to the master.
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Adress">Current controlled address</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int SA_Get(int controllerAddress, out int Adress, out string errstring)
        {
            errstring = string.Empty;
            // int.MinValue marks the address as not read.
            Adress = int.MinValue;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_SA);

            string command = tmpString + QMark;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);
            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The address is parsed as an integer after the first 'A' of the reply, e.g.
                // "1SA2" gives 2.
                decodeIntegerFromResponse(tmpString, response, out Adress);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Set the controller address of the controller connected to the master.
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="Adress">PD1 new address</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int SA_Set(int controllerAddress, int Adress, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder writeString = new StringBuilder();
            // The current address comes first and the new one after the mnemonic, e.g. changing
            // from 1 to 2 sends "1SA2".
            writeString.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_SA, Adress);
            string command = writeString.ToString();
            int returnCode = m_COM.Write(command);
            errstring = checkReturnCode(command, returnCode);

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get Command Error string.
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="inCommandError">Command Error</param>
        /// <param name="outCommandError">Command Error</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int TB(int controllerAddress, string inCommandError, out string outCommandError, out string errstring)
        {
            errstring = string.Empty;
            outCommandError = string.Empty;
            // Addresses below 1 are rejected with the Error_004 text before anything is sent.
            if (controllerAddress < 1)
            {
                errstring = m_resManager.GetString("Error_004");
                return -1;
            }
            string tmpString = controllerAddress.ToString() + CMD_TB;

            // The argument is trimmed and appended without '?', e.g. "1TB" plus "A" gives "1TBA".
            // The echo check and the decoder use "1TB" alone. A null inCommandError throws at the
            // Trim call.
            string command = tmpString + inCommandError.Trim();
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);

            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The description is the text after the first 'B' in the reply.
                decodeStringFromResponse(tmpString, response, out outCommandError);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get Last Command Error string.
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="LastCommandError">Last CommandError</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int TE(int controllerAddress, out string LastCommandError, out string errstring)
        {
            errstring = string.Empty;
            LastCommandError = string.Empty;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_TE);

            // TE is sent without '?'. Its text answer is taken from after the first 'E' in the
            // reply.
            string command = tmpString;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);

            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                decodeStringFromResponse(tmpString, response, out LastCommandError);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }

        /// <summary>
        /// Get PD Error (in hexadecimal format) and controller state.
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="errorCode">Error code</param>
        /// <param name="controllerState">Controller State</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int TS(int controllerAddress, out string errorCode, out string controllerState, out string errstring)
        {
            errstring = string.Empty;
            errorCode = string.Empty;
            controllerState = string.Empty;
            // Concatenating the int with the string gives the same "1TS" form as the string.Format
            // calls elsewhere.
            string tmpString = controllerAddress + CMD_TS;

            string command = tmpString;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);

            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The reply must be at least nine characters long, as in "1TS03000A". A shorter
                // reply sets errstring and is logged with the command label.
                if (response.Length < 9)
                {
                    errstring = "Bad response format.";
                    if (m_logData != null)
                        m_logData.Error(m_logSource, string.Format("{0} {1} => {2}", m_getResourceCmdStr, tmpString, errstring));
                }
                else
                {
                    //Cut the leading communication protocol response: 1TS03000A
                    int index = response.IndexOf(CMD_TS[CMD_TS.Length - 1]);
                    if (index >= 0)
                    {
                        // Cuts everything up to and including the first 'S', e.g. "1TS03000A"
                        // becomes "03000A".
                        response = response.Substring(index + 1, response.Length - index - 1);
                    }

                    //Error code (ex 0300)
                    if (response.Length >= 4)
                    {
                        // The first four characters are hex error bits, e.g. "0300", which
                        // GetTSError turns into text.
                        string error = response.Substring(0, 4);
                        errorCode = GetTSError(error);
                    }
                    //Hardware status (ex 0A)
                    if (response.Length >= 6)
                    {
                        // Everything after the four error digits is returned raw as the state
                        // code, e.g. "0A".
                        controllerState = response.Substring(4, response.Length - 4);

                    }
                }
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Get controller version
        /// </summary>
        /// <param name="controllerAddress">Controller Address</param>
        /// <param name="ControllerVersion">Controller version</param>
        /// <param name="errstring">Error string</param>
        /// <returns> >=0 if no error
        ///           <0 if error
        /// </returns>
        public int VE(int controllerAddress, out string ControllerVersion, out string errstring)
        {
            errstring = string.Empty;
            ControllerVersion = string.Empty;
            string tmpString = string.Format("{0}{1}", controllerAddress.ToString(), CMD_VE);

            // VE is sent without '?'.
            string command = tmpString;
            string response = string.Empty;
            StringBuilder sb = new StringBuilder();
            int returnCode = m_COM.Query(command,ref sb);
            response = sb.ToString();
            response = response.Trim();
            errstring = checkReturnCodeAndResponse(tmpString, returnCode, response);

            if (returnCode == 0 && (String.IsNullOrEmpty(errstring)))
            {
                // The version text is whatever follows the first 'E' in the reply.
                decodeStringFromResponse(tmpString, response, out ControllerVersion);
            }

            if (!String.IsNullOrEmpty(errstring))
                return -1;
            else
                return 0;

        }
        #endregion

        #region Private methods
        /// <summary>
        /// Decides whether WriteToInstrument sends with Write (true) or Query (false), and the
        /// order of checks matters. First, anything containing RS, including RS##, is write-only,
        /// even if it also has '?'. Next, any '?' means a read. Then GP, RA, RC, TB, TE, TS and VE
        /// count as reads without '?'. Everything else, such as "1PS0.5", is a write.
        /// </summary>
        private bool IsOnlyWriteCommand(string command)
        {
            command = command.ToUpper().Trim();
            if (command.Contains(CMD_RS))
            {
                return true;
            }
            if (command.Contains(CMD_RS485))
            {
                return true;
            }
            if (command.Contains(QMark))
            {
                return false;
            }
            if (IsOnlyQueryCommand(command))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mnemonics whose reads carry no '?'. Each is matched anywhere in the upper-cased, trimmed
        /// text.
        /// </summary>
        private bool IsOnlyQueryCommand(string command)
        {
            command = command.ToUpper().Trim();
            if (command.Contains(CMD_GP))
            {
                return true;
            }
            if (command.Contains(CMD_RA))
            {
                return true;
            }
            if (command.Contains(CMD_RC))
            {
                return true;
            }
            if (command.Contains(CMD_TB))
            {
                return true;
            }
            if (command.Contains(CMD_TE))
            {
                return true;
            }
            if (command.Contains(CMD_TS))
            {
                return true;
            }
            if (command.Contains(CMD_VE))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Accepts a command when any known mnemonic appears anywhere in it, ignoring case. Neither
        /// the address nor the text after the mnemonic is checked.
        /// </summary>
        private bool IsConexPSDCommand(string command)
        {
            command = command.ToUpper().Trim();

            if (command.Contains(CMD_GP))
            {
                return true;
            }
            if (command.Contains(CMD_ID))
            {
                return true;
            }
            if (command.Contains(CMD_IS))
            {
                return true;
            }
            if (command.Contains(CMD_IX))
            {
                return true;
            }
            if (command.Contains(CMD_IY))
            {
                return true;
            }
            if (command.Contains(CMD_LF))
            {
                return true;
            }
            if (command.Contains(CMD_OF))
            {
                return true;
            }
            if (command.Contains(CMD_PS))
            {
                return true;
            }
            if (command.Contains(CMD_PX))
            {
                return true;
            }
            if (command.Contains(CMD_PY))
            {
                return true;
            }
            if (command.Contains(CMD_PW))
            {
                return true;
            }
            if (command.Contains(CMD_RA))
            {
                return true;
            }
            if (command.Contains(CMD_RC))
            {
                return true;
            }
            // Plain RS counts only when the whole trimmed text is shorter than four characters,
            // e.g. "1RS". Longer text passes only through another mnemonic, such as RS## below.
            if (command.Contains(CMD_RS) && command.Length < 4)
            {
                return true;
            }
            if (command.Contains(CMD_RS485))
            {
                return true;
            }
            if (command.Contains(CMD_SA))
            {
                return true;
            }
            if (command.Contains(CMD_TB))
            {
                return true;
            }
            if (command.Contains(CMD_TE))
            {
                return true;
            }
            if (command.Contains(CMD_TS))
            {
                return true;
            }
            if (command.Contains(CMD_VE))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Maps a two-character state code from TS to its resource text by exact, case-sensitive
        /// comparison. Any other code gives an empty string.
        /// </summary>
        private string GetTSState(string state)
        {
            if (state == "0A")
            {
                return m_resManager.GetString("ControllerState0A");
            }
            else if (state == "0B")
            {
                return m_resManager.GetString("ControllerState0B");
            }
            else if (state == "0C")
            {
                return m_resManager.GetString("ControllerState0C");
            }
            else if (state == "0D")
            {
                return m_resManager.GetString("ControllerState0D");
            }
            else if (state == "0E")
            {
                return m_resManager.GetString("ControllerState0E");
            }
            else if (state == "0F")
            {
                return m_resManager.GetString("ControllerState0F");
            }
            else if (state == "10")
            {
                return m_resManager.GetString("ControllerState10");
            }
            else if (state == "14")
            {
                return m_resManager.GetString("ControllerState14");
            }
            else if (state == "1E")
            {
                return m_resManager.GetString("ControllerState1E");

            }
            else if (state == "28")
            {
                return m_resManager.GetString("ControllerState28");
            }
            else if (state == "32")
            {
                return m_resManager.GetString("ControllerState32");
            }
            else if (state == "33")
            {
                return m_resManager.GetString("ControllerState33");
            }
            else if (state == "34")
            {
                return m_resManager.GetString("ControllerState34");
            }
            else if (state == "3C")
            {
                return m_resManager.GetString("ControllerState3C");
            }
            else if (state == "3D")
            {
                return m_resManager.GetString("ControllerState3D");
            }


            return "";
        }

        /// <summary>
        /// Parses four hex digits as a 16-bit value, then appends the resource text of each set
        /// bit, checked from D1 to A4, each followed by a comma. For "0300" the value is 768 = 256
        /// + 512, so the B1 and B2 texts come back with a trailing comma. "0000" returns an empty
        /// string, and non-hex input throws from Convert.
        /// </summary>
        private string GetTSError(string error)
        {
            string errorCode = "";
            //No error
            int errorVal = System.Convert.ToInt16(error, 16);
            if (errorVal == 0)
            {
                return errorCode;
            }

            // Convert.ToInt16 makes "8000" and above negative. Widening to int still keeps bit 15
            // set, so A4 and the other high flags match as expected.
            if ((errorVal & Error_D1) == Error_D1)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorD1") + ",";
            }
            if ((errorVal & Error_D2) == Error_D2)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorD2") + ",";
            }
            if ((errorVal & Error_D3) == Error_D3)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorD3") + ",";
            }
            if ((errorVal & Error_D4) == Error_D4)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorD4") + ",";
            }
            if ((errorVal & Error_C1) == Error_C1)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorC1") + ",";
            }
            if ((errorVal & Error_C2) == Error_C2)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorC2") + ",";
            }
            if ((errorVal & Error_C3) == Error_C3)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorC3") + ",";
            }
            if ((errorVal & Error_C4) == Error_C4)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorC4") + ",";
            }
            if ((errorVal & Error_B1) == Error_B1)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorB1") + ",";
            }
            if ((errorVal & Error_B2) == Error_B2)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorB2") + ",";
            }
            if ((errorVal & Error_B3) == Error_B3)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorB3") + ",";
            }
            if ((errorVal & Error_B4) == Error_B4)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorB4") + ",";
            }
            if ((errorVal & Error_A1) == Error_A1)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorA1") + ",";
            }
            if ((errorVal & Error_A2) == Error_A2)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorA2") + ",";
            }
            if ((errorVal & Error_A3) == Error_A3)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorA3") + ",";
            }
            if ((errorVal & Error_A4) == Error_A4)
            {
                errorCode = errorCode + m_resManager.GetString("ControllerErrorA4") + ",";
            }
            return errorCode;
        }
        /// <summary>
        /// Used by the setters, where only the transport code matters. A non-zero code becomes
        /// "&lt;command&gt; command: Communication error &lt;code&gt;" and is logged at Error
        /// level; zero gives an empty string.
        /// </summary>
        private string checkReturnCode(string command, int returnCode)
        {
            string errorDetails = string.Empty;
            if (returnCode != 0)
            {
                errorDetails = string.Format("{0} command: Communication error {1}", command, returnCode);
                if (m_logData != null)
                    m_logData.Error(m_logSource, errorDetails);
            }
            return errorDetails;
        }

        /// <summary>
        /// Returns an empty string on success. With return code 0, the reply must be non-empty
        /// (otherwise Error_005) and must contain the address-and-mnemonic text (otherwise
        /// Error_006). With a non-zero code, the message is the communication error, replaced by
        /// the reply itself if the device sent any text.
        /// </summary>
        private string checkReturnCodeAndResponse(string commandString, int returnCode, string responseString)
        {
            string errorDetails = string.Empty;
            if (returnCode == 0)
            {
                if (responseString.Length > 0)
                {
                    //Controller does not understand the command
                    if (!responseString.Contains(commandString))
                    {
                        LogResponseError("Error_006", out errorDetails, commandString, responseString);
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errorDetails, commandString, responseString);
                }
            }
            else
            {
                errorDetails = string.Format("{0} command: Communication error {1}", commandString, returnCode);
                //Controller error so send the last communication error to the client
                if (responseString.Length > 0)
                {
                    if (m_logData != null)
                        m_logData.Error(m_logSource, responseString);
                    // The device's own text is both logged and returned, so the caller sees it
                    // instead of the generic communication error.
                    errorDetails = responseString;
                }
            }
            return errorDetails;
        }

        /// <summary>
        /// Shared approach of the three decoders: the echo is removed by cutting at the first
        /// occurrence of the command's last letter, so command "1VE" and reply "1VEv2" give "v2".
        /// If that letter never occurs, the whole reply is kept. Each decoded text is traced with
        /// the resource labels.
        /// </summary>
        private void decodeStringFromResponse(string command, string response, out string strValue)
        {
            strValue = string.Empty;

            try
            {
                if (response.Length > 0)
                {
                    int index = response.IndexOf(command[command.Length - 1]);
                    if (index >= 0)
                    {
                        response = response.Substring(index + 1, response.Length - index - 1);
                    }
                    if (m_logData != null)
                        m_logData.Trace(m_logSource, string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));

                    // Exceptions are swallowed, which leaves strValue empty.
                    strValue = response;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// On empty input or a parse failure the output stays 0.0, and the exception is swallowed,
        /// so callers see no error. NumberStyles.Any with the invariant culture accepts forms such
        /// as "-1.5E-3".
        /// </summary>
        private void decodeDoubleFromResponse(string command, string response, out double dblValue)
        {
            dblValue = 0.0;

            try
            {
                if (response.Length > 0)
                {
                    int index = response.IndexOf(command[command.Length - 1]);
                    if (index >= 0)
                    {
                        response = response.Substring(index + 1, response.Length - index - 1);
                    }
                    if (m_logData != null)
                        m_logData.Trace(m_logSource, string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));

                    dblValue = double.Parse(response, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat);
                }
            }
            catch (Exception )
            {
            }
        }
        /// <summary>
        /// Strips the echo the same way as the double decoder. The output stays Int32.MinValue when
        /// the text is empty or does not parse; "1.0" parses as 1, but "1.5" fails.
        /// </summary>
        private void decodeIntegerFromResponse(string command, string response, out Int32 iValue)
        {
            iValue = Int32.MinValue;

            try
            {
                if (response.Length > 0)
                {
                    int index = response.IndexOf(command[command.Length - 1]);
                    if (index >= 0)
                    {
                        response = response.Substring(index + 1, response.Length - index - 1);
                    }
                    if (m_logData != null)
                        m_logData.Trace(m_logSource, string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));

                    iValue = Int32.Parse(response, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat);
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Splits each character into its low eight bits, least significant first. Row i holds
        /// character i, so 'A' (65) gives 1,0,0,0,0,0,1,0. Bits above the eighth are dropped, and
        /// an empty string gives a 0-by-8 array.
        /// </summary>
        private int[,] ConvertStringToBitArray(string s)
        {
            int[,] ret = new int[s.Length, 8];

            for (int i = 0; i < s.Length; i++)
            {
                int num = s[i];

                for (int j = 0; j < 8; j++)
                {
                    ret[i, j] = num % 2;
                    num /= 2;
                }
            }

            return ret;
        }
        /// <summary>
        /// Looks up the resource message, hands it back through errorDesc, and logs it together
        /// with the command and the reply, framed by the resource labels.
        /// </summary>
        private void LogResponseError(string resourceErrorString, out string errorDesc, string command, string response)
        {
            errorDesc = m_resManager.GetString(resourceErrorString);
            if (m_logData != null)
                m_logData.Error(m_logSource, string.Format("{0}: {1} {2} => {3} {4}", errorDesc, m_getResourceCmdStr, command, m_getResourceResponseStr, response));
        }
        #endregion

        #region Private members
        // Resources of this template
        private string m_logSource = "CommandInterface";
        /// <summary>
        /// Set from Info_start_CMD and Info_end_CMD in the constructors. These labels appear before
        /// the command and before the reply in every trace line and every response-error line.
        /// </summary>
        private string m_getResourceCmdStr = string.Empty;
        private string m_getResourceResponseStr = string.Empty;

        #endregion
        #region Error definition
        /// <summary>
        /// Each constant is one bit of the 16-bit TS error value. D1 to D4 form the lowest hex
        /// digit, followed by the C, B and A groups up to bit 15. So each hex digit of a code such
        /// as "0300" maps to one letter group.
        /// </summary>
        private const int Error_D1 = 1;
        private const int Error_D2 = 2;
        private const int Error_D3 = 4;
        private const int Error_D4 = 8;

        private const int Error_C1 = 16;
        private const int Error_C2 = 32;
        private const int Error_C3 = 64;
        private const int Error_C4 = 128;

        private const int Error_B1 = 256;
        private const int Error_B2 = 512;
        private const int Error_B3 = 1024;
        private const int Error_B4 = 2048;

        private const int Error_A1 = 4096;
        private const int Error_A2 = 8192;

        private const int Error_A3 = 16384;
        private const int Error_A4 = 32768;
        #endregion
        /// <summary>
        /// Public and mutable; OpenInstrument reads it on each call, so a new value applies only to
        /// the next open.
        /// </summary>
        public int USB_BAUDRATE = 921600;
        /// <summary>
        /// Created unsignaled.
        /// </summary>
        private AutoResetEvent m_EventDiscoverInstrument = new AutoResetEvent(false);
    }
}
