// Stand-in for the USB virtual COM link library (Pelrevan.Communication.VCP) and for the PSD
// controller behind it. No port or device is driven: each open link talks to a simulated
// controller that answers the command set in the controller's reply form (address and
// mnemonic echoed, then the value). The instruments it lists come from the environment
// variable PELREVAN_VCP_INSTRUMENTS, "key=model" entries separated by ';'; when it is unset
// there is one instrument, PSD01, of model CONEX-PSD. The link members are virtual so that a
// test can give the command interface replies of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Pelrevan.Communication.VCP
{
    public class VCPWrap
    {
        private const string INSTRUMENTS_VARIABLE = "PELREVAN_VCP_INSTRUMENTS";
        private const string PSD_MODEL = "CONEX-PSD";
        private const string VERSION = "1.0.0";
        private static readonly string[] ValueCommands = { "ID", "IS", "IX", "IY", "LF", "OF", "PS", "PX", "PY", "PW", "SA" };

        private readonly object m_lock = new object();
        private string m_model; // null while closed
        private Dictionary<string, string> m_values;
        private string m_state;
        private string m_lastError = "@";
        private DateTime m_openTime;

        private static Dictionary<string, string> Instruments()
        {
            Dictionary<string, string> instruments = new Dictionary<string, string>();
            string setting = Environment.GetEnvironmentVariable(INSTRUMENTS_VARIABLE);
            if (string.IsNullOrEmpty(setting))
                setting = "PSD01=" + PSD_MODEL;
            foreach (string entry in setting.Split(';'))
            {
                string[] parts = entry.Split(new[] { '=' }, 2);
                if (parts[0].Trim().Length > 0)
                    instruments[parts[0].Trim()] = parts.Length > 1 ? parts[1].Trim() : PSD_MODEL;
            }
            return instruments;
        }

        public static string[] GetInstruments()
        {
            return new List<string>(Instruments().Keys).ToArray();
        }

        public virtual int Open(string key, int baudRate)
        {
            string model;
            if (key == null || !Instruments().TryGetValue(key, out model))
                return -1;
            lock (m_lock)
            {
                m_model = model;
                m_openTime = DateTime.Now;
                ResetParameters();
            }
            return 0;
        }

        public virtual int Close()
        {
            lock (m_lock)
            {
                m_model = null;
            }
            return 0;
        }

        public virtual int Write(string command)
        {
            string reply;
            return Execute(command, out reply);
        }

        public virtual int Query(string command, ref StringBuilder reply)
        {
            string answer;
            int result = Execute(command, out answer);
            reply.Append(answer);
            return result;
        }

        private void ResetParameters()
        {
            m_values = new Dictionary<string, string>
            {
                { "ID", "PSD" }, { "IS", "0" }, { "IX", "0" }, { "IY", "0" }, { "LF", "1000" }, { "OF", "0,0,0,0" },
                { "PS", "1" }, { "PX", "1" }, { "PY", "1" }, { "PW", "0" }, { "SA", "1" }
            };
            m_state = "10";
        }

        /// <summary>
        /// Runs one command on the simulated controller. Returns -1 when no link is open, else 0;
        /// a command it cannot run gives no reply and sets the code that TE reports next.
        /// </summary>
        private int Execute(string command, out string reply)
        {
            reply = string.Empty;
            lock (m_lock)
            {
                if (m_model == null)
                    return -1;
                string text = command.Trim();
                int start = 0;
                while (start < text.Length && char.IsDigit(text[start]))
                    start++;
                string previousError = m_lastError;
                m_lastError = "@";
                if (start == 0 || text.Length < start + 2)
                {
                    m_lastError = "A";
                    return 0;
                }
                string mnemonic = text.Substring(start, 2).ToUpperInvariant();
                string argument = text.Substring(start + 2).Trim();
                string prefix = text.Substring(0, start) + mnemonic;
                switch (mnemonic)
                {
                    case "GP":
                    case "RC":
                        reply = prefix + Readings(true);
                        break;
                    case "RA":
                        reply = prefix + Readings(false);
                        break;
                    case "TS":
                        reply = prefix + "0000" + m_state;
                        break;
                    case "TE":
                        reply = prefix + previousError;
                        break;
                    case "TB":
                        string code = argument.Length > 0 ? argument : previousError;
                        reply = prefix + code + " " + ErrorText(code);
                        break;
                    case "VE":
                        reply = prefix + m_model + " " + VERSION;
                        break;
                    case "RS":
                        if (argument == "##")
                            m_values["SA"] = "1";
                        else
                            ResetParameters();
                        break;
                    default:
                        if (Array.IndexOf(ValueCommands, mnemonic) < 0)
                            m_lastError = "A";
                        else if (argument == "?")
                            reply = prefix + m_values[mnemonic];
                        else if (!IsValidValue(mnemonic, argument))
                            m_lastError = "C";
                        else
                        {
                            m_values[mnemonic] = argument;
                            if (mnemonic == "PW")
                                m_state = argument == "1" ? "14" : "32";
                        }
                        break;
                }
            }
            return 0;
        }

        private static bool IsValidValue(string mnemonic, string argument)
        {
            double number;
            int integer;
            switch (mnemonic)
            {
                case "ID":
                    return argument.Length > 0;
                case "PW":
                    return argument == "0" || argument == "1";
                case "SA":
                    return int.TryParse(argument, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer) && integer > 0;
                case "OF":
                    string[] offsets = argument.Split(',');
                    return offsets.Length == 4 && Array.TrueForAll(offsets, o => double.TryParse(o, NumberStyles.Float, CultureInfo.InvariantCulture, out number));
                default:
                    return double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            }
        }

        private static string ErrorText(string code)
        {
            switch (code)
            {
                case "@": return "No error";
                case "A": return "Command not known";
                case "C": return "Value missing or not valid";
                default: return "Code not known";
            }
        }

        /// <summary>
        /// X, Y and sum of a beam spot that circles the detector centre every eight seconds. The
        /// corrected values take the IX and IY offsets off the raw ones.
        /// </summary>
        private string Readings(bool corrected)
        {
            double angle = (DateTime.Now - m_openTime).TotalSeconds * Math.PI / 4;
            double x = 0.8 * Math.Cos(angle);
            double y = 0.5 * Math.Sin(angle);
            double sum = 1.2 + 0.1 * Math.Sin(3 * angle);
            if (corrected)
            {
                x -= double.Parse(m_values["IX"], CultureInfo.InvariantCulture);
                y -= double.Parse(m_values["IY"], CultureInfo.InvariantCulture);
            }
            return string.Format(CultureInfo.InvariantCulture, "{0:0.000000},{1:0.000000},{2:0.000000}", x, y, sum);
        }
    }
}
