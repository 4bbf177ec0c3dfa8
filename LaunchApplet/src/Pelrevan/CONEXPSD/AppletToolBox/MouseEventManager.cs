/*
 * Routes a control's mouse events to handlers registered per mouse button and per event kind. The
 * constructor fills a two-level table with a null slot for every MouseButtons value and every
 * MouseParametersMouseEvent value, then subscribes to five of the control's mouse events; callers
 * assign handlers into MouseEvents. When a double-click handler exists, a click waits out the
 * system double-click time and skips the click handler if a double-click arrives meanwhile.
 * ConvertToMouseButtons maps the configuration enum onto WinForms buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace Pelrevan.CONEXPSD.AppletToolBox
{
    public class MouseEventManager
    {
        /// <summary>
        /// Public and settable; every dispatch indexes this table by e.Button and event kind, so a
        /// replacement table needs the same keys or lookups throw KeyNotFoundException.
        /// </summary>
        public Dictionary<MouseButtons, Dictionary<MouseParametersMouseEvent, MouseEventHandler>> MouseEvents
        {
            get { return mouseEvents; }
            set { mouseEvents = value; }
        }

        private Dictionary<MouseButtons, Dictionary<MouseParametersMouseEvent, MouseEventHandler>> mouseEvents;

        /// <summary>
        /// Set by the double-click handler and polled by the click handler's wait loop; both run on
        /// the UI thread, and the loop sees the change through Application.DoEvents.
        /// </summary>
        private bool isDoubleClick;

        public MouseEventManager(Control control)
        {
            InitMouseEvents(control);
        }

        private void InitMouseEvents(Control control)
        {
            mouseEvents = new Dictionary<MouseButtons, Dictionary<MouseParametersMouseEvent, MouseEventHandler>>();
            // Keys are the single MouseButtons values, so e.Button must be one of them for the
            // handlers' lookups to succeed.
            foreach (MouseButtons button in Enum.GetValues(typeof(MouseButtons)))
            {
                Dictionary<MouseParametersMouseEvent, MouseEventHandler> buttonMouseEvents = new Dictionary<MouseParametersMouseEvent, MouseEventHandler>();
                foreach (MouseParametersMouseEvent mouseEvent in Enum.GetValues(typeof(MouseParametersMouseEvent)))
                {
                    // Null means no handler; each dispatch checks for null before invoking.
                    buttonMouseEvents.Add(mouseEvent, null);
                }
                mouseEvents.Add(button, buttonMouseEvents);
            }

            // No code here unsubscribes, so the control's events keep this manager reachable.
            control.MouseClick += new MouseEventHandler(control_MouseClick);
            control.MouseDoubleClick += new MouseEventHandler(control_MouseDoubleClick);
            control.MouseWheel += new MouseEventHandler(control_MouseWheel);
            control.MouseDown += new MouseEventHandler(control_MouseDown);
            control.MouseUp += new MouseEventHandler(control_MouseUp);
        }

        public void ClearMouseEvents()
        {
            // Sets every slot back to null without removing keys, so later lookups still find
            // them.
            foreach (MouseButtons button in Enum.GetValues(typeof(MouseButtons)))
            {
                foreach (MouseParametersMouseEvent mouseEvent in Enum.GetValues(typeof(MouseParametersMouseEvent)))
                {
                    mouseEvents[button][mouseEvent] = null;
                }
            }
        }

        public static MouseButtons ConvertToMouseButtons(MouseParametersMouseButton button)
        {
            // None is returned for MouseParametersMouseButton.None and for any value without a
            // case.
            MouseButtons mouseButton = MouseButtons.None;

            switch (button)
            {
                case MouseParametersMouseButton.XButton1:
                    {
                        mouseButton = MouseButtons.XButton1;
                        break;
                    }
                case MouseParametersMouseButton.XButton2:
                    {
                        mouseButton = MouseButtons.XButton2;
                        break;
                    }
                case MouseParametersMouseButton.Left:
                    {
                        mouseButton = MouseButtons.Left;
                        break;
                    }
                case MouseParametersMouseButton.Middle:
                    {
                        mouseButton = MouseButtons.Middle;
                        break;
                    }
                case MouseParametersMouseButton.Right:
                    {
                        mouseButton = MouseButtons.Right;
                        break;
                    }
                default:
                    break;
            }

            return mouseButton;
        }

        private void control_MouseWheel(object sender, MouseEventArgs e)
        {
            // Tries the event's own button first, then falls back to Middle's wheel handlers. For
            // example, a positive Delta with no Wheelup handler for e.Button runs Middle's Wheelup
            // handler; a Delta of 0 runs nothing.
            if (e.Delta > 0 && mouseEvents[e.Button][MouseParametersMouseEvent.Wheelup] != null)
            {
                mouseEvents[e.Button][MouseParametersMouseEvent.Wheelup](sender, e);
            }
            else if (e.Delta < 0 && mouseEvents[e.Button][MouseParametersMouseEvent.Wheeldown] != null)
            {
                mouseEvents[e.Button][MouseParametersMouseEvent.Wheeldown](sender, e);
            }
            else if (e.Delta > 0 && mouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheelup] != null)
            {
                mouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheelup](sender, e);
            }
            else if (e.Delta < 0 && mouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheeldown] != null)
            {
                mouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheeldown](sender, e);
            }
        }

        private void control_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Set before dispatch so a click wait loop still pumping messages sees it and skips
            // the single-click handler.
            isDoubleClick = true;
            if (mouseEvents[e.Button][MouseParametersMouseEvent.DoubleClick] != null)
            {
                mouseEvents[e.Button][MouseParametersMouseEvent.DoubleClick](sender, e);
            }
        }

        private void control_MouseClick(object sender, MouseEventArgs e)
        {
            // Cleared first so a flag left by an earlier double-click does not swallow this click.
            isDoubleClick = false;

            if (mouseEvents[e.Button][MouseParametersMouseEvent.DoubleClick] != null)
            {
                // Waits only when this button has a double-click handler; otherwise the click
                // handler runs at once.
                Stopwatch clickDelayStopwatch = new Stopwatch();
                clickDelayStopwatch.Start();
                // Loops for up to SystemInformation.DoubleClickTime milliseconds (500 by default),
                // pumping messages so a following MouseDoubleClick can run and set the flag. Other
                // events are handled re-entrantly during the wait.
                while (clickDelayStopwatch.ElapsedMilliseconds < SystemInformation.DoubleClickTime && isDoubleClick == false)
                {
                    Thread.Sleep(1);
                    Application.DoEvents();
                }
            }

            // The click handler runs only if no double-click arrived during the wait.
            if (isDoubleClick == false)
            {
                if (mouseEvents[e.Button][MouseParametersMouseEvent.Click] != null)
                {
                    mouseEvents[e.Button][MouseParametersMouseEvent.Click](sender, e);
                }
            }
        }

        private void control_MouseDown(object sender, MouseEventArgs e)
        {
            // Down and Up handlers fire with no click or double-click filtering.
            if (mouseEvents[e.Button][MouseParametersMouseEvent.Down] != null)
            {
                mouseEvents[e.Button][MouseParametersMouseEvent.Down](sender, e);
            }
        }

        private void control_MouseUp(object sender, MouseEventArgs e)
        {
            if (mouseEvents[e.Button][MouseParametersMouseEvent.Up] != null)
            {
                mouseEvents[e.Button][MouseParametersMouseEvent.Up](sender, e);
            }
        }
    }
}
