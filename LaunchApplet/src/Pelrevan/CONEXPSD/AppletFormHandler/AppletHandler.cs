/*
 * Declares the callback signatures used by the applet form handler. They cover connection state,
 * position and laser-power arrays, LED appearance, per-axis int and double values, analog and
 * digital I/O arrays, controller error and state, tooltip text, and argument-less notifications.
 */
using System;
using System.Drawing;

using Pelrevan.CONEXPSD.AppletToolBox.Led;

namespace Pelrevan.CONEXPSD.AppletFormHandler
{
    public delegate void ChangedConnectionHandler(bool isStopped);
    public delegate void ChangedPositionsAndLaserPowerHandler(double[] newValues);

    /// <summary>
    /// One call carries both LED colors, the blink mode and interval, the enabled flag and a
    /// controller status string.
    /// </summary>
    public delegate void ChangeLedStateHandler(Color onColor, Color offColor, LedBlinkMode blinkMode, TimeSpan interval, bool enabled, string controllerStatus);

    public delegate void ChangedIntHandler(int axis, int newValue);
    public delegate void ChangedDoubleHandler(int axis, double newValue);
    public delegate void ChangedAnalogInputsHandler(double[] newAnalogInputs);
    public delegate void ChangedDigitalInputsHandler(bool[] newDigitalInputs);
    public delegate void ChangedDigitalOutputsHandler(bool[] newDigitalOutputs);
    public delegate void ChangedStateHandler(string newError, int newState);

    public delegate void ToolTipHandler(string text);

    public delegate void VoidHandler();
}
