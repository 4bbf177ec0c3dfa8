/*
 * Checks that MouseEventManager, attached to a control, routes that control's mouse events to
 * handlers held in a table indexed by button and then by event kind. Events are raised by calling
 * the control's protected On methods by name, and the recorded calls show which handler ran and in
 * what order.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Pelrevan.CONEXPSD.AppletToolBox;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    public class MouseEventManagerTests
    {
        /// <summary>
        /// Builds one-click arguments at the origin with the given wheel delta and invokes the
        /// protected method named by onEvent.
        /// </summary>
        private static void Raise(Control control, string onEvent, MouseButtons button, int delta = 0)
        {
            Call(control, onEvent, new MouseEventArgs(button, 1, 0, 0, delta));
        }

        [Fact]
        public void RoutesEachEventToTheHandlerOfItsButtonUntilCleared()
        {
            Control control = new Control();
            MouseEventManager manager = new MouseEventManager(control);
            List<string> calls = new List<string>();
            manager.MouseEvents[MouseButtons.Left][MouseParametersMouseEvent.Click] = (s, e) => calls.Add("left click");
            manager.MouseEvents[MouseButtons.Right][MouseParametersMouseEvent.Click] = (s, e) => calls.Add("right click");
            manager.MouseEvents[MouseButtons.Right][MouseParametersMouseEvent.DoubleClick] = (s, e) => calls.Add("right double");
            manager.MouseEvents[MouseButtons.Right][MouseParametersMouseEvent.Down] = (s, e) => calls.Add("right down");
            manager.MouseEvents[MouseButtons.Right][MouseParametersMouseEvent.Up] = (s, e) => calls.Add("right up");
            // A left click is handled at once.
            Raise(control, "OnMouseClick", MouseButtons.Left);
            // The double-click arrives while the right click waits for it.
            control.CreateControl();
            control.BeginInvoke((MethodInvoker)(() => Raise(control, "OnMouseDoubleClick", MouseButtons.Right)));
            Raise(control, "OnMouseClick", MouseButtons.Right);
            Raise(control, "OnMouseDown", MouseButtons.Right);
            Raise(control, "OnMouseUp", MouseButtons.Right);
            // Left has no Up handler, so this release records nothing.
            Raise(control, "OnMouseUp", MouseButtons.Left);
            Assert.Equal(new[] { "left click", "right double", "right down", "right up" }, calls);
            // After ClearMouseEvents no handler is left, so the count stays at 4.
            manager.ClearMouseEvents();
            Raise(control, "OnMouseClick", MouseButtons.Left);
            Assert.Equal(4, calls.Count);
        }

        [Fact]
        public void WheelUsesThePressedButtonsHandlerElseMiddles()
        {
            Control control = new Control();
            MouseEventManager manager = new MouseEventManager(control);
            List<string> calls = new List<string>();
            manager.MouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheelup] = (s, e) => calls.Add("middle up");
            manager.MouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheeldown] = (s, e) => calls.Add("middle down");
            manager.MouseEvents[MouseButtons.Left][MouseParametersMouseEvent.Wheeldown] = (s, e) => calls.Add("left down");
            // With no button pressed, a positive delta goes to Middle's Wheelup and a negative one
            // to its Wheeldown.
            Raise(control, "OnMouseWheel", MouseButtons.None, 120);
            Raise(control, "OnMouseWheel", MouseButtons.None, -120);
            // With Left pressed, Left's own Wheeldown runs; a zero delta runs no handler at all.
            Raise(control, "OnMouseWheel", MouseButtons.Left, -120);
            Raise(control, "OnMouseWheel", MouseButtons.Left, 0);
            Assert.Equal(new[] { "middle up", "middle down", "left down" }, calls);
        }
    }
}
