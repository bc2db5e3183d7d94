using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ObbeRex.Help
{
    /// <summary>
    /// The user32 calls behind LowLevelHook (a generic class can't declare them).
    /// </summary>
    internal static class HookNative
    {
        internal delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        internal static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr GetModuleHandle(string lpModuleName);
    }

    /// <summary>
    /// What KeyboardHookLib and MouseHookLib share: one system-wide low-level hook per instance.
    /// Installing again only replaces the callback; the delegate that Windows calls is kept
    /// referenced while the hook is in.
    /// </summary>
    public abstract class LowLevelHook<TCallback> where TCallback : class
    {
        protected TCallback callback;
        private IntPtr hookHandle = IntPtr.Zero;
        private HookNative.HookProc hookProc;

        /// <summary>
        /// Installs the hook, or only replaces the callback when it is already installed.
        /// </summary>
        protected void Install(int idHook, TCallback clientMethod)
        {
            callback = clientMethod;
            if (hookHandle != IntPtr.Zero)
            {
                return;
            }
            hookProc = OnHook;
            using (ProcessModule module = Process.GetCurrentProcess().MainModule)
            {
                hookHandle = HookNative.SetWindowsHookEx(idHook, hookProc, HookNative.GetModuleHandle(module.ModuleName), 0);
            }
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

        /// <summary>
        /// One event from Windows; return CallNext's result to pass it on.
        /// </summary>
        protected abstract IntPtr OnHook(int nCode, IntPtr wParam, IntPtr lParam);

        protected IntPtr CallNext(int nCode, IntPtr wParam, IntPtr lParam)
        {
            return HookNative.CallNextHookEx(hookHandle, nCode, wParam, lParam);
        }
    }
}
