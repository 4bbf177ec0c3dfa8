/*
 * Defines the status-display contract (list entry, filtered insertion, status bar text) and
 * extends it for applet forms with a log, a log source and string lookup.
 */
using System;

using Diagnostics.Logging.Applet;

namespace Pelrevan.CONEXPSD.AppletFormInterface
{
    public interface IStatusContainer
    {
        void UpdateStatusListbox(String status);
        void InsertTextInStatusListBox(String msgString);
        String StatusBarText { set; }

    }

    public interface IAppletBaseForm : IStatusContainer
    {
        Log ConexLog { get; }
        String LogSource { get; }
        String GetString(String text);
    }
}
