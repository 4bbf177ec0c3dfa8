/*
 * Declares device contracts: a per-axis model and serial lookup that returns an int code plus
 * error text, and command error checking, error text retrieval and state reading.
 */
using System;
using System.Windows.Forms;

namespace Pelrevan.CONEXPSD.AppletFormInterface
{
    public interface IAxisDeviceInterface
    {
        int GetAxisInformations(int axis, out string modelNumber, out string serialNumber, out string errstring);
    }

    public interface IErrorManagerDeviceInterface
    {
        bool CheckErrorInCommand(string errMsg, string successMsg, string statusMsg, string command);
        String ExecuteGetErrorCommand();
        int checkState();
    }
}
