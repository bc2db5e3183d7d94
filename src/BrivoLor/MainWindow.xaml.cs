using System;
using System.Windows;
using ObbeRex.Entity;
using System.IO;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using ObbeRex.Properties;
using BrivoLor.FrmMouse;
using UtilsNT;
using ObbeRex.Help;
using BrivoLor.Help;
using BrivoLor.Entity;

namespace BrivoLor
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public System.Windows.Forms.NotifyIcon NotifyIcon;

        public System.Windows.Forms.MenuItem open;
        public System.Windows.Forms.MenuItem exit;

        public static Language myCurrentLang = new Language();
        public KG863W FrmKG863W;
        public KG863U FrmKG863U;
        /// <summary>
        /// Starts at 其他 so the first InitProfileData with a known model builds its page.
        /// </summary>
        public HIDCommonClass.KeyboardType LastKeyType = HIDCommonClass.KeyboardType.其他;
        public MyXml myXml = new MyXml();
        public MainWindow()
        {
            InitializeComponent();

            this.Title = DeviceData.SoftwareName;
            // Order matters: language and file folders come first, then function names, then
            // KeyConvent. Key naming reads row 0 of KeyConvent once pages set key data.
            this.myXml.GetRegistryLan();
            this.myXml.InitFileDir();
            FunctionClass.IsLanGetName();
            FunctionClass.GetFunctionNameList();
            this.myXml.ConvertXMLToDataSet(ref DeviceData.KeyConvent);


        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            this.BindIcon();

            // FindHID creates DeviceData.MyHID and needs the window handle, which exists by
            // Loaded. ChooKeybaordType reads MyHID, so it must run after.
            this.FindHID();

            this.ChooKeybaordType();
        }

        public void BindIcon()
        {
            this.NotifyIcon = new System.Windows.Forms.NotifyIcon();
            this.NotifyIcon.Text = DeviceData.SoftwareName;
            this.Title = this.NotifyIcon.Text;
            this.NotifyIcon.Icon = ObbeRex.Properties.Resources.ico;
            this.NotifyIcon.Visible = true;
            this.NotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.NotifyIcon_MouseDoubleClick);

            //菜单项
            this.open = new System.Windows.Forms.MenuItem(myCurrentLang.OpenSettings);
            // Both items share Open_Click, and the Tag picks the action: 0 opens, 1 exits.
            this.open.Tag = 0;
            this.open.Click += new EventHandler(Open_Click);
            this.exit = new System.Windows.Forms.MenuItem(myCurrentLang.Quit);
            this.exit.Tag = 1;
            this.exit.Click += new EventHandler(Open_Click);
            System.Windows.Forms.MenuItem[] child = new System.Windows.Forms.MenuItem[] { this.open, this.exit };
            this.NotifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu(child);
            this.labNotHid.Text = MainWindow.myCurrentLang.NotDevice;
            this.labNotHid.FontFamily = new System.Windows.Media.FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
        }

        /// <summary>
        /// 托盘双击打开设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotifyIcon_MouseDoubleClick(object sender,System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                this.MyHID_LaunchApplication_Event();
            }
        }

        /// <summary>
        /// 托盘菜单项触发的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Open_Click(object sender, EventArgs e)
        {
            int index = Convert.ToInt16((sender as System.Windows.Forms.MenuItem).Tag);
            switch (index)
            {
                case 0:
                    this.MyHID_LaunchApplication_Event();
                    break;
                case 1:
                    // Hiding the icon first is what lets Close go through, because Window_Closing
                    // cancels while the icon is visible.
                    this.NotifyIcon.Visible = false;
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// 在函数的初始化的时候初始化驱动
        /// </summary>
        public void FindHID()
        {
            //获取main窗口的句柄
            WindowInteropHelper wih = new WindowInteropHelper(this);

            DeviceData.MyHID = new HIDCommonClass();
            DeviceData.MyHID.Init_event += new HIDCommonClass.InitUI(this.MyHID_Init_event);
            //当读取Ini文件的时候读取
            DeviceData.MyHID.InitProfileData_Event += new HIDCommonClass.InitProfileData(InitProfileData);
            //当软件重复启动的时候，回启动之前的界面
            DeviceData.MyHID.LaunchApplication_Event += new HIDCommonClass.LaunchApplication(this.MyHID_LaunchApplication_Event);

            DeviceData.MyHID.frmMainHandle = wih.Handle;
            DeviceData.MyHID.ExitfindMyDeviceMouse();
        }

        /// <summary>
        /// 显示最小化的窗体
        /// </summary>
        private void MyHID_LaunchApplication_Event()
        {
            // Invoke runs the body on the UI thread and blocks the caller until it is done, so
            // this can be called from any thread.
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.Show();
                if (this.WindowState == WindowState.Minimized)
                {
                    this.WindowState = WindowState.Normal;
                }
                if (this.Visibility != Visibility.Visible)
                {
                    this.Visibility = Visibility.Visible;
                }
                if (!this.ShowInTaskbar)
                {
                    this.ShowInTaskbar = true;
                }
                this.Activate();
            }));
        }
        /// <summary>
        /// 选择驱动要初始化的UI
        /// </summary>
        public void ChooKeybaordType()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                HIDCommonClass.KeyboardType keyType = DeviceData.MyHID.CurrentKeyboardType;
                switch (keyType)
                {
                    case HIDCommonClass.KeyboardType.KG863U:
                        // The page size is fixed. The grid is cleared first so only one model page
                        // is shown, while the field keeps the last page built for each model.
                        this.FrmKG863U = new KG863U() { Width = 1024, Height = 674 };
                        this.MainPage.Children.Clear();
                        this.MainPage.Children.Add(this.FrmKG863U);
                        break;
                    case HIDCommonClass.KeyboardType.KG863W:
                        this.FrmKG863W = new KG863W() { Width = 1024, Height = 674 };
                        this.MainPage.Children.Clear();
                        this.MainPage.Children.Add(this.FrmKG863W);
                        break;
                    default:
                        break;
                }
            }));
        }
        /// <summary>
        /// 当枚举设备发生变化的时候子窗体要关闭
        /// </summary>
        public void ChooKeybordSubFrmClose()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                HIDCommonClass.KeyboardType keyType = DeviceData.MyHID.CurrentKeyboardType;
                switch (keyType)
                {
                    case HIDCommonClass.KeyboardType.KG863U:
                        if (this.FrmKG863U != null)
                        {
                            this.FrmKG863U.CloseFrm(100);
                        }
                        break;
                    case HIDCommonClass.KeyboardType.KG863W:
                        if (this.FrmKG863W != null)
                        {
                            this.FrmKG863W.CloseFrm(100);
                        }
                        break;
                    default:
                        break;
                }
            }));
        }
        /// <summary>
        /// 读取配置文件，用于初始化UI
        /// </summary>
        /// <param name="CurrentKeyboardType"></param>
        public void InitProfileData(HIDCommonClass.KeyboardType CurrentKeyboardType)
        {
            try
            {
                //如果键盘类型发生变化
                if (CurrentKeyboardType!=this.LastKeyType)
                {
                    this.ChooKeybaordType();
                }
                //启动的时候回进入
                this.LastKeyType = CurrentKeyboardType;
                switch (DeviceData.MyHID.CurrentKeyboardType)
                {
                    case HIDCommonClass.KeyboardType.KG863U:
                        {
                            this.FrmKG863U.BingdingData();
                        }
                        break;
                    case HIDCommonClass.KeyboardType.KG863W:
                        {
                            this.FrmKG863W.BingdingData();
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 当驱动发生某种变化的时候
        /// </summary>
        /// <param name="MyDevice">返回的状态</param>
        public void MyHID_Init_event(HIDCommonClass.DeviceState MyDevice)
        {
            switch (MyDevice)
            {
                case HIDCommonClass.DeviceState.NoFind:
                    this.ChooKeybordSubFrmClose();
                    // Tab 1 holds the no-device message.
                    this.TabDevState.SelectedIndex = 1;
                    break;
                case HIDCommonClass.DeviceState.FindEnd:
                    this.TabDevState.SelectedIndex = 0;
                    break;
                default:
                    break;
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The hook is added here, the earliest point an HwndSource exists, so device-change
            // and 1125 messages are seen from the start.
            base.OnSourceInitialized(e);
            this.win_SourceInitialized(this, e);
        }
        private void win_SourceInitialized(object sender, EventArgs e)
        {
            HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
            if (source != null)
            {
                source.AddHook(new HwndSourceHook(WndProc));
            }
        }

        protected virtual IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == HIDCommunication.WM_DEVICECHANGE && DeviceData.MyHID != null)
            {
                // Device changes are ignored while isMouseUpdate is set, and before Loaded creates
                // MyHID.
                if (!DeviceData.MyHID.isMouseUpdate)
                {
                    System.Windows.Forms.Message m = System.Windows.Forms.Message.Create(hwnd, msg, wParam, lParam);
                    DeviceData.MyHID.OnDeviceChange(m);
                }
            }
            // For message 1125, lParam 100 exits and 101 opens; App posts 101 from a second copy.
            // handled is never set, so WPF still processes every message.
            if (msg == 1125&&lParam.ToInt32()==100)
            {
                this.Open_Click(this.exit, null);
            }

            if (msg == 1125 && lParam.ToInt32() == 101)
            {
                this.Open_Click(this.open, null);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// This only minimizes the window and removes it from the taskbar; the program keeps
        /// running in the tray.
        /// </summary>
        private void btnClose_click(object sender, EventArgs e)
        {
            this.WindowState = WindowState.Minimized;
            this.ShowInTaskbar = false;
        }

        #region 窗口事件

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Keeps a press on the button from reaching the window's DragMove handler.
            e.Handled = true;
        }

        #endregion 窗口事件

        //当窗口加载完成的时候
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            //------隐藏主窗体------
            string currentDirectory = System.Environment.CurrentDirectory;
            string startupPath = System.Windows.Forms.Application.StartupPath;
            // When started from a working directory other than the program folder, the window
            // opens hidden and stays in the tray.
            if (currentDirectory != startupPath)
            {
                this.Hide(null, null);
            }

        }

        private void Hide(object sender, EventArgs e)
        {
            this.ShowInTaskbar = false;
            this.Visibility = Visibility.Hidden;
        }

        private void btnWinMin_click(object sender, EventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.NotifyIcon != null)
            {
                if (NotifyIcon.Visible)
                {
                    // Closing is refused while the tray icon is visible; only the exit menu item
                    // hides the icon first.
                    e.Cancel = true;
                }

            }
        }
    }
}
