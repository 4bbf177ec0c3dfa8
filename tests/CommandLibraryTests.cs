/*
 * Tests of the ConexPSD command library. Some run against the instrument opened under the key
 * PSD01. Others replace the library's private m_COM link with a ScriptedLink, which lets the test
 * choose each reply and return code and see the exact command string sent. Together they check
 * that values read back what was set, that readings decode into their fields, that error bits turn
 * into texts, that the reply echo is checked, and what each failure returns as code, value and
 * error text.
 */
using System.Resources;
using System.Text;
using CommandInterfaceConexPSD;
using Pelrevan.Communication.VCP;
using Xunit;

namespace Tests
{
    public class CommandLibraryTests
    {
        /// <summary>
        /// Reads the applet's resource strings so that expected error texts come from the same
        /// resources the library uses.
        /// </summary>
        private static readonly ResourceManager Texts = new ResourceManager("Pelrevan.CONEXPSD.ResourceConexPSD", typeof(Pelrevan.CONEXPSD.ResourceConexPSD).Assembly);

        /// <summary>
        /// A link whose controller gives the reply a test sets, to reach the decoding rules.
        /// </summary>
        internal class ScriptedLink : VCPWrap
        {
            /// <summary>
            /// Reply is appended to the caller's builder and Code is returned by both Write and
            /// Query. Written and Queried keep only the last command, and Queried stays null when
            /// nothing was queried.
            /// </summary>
            public string Reply = string.Empty;
            public int Code;
            public string Written;
            public string Queried;

            public override int Write(string command)
            {
                Written = command;
                return Code;
            }

            public override int Query(string command, ref StringBuilder reply)
            {
                Queried = command;
                reply.Append(Reply);
                return Code;
            }
        }

        private static ConexPSD Open()
        {
            ConexPSD psd = new ConexPSD(null);
            Assert.Equal(0, psd.OpenInstrument("PSD01"));
            return psd;
        }

        internal static ConexPSD Scripted(out ScriptedLink link)
        {
            ConexPSD psd = new ConexPSD(null);
            link = new ScriptedLink();
            // The private field is found by its name m_COM. If that field is renamed, GetField
            // returns null and the SetValue call throws.
            typeof(ConexPSD).GetField("m_COM", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(psd, link);
            return psd;
        }

        [Fact]
        public void OpenCloseAndDevices()
        {
            ConexPSD psd = new ConexPSD();
            // Only PSD01 is listed, so opening NOPE returns a non-zero code.
            Assert.Equal(new[] { "PSD01" }, psd.GetDevices());
            Assert.NotEqual(0, psd.OpenInstrument("NOPE"));
            Assert.Equal(0, psd.OpenInstrument("PSD01"));
            Assert.Equal(0, psd.CloseInstrument());
            double x, y, power;
            string err;
            // After CloseInstrument, GP returns -1, and err takes the form "<address><command>
            // command: Communication error <code>".
            Assert.Equal(-1, psd.GP(1, out x, out y, out power, out err));
            Assert.Equal("1GP command: Communication error -1", err);
        }

        [Fact]
        public void ReadingsGiveThreeValuesAndOffsetsShiftTheCorrectedOnes()
        {
            ConexPSD psd = Open();
            string err;
            double x, y, power, rawX, rawY, sum;
            // With an X offset of 0.25, raw X minus corrected X must fall between 0.2 and 0.3 for
            // both GP and RC, so the offset moves the corrected values and leaves the raw ones
            // alone.
            Assert.Equal(0, psd.IX_Set(1, 0.25, out err));
            Assert.Equal(0, psd.GP(1, out x, out y, out power, out err));
            Assert.InRange(power, 1.0, 1.4);
            Assert.Equal(0, psd.RA(1, out rawX, out rawY, out sum, out err));
            Assert.InRange(rawX - x, 0.2, 0.3);
            Assert.Equal(0, psd.RC(1, out x, out y, out sum, out err));
            Assert.InRange(rawX - x, 0.2, 0.3);
            Assert.Equal("", err);
        }

        [Fact]
        public void ParametersReadBackWhatWasSet()
        {
            ConexPSD psd = Open();
            string err, text;
            double a, b, c, d;
            int n;
            // Each Set is followed by its Get. err is only checked at the end, where it holds the
            // text from the last call.
            Assert.Equal(0, psd.ID_Set(1, "Bench2", out err));
            psd.ID_Get(1, out text, out err);
            Assert.Equal("Bench2", text);
            psd.IS_Set(1, 0.25, out err);
            psd.IS_Get(1, out a, out err);
            Assert.Equal(0.25, a);
            psd.IX_Set(1, 0.1, out err);
            psd.IX_Get(1, out a, out err);
            Assert.Equal(0.1, a);
            psd.IY_Set(1, -0.2, out err);
            psd.IY_Get(1, out a, out err);
            Assert.Equal(-0.2, a);
            psd.LF_Set(1, 2000, out err);
            psd.LF_Get(1, out a, out err);
            Assert.Equal(2000, a);
            Assert.Equal(0, psd.OF_Set(1, 0.1, 0.2, 0.3, 0.4, out err));
            Assert.Equal(0, psd.OF_Get(1, out a, out b, out c, out d, out err));
            Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.4 }, new[] { a, b, c, d });
            psd.PS_Set(1, 0.5, out err);
            psd.PS_Get(1, out a, out err);
            Assert.Equal(0.5, a);
            psd.PX_Set(1, 2, out err);
            psd.PX_Get(1, out a, out err);
            Assert.Equal(2, a);
            psd.PY_Set(1, 3, out err);
            psd.PY_Get(1, out a, out err);
            Assert.Equal(3, a);
            psd.PW_Set(1, 1, out err);
            // PW and SA read back integers, while the other parameters read back doubles.
            psd.PW_Get(1, out n, out err);
            Assert.Equal(1, n);
            psd.SA_Set(1, 4, out err);
            psd.SA_Get(1, out n, out err);
            Assert.Equal(4, n);
            Assert.Equal("", err);
        }

        [Fact]
        public void StateErrorsVersionAndResets()
        {
            ConexPSD psd = Open();
            string err, errorCode, state, text;
            // A controller with no errors gives an empty error list and state "10".
            Assert.Equal(0, psd.TS(1, out errorCode, out state, out err));
            Assert.Equal("", errorCode);
            Assert.Equal("10", state);
            psd.TE(1, out text, out err);
            Assert.Equal("@", text);
            Assert.Equal(0, psd.TB(1, "C", out text, out err));
            Assert.Equal("C Value missing or not valid", text);
            // Address 0 is refused: the call returns -1 and its error text is Error_004.
            Assert.Equal(-1, psd.TB(0, "C", out text, out err));
            Assert.Equal(Texts.GetString("Error_004"), err);

            Assert.Equal(0, psd.VE(1, out text, out err));
            Assert.Equal("CONEX-PSD 1.0.0", text);

            ScriptedLink link;
            psd = Scripted(out link);
            // RS sends "1RS" by Write, and RS485 sends the same command followed by "##".
            Assert.Equal(0, psd.RS(1, out err));
            Assert.Equal("1RS", link.Written);
            Assert.Equal(0, psd.RS485(1, out err));
            Assert.Equal("1RS##", link.Written);
        }

        [Fact]
        public void WriteToInstrumentWritesSetsQueriesGetsAndRefusesUnknownCommands()
        {
            ConexPSD psd = Open();
            string response = string.Empty;
            // Surrounding spaces and lower case are accepted. A set returns an empty response, and
            // a query returns the echo followed by the value, such as "1PS0.5". The unknown
            // command 1XY? returns 1, with the Error_004 text in response.
            Assert.Equal(0, psd.WriteToInstrument(" 1ps0.5 ", ref response, 0));
            Assert.Equal("", response);
            Assert.Equal(0, psd.WriteToInstrument("1PS?", ref response, 0));
            Assert.Equal("1PS0.5", response);
            Assert.Equal(1, psd.WriteToInstrument("1XY?", ref response, 0));
            Assert.Equal(Texts.GetString("Error_004"), response);
        }

        [Fact]
        public void WriteToInstrumentSplitsWritesFromQueriesAndChecksTheEcho()
        {
            ScriptedLink link;
            ConexPSD psd = Scripted(out link);
            string response = string.Empty;
            // 1RS goes through Write, so Queried stays null. 1GP goes through Query even without a
            // question mark.
            psd.WriteToInstrument("1RS", ref response, 0);
            Assert.Equal("1RS", link.Written);
            Assert.Null(link.Queried);
            link.Reply = "1GP0,0,0";
            Assert.Equal(0, psd.WriteToInstrument("1GP", ref response, 0));
            Assert.Equal("1GP", link.Queried);
            // The reply echoes address 2 while 1 was asked for, so the call returns 1 and hands
            // back the raw reply as the response.
            link.Reply = "2IX0.2";
            Assert.Equal(1, psd.WriteToInstrument("1IX?", ref response, 0));
            Assert.Equal("2IX0.2", response);
        }

        [Fact]
        public void QueryRepliesWithoutEchoEmptyOrFailedAreErrors()
        {
            ScriptedLink link;
            ConexPSD psd = Scripted(out link);
            string err;
            double gain;
            // A wrong echo gives -1, Error_006 and double.MinValue. An empty reply gives
            // Error_005. A non-zero link code makes the reply text itself the error. On a set, the
            // same code 5 produces the message "1PS0.5 command: Communication error 5".
            link.Reply = "2PS0.5";
            Assert.Equal(-1, psd.PS_Get(1, out gain, out err));
            Assert.Equal(Texts.GetString("Error_006"), err);
            Assert.Equal(double.MinValue, gain);
            link.Reply = "";
            Assert.Equal(-1, psd.PS_Get(1, out gain, out err));
            Assert.Equal(Texts.GetString("Error_005"), err);
            link.Code = 5;
            link.Reply = "TIMEOUT";
            psd.PS_Get(1, out gain, out err);
            Assert.Equal("TIMEOUT", err);
            Assert.Equal(-1, psd.PS_Set(1, 0.5, out err));
            Assert.Equal("1PS0.5 command: Communication error 5", err);
        }

        [Fact]
        public void ReadingsWithAnotherFieldCountAreReportedAsTheError()
        {
            ScriptedLink link;
            ConexPSD psd = Scripted(out link);
            string err;
            double x, y, power, q1, q2, q3, q4;
            // GP expects three comma fields and gets two, and OF expects four and gets three.
            // Either way the result is -1 with the whole raw reply as err, and the outputs are
            // left at double.MinValue.
            link.Reply = "1GP0.1,0.2";
            Assert.Equal(-1, psd.GP(1, out x, out y, out power, out err));
            Assert.Equal("1GP0.1,0.2", err);
            Assert.Equal(double.MinValue, x);
            link.Reply = "1OF0.1,0.2,0.3";
            Assert.Equal(-1, psd.OF_Get(1, out q1, out q2, out q3, out q4, out err));
            Assert.Equal("1OF0.1,0.2,0.3", err);
        }

        [Fact]
        public void StateErrorBitsBecomeTextsAndAShortReplyIsAFormatError()
        {
            ScriptedLink link;
            ConexPSD psd = Scripted(out link);
            string err, errorCode, state;
            // After the echo "1TS", the first four characters "8301" hold the error bits and the
            // last two, "32", the state. The expected list has the D1 text, then B1 and B2, then
            // A4, and each text ends with a comma, so the result has a trailing comma.
            link.Reply = "1TS830132";
            Assert.Equal(0, psd.TS(1, out errorCode, out state, out err));
            Assert.Equal(string.Join(",", Texts.GetString("ControllerErrorD1"), Texts.GetString("ControllerErrorB1"), Texts.GetString("ControllerErrorB2"), Texts.GetString("ControllerErrorA4")) + ",", errorCode);
            Assert.Equal("32", state);
            // Only four characters follow the echo, too few for error bits plus state. The call
            // returns -1 with "Bad response format." and leaves both errorCode and state empty.
            link.Reply = "1TS0000";
            Assert.Equal(-1, psd.TS(1, out errorCode, out state, out err));
            Assert.Equal("Bad response format.", err);
            Assert.Equal("", errorCode + state);
        }
    }
}
