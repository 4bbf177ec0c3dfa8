/*
 * Opens the first instrument that GetDevices reports, then runs the library's main calls in turn:
 * version, position readings, state, a gain and four offsets each set and read back, and two raw
 * command strings, before it closes. Every call here uses controller address 1. Each call reports
 * problems through its out err string, which this example never prints.
 */
using System;
using CommandInterfaceConexPSD;

namespace Example
{
    /// <summary>
    /// Opens the first instrument found and runs the main calls of the command library.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            ConexPSD psd = new ConexPSD();
            // Indexing with [0] throws if no device is found, so the example needs at least one
            // connected instrument.
            string key = psd.GetDevices()[0];
            // response must be assigned before it is passed by ref to WriteToInstrument.
            string err, version, errorCode, state, response = string.Empty;
            double x, y, power, gain, q1, q2, q3, q4;

            Console.WriteLine("Open {0}: {1}", key, psd.OpenInstrument(key));
            psd.VE(1, out version, out err);
            Console.WriteLine("VE: {0}", version);
            psd.GP(1, out x, out y, out power, out err);
            Console.WriteLine("GP: X {0}, Y {1}, laser power {2}", x, y, power);
            psd.TS(1, out errorCode, out state, out err);
            Console.WriteLine("TS: state {0}, errors '{1}'", state, errorCode);
            psd.PS_Set(1, 0.5, out err);
            psd.PS_Get(1, out gain, out err);
            Console.WriteLine("PS: set 0.5, read back {0}", gain);
            psd.OF_Set(1, 0.1, 0.2, 0.3, 0.4, out err);
            psd.OF_Get(1, out q1, out q2, out q3, out q4, out err);
            Console.WriteLine("OF: set 0.1 0.2 0.3 0.4, read back {0} {1} {2} {3}", q1, q2, q3, q4);
            // C# evaluates the format arguments left to right, so WriteToInstrument fills response
            // before response itself is read for printing.
            Console.WriteLine("WriteToInstrument 1TE: {0} {1}", psd.WriteToInstrument("1TE", ref response, 0), response);
            Console.WriteLine("WriteToInstrument 1ZZ: {0} {1}", psd.WriteToInstrument("1ZZ", ref response, 0), response);
            Console.WriteLine("Close: {0}", psd.CloseInstrument());
        }
    }
}
