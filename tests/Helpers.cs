using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Pelrevan.CONEXPSD;

namespace Tests
{
    /// <summary>
    /// Runs the forms as the program joins them: X is the folder above the test's Bin folder,
    /// with the shipped Config copied in by the build.
    /// </summary>
    static class Helpers
    {
        public static readonly string X = Directory.GetParent(Path.GetDirectoryName(typeof(Helpers).Assembly.Location)).FullName;
        public static readonly string Ini = Path.Combine(X, "Config", "Pelrevan.CONEXPSD.Configuration.ini");

        public static void WriteIni(string instrumentKey, string log)
        {
            File.WriteAllText(Ini, "[CONEXPSD Applet]\nInstrumentKey=" + instrumentKey + "\nLog=" + log + "\n");
        }

        public static void SetInstruments(string setting)
        {
            Environment.SetEnvironmentVariable("PELREVAN_VCP_INSTRUMENTS", setting);
        }

        public static string InstrumentXml(string key)
        {
            return Path.Combine(X, "Config", "Pelrevan.CONEXPSD.Configuration_" + key + ".xml");
        }

        /// <summary>
        /// Starts the applet the way the launcher does, on a fresh copy of the default configuration
        /// unless the instrument's own is kept.
        /// </summary>
        public static CONEXPSDApplet OpenApplet(string key, bool log = false, bool keepXml = false)
        {
            if (!keepXml)
                File.Delete(InstrumentXml(key));
            CONEXPSDApplet applet = new CONEXPSDApplet();
            applet.StartApplet(new[] { "InstrumentKey", "Caption" }, new[] { key, key });
            applet.EnableLog(log);
            applet.Show();
            Pump(200);
            return applet;
        }

        public static void Pump(int milliseconds)
        {
            Until(() => false, milliseconds);
        }

        /// <summary>
        /// Processes window messages until the condition holds or the time is up.
        /// </summary>
        public static bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(10);
            }
            return condition();
        }

        public static T Get<T>(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(target, args);
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        public static void Click(Control form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).First();
        }

        /// <summary>
        /// Selects the tab page as a click on its tab does.
        /// </summary>
        public static void ShowTab(CONEXPSDApplet applet, string page)
        {
            Get<TabControl>(applet, "tabControl").SelectedTab = Get<TabPage>(applet, page);
            Pump(50);
        }

        public static void Close(CONEXPSDApplet applet)
        {
            applet.Close();
            Pump(50);
        }
    }
}
