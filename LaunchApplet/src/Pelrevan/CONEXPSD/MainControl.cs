using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Pelrevan.CONEXPSD.AppletFormInterface;

namespace Pelrevan.CONEXPSD
{
    /// <summary>
    /// Main tab: the latest X, Y and laser power readings, the controller state and error, and a
    /// chart of the last BufferDepth X and Y positions between ChartPositionsMin and
    /// ChartPositionsMax, refreshed every RefreshInterval.
    /// </summary>
    public partial class MainControl : UserControl
    {
        /// <summary>
        /// Folder that Save writes the readings to (X\Data, set by the applet).
        /// </summary>
        public string m_strDataPath = String.Empty;

        private class Reading
        {
            public DateTime Time;
            public double[] Values;
        }

        // Filled by the polling thread, read by the UI thread: always used under its own lock.
        private readonly List<Reading> m_readings = new List<Reading>();
        private int m_bufferDepth;
        private string m_controllerError = String.Empty;

        public MainControl()
        {
            InitializeComponent();
        }

        public IAppletBaseForm FormInterface { get; set; }

        public DeviceInterface Device { get; private set; }

        public int RefreshInterval
        {
            get { return timerRefresh.Interval; }
            set { timerRefresh.Interval = value; }
        }

        public int BufferDepth
        {
            get { return m_bufferDepth; }
            set
            {
                lock (m_readings)
                {
                    m_bufferDepth = value;
                    TrimReadings();
                }
            }
        }

        public double ChartPositionsMin { get; set; }

        public double ChartPositionsMax { get; set; }

        public string StatusVal
        {
            get { return labelStatus.Text; }
            set { labelStatus.Text = value; }
        }

        /// <summary>
        /// Keeps the device and follows its readings and state; without a device the buttons
        /// stay off.
        /// </summary>
        public void initializeInterface(DeviceInterface device, bool enabled)
        {
            Device = device;
            if (device != null)
            {
                device.PositionsAndLaserPowerChanged += Device_PositionsAndLaserPowerChanged;
                device.ControllerStateChanged += Device_ControllerStateChanged;
                device.ConnectionChanged += Device_ConnectionChanged;
            }
            buttonReset.Enabled = enabled && device != null;
            buttonSave.Enabled = enabled && device != null;
            StatusVal = buttonReset.Enabled ? global::CONEXPSD.StandAlone.Properties.Resources.Communicating : global::CONEXPSD.StandAlone.Properties.Resources.CommunicationIsStopped;
        }

        public void StartTimers()
        {
            timerRefresh.Start();
        }

        /// <summary>
        /// Raised by the polling thread with an array that the next poll overwrites, so a copy is
        /// kept.
        /// </summary>
        private void Device_PositionsAndLaserPowerChanged(double[] newValues)
        {
            Reading reading = new Reading { Time = DateTime.Now, Values = (double[])newValues.Clone() };
            lock (m_readings)
            {
                m_readings.Add(reading);
                TrimReadings();
            }
        }

        private void Device_ControllerStateChanged(string newError, int newState)
        {
            m_controllerError = newError;
        }

        /// <summary>
        /// May be raised on the polling thread, so the status text is written on the UI thread.
        /// </summary>
        private void Device_ConnectionChanged(bool isStopped)
        {
            string status = isStopped ? global::CONEXPSD.StandAlone.Properties.Resources.CommunicationIsStopped : global::CONEXPSD.StandAlone.Properties.Resources.Communicating;
            if (labelStatus.InvokeRequired)
            {
                labelStatus.BeginInvoke((MethodInvoker)(() => StatusVal = status));
                return;
            }
            StatusVal = status;
        }

        private void TrimReadings()
        {
            if (m_readings.Count > m_bufferDepth)
            {
                m_readings.RemoveRange(0, m_readings.Count - Math.Max(m_bufferDepth, 0));
            }
        }

        private Reading[] GetReadings()
        {
            lock (m_readings)
            {
                return m_readings.ToArray();
            }
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            Reading[] readings = GetReadings();
            if (readings.Length > 0)
            {
                double[] values = readings[readings.Length - 1].Values;
                labelXValue.Text = values[0].ToString("0.0000");
                labelYValue.Text = values[1].ToString("0.0000");
                labelPowerValue.Text = values[2].ToString("0.0000");
            }
            if (Device != null)
            {
                labelStateValue.Text = Device.IsReady() ? "Ready" : Device.IsInConfiguration() ? "Configuration" : Device.ControllerState.ToString("X2");
            }
            labelErrorValue.Text = m_controllerError;
            panelChart.Invalidate();
        }

        /// <summary>
        /// X in red and Y in blue, the oldest reading at the left edge and BufferDepth readings
        /// across; values beyond the chart range are drawn at its edge.
        /// </summary>
        private void panelChart_Paint(object sender, PaintEventArgs e)
        {
            Reading[] readings = GetReadings();
            if (ChartPositionsMax <= ChartPositionsMin || m_bufferDepth < 2 || readings.Length < 2)
            {
                return;
            }
            Size size = panelChart.ClientSize;
            Pen[] pens = { Pens.Red, Pens.Blue };
            for (int axis = 0; axis < pens.Length; axis++)
            {
                PointF[] points = new PointF[readings.Length];
                for (int i = 0; i < readings.Length; i++)
                {
                    double value = Math.Max(ChartPositionsMin, Math.Min(ChartPositionsMax, readings[i].Values[axis]));
                    points[i] = new PointF((float)(size.Width - 1) * i / (m_bufferDepth - 1),
                                           (float)((size.Height - 1) * (ChartPositionsMax - value) / (ChartPositionsMax - ChartPositionsMin)));
                }
                e.Graphics.DrawLines(pens[axis], points);
            }
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            try
            {
                Device.ResetController();
            }
            catch (Exception ex)
            {
                FormInterface.InsertTextInStatusListBox(MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the buffered readings (time, X, Y, laser power) to a new text file under
        /// m_strDataPath.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            try
            {
                Directory.CreateDirectory(m_strDataPath);
                string fileName = m_strDataPath + "\\PSD_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".txt";
                using (StreamWriter writer = new StreamWriter(fileName))
                {
                    writer.WriteLine("Time\tX\tY\tLaser power");
                    foreach (Reading reading in GetReadings())
                    {
                        writer.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff}\t{1}\t{2}\t{3}", reading.Time, reading.Values[0], reading.Values[1], reading.Values[2]));
                    }
                }
                FormInterface.InsertTextInStatusListBox("Readings saved to " + fileName);
            }
            catch (Exception ex)
            {
                FormInterface.InsertTextInStatusListBox(MethodBase.GetCurrentMethod().Name + ": " + ex.Message);
            }
        }
    }
}
