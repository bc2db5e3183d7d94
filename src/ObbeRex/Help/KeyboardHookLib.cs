using System;
using System.Runtime.InteropServices;

namespace ObbeRex.Help
{
    /// <summary>
    /// A system-wide low-level keyboard hook (WH_KEYBOARD_LL). The callback runs on the thread
    /// that installed the hook, which must pump messages (the UI thread).
    /// </summary>
    public class KeyboardHookLib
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

        private IntPtr hookHandle = IntPtr.Zero;
        private ProcessKeyHandle callback;
        /// <summary>
        /// Kept in a field so the collector does not free the delegate that Windows calls.
        /// </summary>
        private HookNative.HookProc hookProc;

        /// <summary>
        /// Installs the hook, or only replaces the callback when it is already installed.
        /// </summary>
        public void InstallHook(ProcessKeyHandle clientMethod)
        {
            callback = clientMethod;
            if (hookHandle != IntPtr.Zero)
            {
                return;
            }
            hookProc = KeyboardHookProc;
            hookHandle = HookNative.Install(WH_KEYBOARD_LL, hookProc);
        }

        /// <summary>
        /// Removes the hook; does nothing when none is installed.
        /// </summary>
        public void UninstallHook()
        {
            if (hookHandle != IntPtr.Zero)
            {
                HookNative.UnhookWindowsHookEx(hookHandle);
                hookHandle = IntPtr.Zero;
            }
            callback = null;
        }

        private IntPtr KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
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
            return HookNative.CallNextHookEx(hookHandle, nCode, wParam, lParam);
        }
    }
}
