using System;
using System.Runtime.InteropServices;

namespace BrivoLor
{
    /// <summary>
    /// The user32 calls that the program makes directly.
    /// </summary>
    public class FileIO
    {
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern short GetKeyState(int nVirtKey);
    }
}
