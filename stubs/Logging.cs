// Stand-in for the applet log library (Diagnostics.Logging.Applet). Each Log appends
// time-stamped lines with their level and source to its own file in the Logs folder beside
// the folder that holds this assembly (X/Logs for a program in X/Bin), created when missing.
using System;
using System.Collections.Generic;
using System.IO;

namespace Diagnostics.Logging.Applet
{
    public class LogManager
    {
        private static readonly LogManager m_instance = new LogManager();
        private readonly Dictionary<string, string> m_properties = new Dictionary<string, string>();
        private readonly Dictionary<string, Log> m_logs = new Dictionary<string, Log>();

        public static LogManager Instance
        {
            get { return m_instance; }
        }

        public void SetBaseProperty(string name, string value)
        {
            lock (m_properties)
            {
                m_properties[name] = value;
            }
        }

        /// <summary>
        /// One Log per file name; a name without an extension takes the logFileExtension property.
        /// </summary>
        public Log GetLog(string fileName)
        {
            lock (m_properties)
            {
                string extension;
                if (!Path.HasExtension(fileName) && m_properties.TryGetValue("logFileExtension", out extension))
                    fileName += "." + extension;
                Log log;
                if (!m_logs.TryGetValue(fileName, out log))
                {
                    string folder = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(LogManager).Assembly.Location)), "Logs");
                    Directory.CreateDirectory(folder);
                    log = new Log(Path.Combine(folder, fileName), new SingleFileLoggingMethod());
                    m_logs.Add(fileName, log);
                    log.Info(Property("instanceName"), string.Format("{0} {1}", Property("applicationName"), Property("applicationVersion")).Trim());
                }
                return log;
            }
        }

        private string Property(string name)
        {
            string value;
            return m_properties.TryGetValue(name, out value) ? value : string.Empty;
        }
    }

    /// <summary>
    /// Writes every line of a log to one file.
    /// </summary>
    public class SingleFileLoggingMethod
    {
        internal void Write(string path, string line)
        {
            lock (this)
            {
                File.AppendAllText(path, line + Environment.NewLine);
            }
        }
    }

    public class Log
    {
        private readonly string m_path;
        private readonly SingleFileLoggingMethod m_method;

        internal Log(string path, SingleFileLoggingMethod method)
        {
            m_path = path;
            m_method = method;
        }

        public void Error(string source, string message)
        {
            Write("ERROR", source, message);
        }

        public void Info(string source, string message)
        {
            Write("INFO", source, message);
        }

        public void Trace(string source, string message)
        {
            Write("TRACE", source, message);
        }

        private void Write(string level, string source, string message)
        {
            m_method.Write(m_path, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}", DateTime.Now, level, source, message));
        }
    }
}
