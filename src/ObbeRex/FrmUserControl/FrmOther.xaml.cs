/*
 * Shows an Others window with two actions: one opens the system mouse settings through the
 * main.cpl control panel applet, and the other opens the device's help URL when one is set. The
 * class also holds user32 imports used by the static ShowWin, which restores a window by handle,
 * brings it forward and moves it to the middle of the virtual screen without resizing it. In
 * English the title and button captions are bound to the current language data.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Diagnostics;
using ObbeRex.Entity;
using BrivoLor;
using BrivoLor.Help;
using System.Runtime.InteropServices;

namespace ObbeRex.FrmUserControl
{
  /// <summary>
  /// FrmOther.xaml 的交互逻辑
  /// </summary>
  public partial class FrmOther
  {
    /// <summary>
    /// Field order Left, Top, Right, Bottom matches the Win32 RECT that GetWindowRect fills, so the
    /// fields must not be reordered.
    /// </summary>
    public struct Rect
    {
      public int Left;
      public int Top;
      public int Right;
      public int Bottom;
    }
    [DllImport("user32.dll", EntryPoint = "ShowWindow", CharSet = CharSet.Auto)]
    private static extern int ShowWindow(IntPtr hwnd, int nCmdShow);
    const int SW_RESTORE = 9;

    [DllImport("user32.dll")]
    public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

    [DllImport("user32.dll ", SetLastError = true)]
    private static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

    [DllImport("user32.dll")]
    private static extern int GetWindowRect(IntPtr hwnd, out Rect lpRect);

    [DllImport("user32.dll")]
    private static extern bool SetWindowPos(IntPtr hWnd,
        int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);
    /// <summary>
    /// SWP_NOSIZE makes SetWindowPos ignore the zero cx and cy that ShowWin passes, and HWND_TOP
    /// places the window at the top of the Z order.
    /// </summary>
    private static uint SWP_NOSIZE = 0x0001;
    private static int HWND_TOP = 0;
    public FrmOther()
    {
      InitializeComponent();
      FontSetting();
    }

    public void FontSetting()
    {
      var lang = DeviceData.DefaultLan;
      if (lang == "English")
      {
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Others", labTitle, 
            System.Windows.Controls.TextBlock.TextProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "btnOpenMouse", btnOpenMouse, 
            System.Windows.Controls.ContentControl.ContentProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "btnHelp", btnHelp, 
            System.Windows.Controls.ContentControl.ContentProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labTitle, System.Windows.Controls.TextBlock.FontFamilyProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnOpenMouse,System.Windows.Controls.Button.FontFamilyProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnHelp, System.Windows.Controls.Button.FontFamilyProperty);
      }
    }

    private void btnClose_click(object sender, EventArgs e)
    {
      Close();
    }

    private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      e.Handled = true;
    }

    private void btnOpenMouse_Click(object sender, RoutedEventArgs e)
    {
      Process.Start("main.cpl");
    }

    public static void ShowWin(IntPtr hwnd)
    {
      ShowWindow(hwnd, SW_RESTORE);
      SwitchToThisWindow(hwnd, true);

      Rect rect;
      GetWindowRect(hwnd, out rect);

      var workingRectangle = SystemInformation.VirtualScreen;

      // Centering uses only the virtual screen's Width and Height, so the position is measured
      // from screen coordinate 0,0: a 1920 by 1080 screen and an 800 by 600 window give X = (1920
      // - 800) / 2 = 560 and Y = 240.
      SetWindowPos(hwnd, HWND_TOP, (workingRectangle.Width - (rect.Right - rect.Left)) / 2, (workingRectangle.Height - (rect.Bottom - rect.Top)) / 2, 0, 0, SWP_NOSIZE);

    }

    private void btnHelp_Click(object sender, RoutedEventArgs e)
    {
      if(DeviceData.MyHID.URL.Length > 0)
         Process.Start(DeviceData.MyHID.URL);
    }
  }
}
