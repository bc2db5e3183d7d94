using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObbeRex.Help
{
    /// <summary>
    /// A system-wide low-level mouse hook (WH_MOUSE_LL). The callback runs on the thread that
    /// installed the hook, which must pump messages (the UI thread). A wheel turn comes with
    /// Button None and Clicks 7 for up, 0 for down.
    /// </summary>
    public class MouseHookLib : LowLevelHook<MouseHookLib.ProcessMouseHandle>
    {
        private const int WH_MOUSE_LL = 14;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_RBUTTONUP = 0x0205;
        private const int WM_MBUTTONDOWN = 0x0207;
        private const int WM_MBUTTONUP = 0x0208;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_XBUTTONDOWN = 0x020B;
        private const int WM_XBUTTONUP = 0x020C;

        [StructLayout(LayoutKind.Sequential)]
        private struct MouseHookStruct
        {
            public int x;
            public int y;
            public int mouseData;
            public int flags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        public delegate void ProcessMouseHandle(MouseEventArgs e, ButtonAction action);

        public void InstallHook(ProcessMouseHandle clientMethod)
        {
            Install(WH_MOUSE_LL, clientMethod);
        }

        protected override IntPtr OnHook(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && callback != null)
            {
                MouseHookStruct data = (MouseHookStruct)Marshal.PtrToStructure(lParam, typeof(MouseHookStruct));
                // The high word of mouseData carries the wheel delta or which X button it is.
                int highWord = (short)(data.mouseData >> 16);
                MouseButtons button = MouseButtons.None;
                ButtonAction action = ButtonAction.None;
                int clicks = 0;
                int delta = 0;
                switch (wParam.ToInt32())
                {
                    case WM_LBUTTONDOWN: button = MouseButtons.Left; action = ButtonAction.ButtonDown; break;
                    case WM_LBUTTONUP: button = MouseButtons.Left; action = ButtonAction.ButtonUp; break;
                    case WM_RBUTTONDOWN: button = MouseButtons.Right; action = ButtonAction.ButtonDown; break;
                    case WM_RBUTTONUP: button = MouseButtons.Right; action = ButtonAction.ButtonUp; break;
                    case WM_MBUTTONDOWN: button = MouseButtons.Middle; action = ButtonAction.ButtonDown; break;
                    case WM_MBUTTONUP: button = MouseButtons.Middle; action = ButtonAction.ButtonUp; break;
                    case WM_XBUTTONDOWN:
                        button = highWord == 1 ? MouseButtons.XButton1 : MouseButtons.XButton2;
                        action = ButtonAction.ButtonDown;
                        break;
                    case WM_XBUTTONUP:
                        button = highWord == 1 ? MouseButtons.XButton1 : MouseButtons.XButton2;
                        action = ButtonAction.ButtonUp;
                        break;
                    case WM_MOUSEWHEEL:
                        action = highWord > 0 ? ButtonAction.WheelUP : ButtonAction.WheelDown;
                        clicks = highWord > 0 ? 7 : 0;
                        delta = highWord;
                        break;
                    case WM_MOUSEMOVE:
                        break;
                    default:
                        return CallNext(nCode, wParam, lParam);
                }
                callback(new MouseEventArgs(button, clicks, data.x, data.y, delta), action);
            }
            return CallNext(nCode, wParam, lParam);
        }
    }
}
