using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ObbeRex.Help
{
    /// <summary>
    /// The user32 calls behind KeyboardHookLib and MouseHookLib.
    /// </summary>
    internal static class HookNative
    {
        internal delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        internal static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        /// Installs a system-wide low-level hook; the caller keeps proc referenced while it is in.
        /// </summary>
        internal static IntPtr Install(int idHook, HookProc proc)
        {
            using (ProcessModule module = Process.GetCurrentProcess().MainModule)
            {
                return SetWindowsHookEx(idHook, proc, GetModuleHandle(module.ModuleName), 0);
            }
        }
    }
}
