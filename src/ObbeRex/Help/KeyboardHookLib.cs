using System;
using System.Runtime.InteropServices;

namespace ObbeRex.Help
{
    /// <summary>
    /// A system-wide low-level keyboard hook (WH_KEYBOARD_LL). The callback runs on the thread
    /// that installed the hook, which must pump messages (the UI thread).
    /// </summary>
    public class KeyboardHookLib : LowLevelHook<KeyboardHookLib.ProcessKeyHandle>
    {
        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;

        /// <summary>
        /// The hook's KBDLLHOOKSTRUCT as it arrives.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HookStruct
        {
            public int vkCode;
            public int scanCode;
            public int flags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        public enum KeyAction
        {
            KeyDown,
            KeyUp
        }

        /// <summary>
        /// Set handle to swallow the key; leave it false to pass the key on.
        /// </summary>
        public delegate void ProcessKeyHandle(HookStruct hookStruct, out bool handle, KeyAction action);

        public void InstallHook(ProcessKeyHandle clientMethod)
        {
            Install(WH_KEYBOARD_LL, clientMethod);
        }

        protected override IntPtr OnHook(int nCode, IntPtr wParam, IntPtr lParam)
        {
            int message = wParam.ToInt32();
            if (nCode >= 0 && callback != null)
            {
                bool isDown = message == WM_KEYDOWN || message == WM_SYSKEYDOWN;
                bool isUp = message == WM_KEYUP || message == WM_SYSKEYUP;
                if (isDown || isUp)
                {
                    HookStruct hookStruct = (HookStruct)Marshal.PtrToStructure(lParam, typeof(HookStruct));
                    bool handle;
                    callback(hookStruct, out handle, isDown ? KeyAction.KeyDown : KeyAction.KeyUp);
                    if (handle)
                    {
                        return (IntPtr)1;
                    }
                }
            }
            return CallNext(nCode, wParam, lParam);
        }
    }
}
