/*
 * Shows a device's mouse and keyboard button assignments, lets the user pick one of several
 * profiles, and opens the macro, profile-management and other dialogs. BingdingData queues a
 * refresh on the UI thread. The refresh selects the radio button for DeviceData.ProfileIndex,
 * rewires the profile handlers, and binds each key button's Name and IsSet to
 * DeviceData.KeyBtnList by KeyboardIndex. It then rebinds the shown key and fills in the version
 * text. Checking a key button sets Index and TempShowKey, which the label click uses to open the
 * assignment menu. Checking a profile sends the switch to the device and disables the profile
 * buttons until AddProfileEvent enables them again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Linq;
using System.Windows.Input;
using BrivoLor.Help;
using ObbeRex.Entity;
using BrivoLor.Entity;
using BrivoLor.FrmMouse;
using ObbeRex.FrmUserControl;
using Util.Controls;
using UtilsNT;

namespace BrivoLor.FrmMouse
{
    /// <summary>
    /// KG863W.xaml 的交互逻辑
    /// </summary>
    public partial class KG863W : UserControl
    {
        /// <summary>
        /// 宏界面
        /// </summary>
        public FrmMacro frm = null;

        /// <summary>
        /// 当前按键
        /// </summary>
        public KeyButtonEntity TempShowKey = null;

        /// <summary>
        /// bindmodelite事件
        /// </summary>
        public bool BindModeEvent = false;

        /// <summary>
        /// 显示版本号,W型号
        /// </summary>
        public string Ver = "ソフトウェアVer：#，ファームウェアVer：%";

        /// <summary>
        /// 配置管理界面
        /// </summary>
        public FrmProfileManage frmProfile = null;

        /// <summary>
        /// Each dialog field holds the last instance created, so CloseFrm can close whichever of
        /// them is still visible.
        /// </summary>
        public FrmOther frmOther = null;
        /// <summary>
        /// Shown in place of the assignment menu when the selected key has ID 1 and
        /// DeviceData.LeftButtonCount is at most 1.
        /// </summary>
        public FrmLeftButtonTip Tip = null;
        /// <summary>
        /// Created per label click with the current Index.
        /// </summary>
        public FrmMenu frmMenu = null;
        /// <summary>
        /// 当前界面按键显示下标
        /// </summary>
        public int Index;

        /// <summary>
        /// Binds the version label's text and, for English only, the texts, fonts and label margin
        /// that differ from the markup defaults.
        /// </summary>
        public KG863W()
        {
            // Must run first, because FontSetting and FontSyle use the named elements that it
            // creates.
            InitializeComponent();
            FontSetting();
            FontSyle();
        }

        /// <summary>
        /// 字体大小控制
        /// </summary>
        public void FontSetting()
        {
            // The version text is bound for every language. LoadFirmwareVer later rewrites the
            // same Ver property with the real version numbers.
            BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Ver", labSoftware, TextBlock.TextProperty);
            // The comparison is an exact, case-sensitive string match, so every other value of
            // DefaultLan keeps the markup texts.
            string CurrentLangType = DeviceData.DefaultLan;
            if (CurrentLangType == "English")
            {
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "KeySetting", labKeySetting, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "OtherSettings", labOtherSetting, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "SelectionKey", labSeleKey, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "AssignmentFunction", labAssfun, TextBlock.TextProperty);

                // imageButton exposes its own Text and FontFamily dependency properties, which are
                // the binding targets here.
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Macroeditor", btnMacro, imageButton.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Management", btnProfileMan, imageButton.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Others", btnOther, imageButton.TextProperty);

                // Every label and button takes its font from the language object's
                // FontFamilyStyle, so a language switch can change the fonts as well as the texts.
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labKeySetting, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labOtherSetting, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labSeleKey, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labAssfun, TextBlock.FontFamilyProperty);

                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnMacro, imageButton.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnProfileMan, imageButton.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnOther, imageButton.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labSoftware, TextBlock.FontFamilyProperty);
            }
        }

        /// <summary>
        /// 文字样式
        /// </summary>
        public void FontSyle()
        {
            string CurrentLangType = DeviceData.DefaultLan;
            if (CurrentLangType == "English")
            {

                // Moves the label to a fixed position for the English layout, overriding the
                // margin set in the markup.
                labOtherSetting.Margin = new Thickness(35, 571, 0, 0);
            }
        }


        private void btnMacro_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops it from bubbling to parent elements.
            e.Handled = true;
        }
        private void btnIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        private void btnClose_click(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the application's main window is not a
            // MainWindow.
            MainWindow win = (MainWindow)Application.Current.MainWindow;
            win.WindowState = WindowState.Minimized;
            // Unlike btnMin_click, this also removes the window from the taskbar.
            win.ShowInTaskbar = false;
        }

        /// <summary>
        /// 初始化绑定数据
        /// </summary>
        public void BingdingData()
        {
            // BeginInvoke returns at once, so the steps run later on the UI thread, and an
            // exception inside them is raised there rather than in this catch. ChooseProfile must
            // run before AddProfileEvent. Otherwise checking the current profile would fire
            // raProfile1_Checked and send a SwitchProfile command.
            try
            {
                //更新数据通知，Ui元素为线程拥有者，从后台线程更新 UI 会发生异常，Watcher底层已经开线程，更新UI异常
                this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //1.加载当前配置的选中状态
                        ChooseProfile();
                        //2.加载更新按钮数据，需要并发
                        AddProfileEvent();

                        //加载绑定数据
                        BindMouseButtonSet();
                        // Mouse buttons are bound before keyboard buttons. Both read
                        // DeviceData.KeyBtnList, so every KeyboardIndex must be a valid index into
                        // it.
                        BindKeyBoardButtonSet();
                        //重置临时显示按键
                        ResetBindTempShowButton();
                        // Runs last in the queued work, after the button bindings are in place.
                        LoadFirmwareVer();
                    }));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 加载硬件驱动程序版本号
        /// </summary>
        public void LoadFirmwareVer()
        {
            // The HID attribute's version number is the firmware version that is substituted for
            // "%". The software version from DeviceData replaces "#".
            int VerNumber = DeviceData.MyHID.MyHid.DeviceAttributes.VersionNumber;
            // ToString("X2") pads to at least two hex digits, and JoinWithDots puts a dot
            // between digits, so 0x12 gives "V1.2" and 0x102 gives "V1.0.2".
            string Vernum = "V" + this.JoinWithDots(VerNumber.ToString("X2").ToCharArray());
            //重新赋值,绑定界面显示
            MainWindow.myCurrentLang.Ver = MainWindow.myCurrentLang.Ver.Replace("#", DeviceData.SoftwareVer).Replace("%", Vernum);
        }

        /// <summary>
        /// Joins the characters with a dot between each pair, for example ['1','A'] gives "1.A".
        /// One character is returned as it is, and an empty array gives "".
        /// </summary>
        private string JoinWithDots(char[] temp)
        {
            string joined = "";
            for (int i = 0; i < temp.Length; i++)
            {
                if ((i + 1) < temp.Length)
                {
                    joined += temp[i].ToString() + ".";
                }
                else
                {
                    joined += temp[i].ToString();
                }
            }
            return joined;
        }

        /// <summary>
        /// 加载临时绑定key
        /// </summary>
        private void ResetBindTempShowButton()
        {
            // Does nothing until a key has been checked. It then re-reads the entry at Index so
            // the label binds to the object now held in DeviceData.KeyBtnList.
            if (TempShowKey != null)
            {
                TempShowKey = DeviceData.KeyBtnList[Index];
                BindingDataManager.BindMouseLightData(TempShowKey, "Name", labShow, TextBlock.TextProperty);
            }
        }

        /// <summary>
        /// 绑定键盘按键数据
        /// </summary>
        private void BindKeyBoardButtonSet()
        {
            // KeyBoard may contain elements other than MyRadioButton, so each child is
            // type-checked before binding.
            foreach (UIElement element in KeyBoard.Children)
            {
                if (element is MyRadioButton)
                {
                    MyRadioButton btn = element as MyRadioButton;

                    // Content shows the assigned name, and IsUsing mirrors whether the key has a
                    // setting.
                    BindingDataManager.BindMouseLightData(DeviceData.KeyBtnList[btn.KeyboardIndex], "Name", btn, ContentProperty);
                    BindingDataManager.BindMouseLightData(DeviceData.KeyBtnList[btn.KeyboardIndex], "IsSet", btn, MyRadioButton.IsUsingProperty);

                    // Removing the handler before adding it keeps exactly one subscription,
                    // however often BingdingData runs.
                    btn.Checked -= new RoutedEventHandler(btnESC_Checked);
                    btn.Checked += new RoutedEventHandler(btnESC_Checked);
                }
            }
        }

        /// <summary>
        /// 绑定鼠标按键数据
        /// </summary>
        private void BindMouseButtonSet()
        {
            // Unlike the keyboard loop, every child of Mouse is cast directly, so a child of any
            // other type throws InvalidCastException.
            foreach (MyRadioButton btn in Mouse.Children)
            {
                BindingDataManager.BindMouseLightData(DeviceData.KeyBtnList[btn.KeyboardIndex], "Name", btn, ContentProperty);
                BindingDataManager.BindMouseLightData(DeviceData.KeyBtnList[btn.KeyboardIndex], "IsSet", btn, MyRadioButton.IsUsingProperty);

                btn.Checked -= new RoutedEventHandler(btnESC_Checked);
                btn.Checked += new RoutedEventHandler(btnESC_Checked);
            }
        }

        /// <summary>
        /// 增加配置更换事件
        /// </summary>
        public void AddProfileEvent()
        {
            // Re-attaches the handler that ChooseProfile detached, and re-enables the buttons that
            // raProfile1_Checked disabled.
            foreach (RadioButton btn in Mode.Children)
            {
                btn.Checked -= new RoutedEventHandler(raProfile1_Checked);
                btn.Checked += new RoutedEventHandler(raProfile1_Checked);
                btn.IsEnabled = true;
            }
        }

        /// <summary>
        /// 初始化加载选中配置
        /// </summary>
        public void ChooseProfile()
        {
            foreach (RadioButton btn in Mode.Children)
            {
                btn.Checked -= new RoutedEventHandler(raProfile1_Checked);
                // Each button's Tag holds its profile number, compared with
                // DeviceData.ProfileIndex. A null Tag converts to 0.
                if (Convert.ToInt16(btn.Tag) == DeviceData.ProfileIndex)
                {
                    // Only the matching button is checked and the loop stops there. This button's
                    // handler is detached first, so checking it sends nothing to the device.
                    btn.IsChecked = true;
                    break;
                }
            }
        }

        private void btnMacro_click(object sender, EventArgs e)
        {
            // The button's Tag picks the dialog: 0 macro, 1 profile management, 2 other settings.
            imageButton btn = sender as imageButton;
            OpenFrm(Convert.ToInt16(btn.Tag));
        }

        /// <summary>
        /// 按键模式
        /// </summary>
        private void raProfile1_Checked(object sender, RoutedEventArgs e)
        {
            // Checked fires only for the newly selected button, not for the one being unchecked.
            try
            {
                //控制每次切换按键过程无法切换，后台程序占用通知，中断未发生，下次按键才会显示
                raProfile1.IsEnabled = false;
                // All five profile buttons stay disabled until AddProfileEvent runs again, so
                // another switch cannot begin while this one is pending.
                raProfile2.IsEnabled = false;
                raProfile3.IsEnabled = false;
                raProfile4.IsEnabled = false;
                raProfile5.IsEnabled = false;
                //当前配置
                DeviceData.ProfileIndex = Convert.ToInt16((sender as RadioButton).Tag);
                // Sends the profile switch, then blocks the UI thread for 200 ms before asking the
                // device for the key data of the new profile.
                Cmd.SwitchProfile(DeviceData.ProfileIndex);
                Thread.Sleep(200);
                //读取按键换后，通知底层发送中断获得对应寄存器数据
                DeviceData.MyHID.CurrentKeyGetCmdType();
                // Records the time of the switch in ticks.
                DeviceData.CrrentDate = DateTime.Now.Ticks;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void btnESC_Checked(object sender, RoutedEventArgs e)
        {
            //设备按键和临时显示
            Index = ((MyRadioButton)sender).KeyboardIndex;
            // Index and TempShowKey are shared with labShow_PreviewMouseLeftButtonDown and
            // ResetBindTempShowButton.
            TempShowKey = DeviceData.KeyBtnList[Index];
            // The function name comes from the bytes stored in FunctionClass.ResetKeyData at the
            // same index, not from the key entry itself.
            this.SelectKeyName(FunctionClass.ResetKeyData[Index].data);
            BindingDataManager.BindMouseLightData(TempShowKey, "Name", labShow, TextBlock.TextProperty);
        }

        private void labShow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (TempShowKey != null)
            {
                // Shows the tip dialog instead of the menu when key ID 1 is selected and
                // LeftButtonCount is 0 or 1.
                if (TempShowKey.ID == 1 && DeviceData.LeftButtonCount <= 1)
                {
                    Tip = new FrmLeftButtonTip();
                    Tip.Owner = Application.Current.MainWindow;
                    Tip.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // ShowDialog blocks until the dialog is closed.
                    Tip.ShowDialog();
                }
                else
                {
                    // MenuCheck is called before ShowDialog, because the modal call does not
                    // return until the menu closes.
                    frmMenu = new FrmMenu(Index, false);
                    //Owner不可为Null
                    frmMenu.Owner = Application.Current.MainWindow;
                    frmMenu.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    frmMenu.MenuCheck();
                    frmMenu.ShowDialog();
                }

            }

        }


        /// <summary>
        /// 当前窗口显示
        /// </summary>
        /// <param name="ID"></param>
        public void OpenFrm(int ID)
        {
            // Each call creates a new dialog, stores it in its field for CloseFrm, and shows it
            // modally. IDs other than 0 to 2 do nothing.
            switch (ID)
            {
                case 0:
                    frm = new FrmMacro();
                    frm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    frm.ShowDialog();
                    break;
                case 1:
                    frmProfile = new FrmProfileManage();
                    //Owner不可为Null
                    frmProfile.Owner = Application.Current.MainWindow;
                    frmProfile.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    // The handler is attached to the fresh instance, so closing the profile dialog
                    // triggers frmProfile_ResetBindDatalist_Event.
                    frmProfile.ResetBindDatalist_Event += new FrmProfileManage.ResetBindDatalist(frmProfile_ResetBindDatalist_Event);
                    frmProfile.ShowDialog();
                    break;
                case 2:
                    frmOther = new FrmOther();
                    //Owner不可为Null
                    frmOther.Owner = Application.Current.MainWindow;
                    frmOther.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    frmOther.ShowDialog();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 关闭当前Frm
        /// </summary>
        /// <param name="ID"></param>
        public void CloseFrm(int ID)
        {
            // IDs 0 to 2 close the matching dialog from OpenFrm. Any other ID closes all five
            // windows, including the menu and the tip. Only windows that exist and are visible are
            // closed.
            switch (ID)
            {
                case 0:
                    if (frm != null && frm.IsVisible)
                    {
                        frm.Close();
                    }
                    break;
                case 1:
                    if (frmProfile != null && frmProfile.IsVisible)
                    {
                        frmProfile.Close();
                    }
                    break;
                case 2:
                    if (frmOther != null && frmOther.IsVisible)
                    {
                        frmOther.Close();
                    }
                    break;
                default:
                    //关闭主程序，关闭启动界面
                    if (frm != null && frm.IsVisible)
                    {
                        frm.Close();
                    }
                    if (frmProfile != null && frmProfile.IsVisible)
                    {
                        frmProfile.Close();
                    }
                    if (frmOther != null && frmOther.IsVisible)
                    {
                        frmOther.Close();
                    }
                    if (frmMenu != null && frmMenu.IsVisible)
                    {
                        frmMenu.Close();
                    }
                    if (Tip != null && Tip.IsVisible)
                    {
                        Tip.Close();
                    }
                    break;
            }

        }

        /// <summary>
        /// 收集退出设置窗口事件，刷新绑定数据
        /// </summary>
        /// <param name="isActionType"></param>
        private void frmProfile_ResetBindDatalist_Event(bool isActionType)
        {
            // True means a change was made: the screen is rebound and the buttons are written to
            // the device. False means nothing changed: the device is switched back to the stored
            // profile and its key data is read again.
            if (isActionType)
            {
                //刷新按键模式
                this.BingdingData();
                //设置当前按键到硬件层（必须设置后发送切换模式，通知设备更新，否则显示不对）
                Cmd.SettingButton(DeviceData.ProfileIndex);
            }
            else
            {
                //还原按键模式（当前未发生触发事件，还原界面选择索引，和硬件对应）
                Cmd.SwitchProfile(DeviceData.ProfileIndex);
                //读取按键解码获得的功能码
                DeviceData.MyHID.CurrentKeyGetCmdType();
            }
        }

        /// <summary>
        /// 启动按键模式
        /// </summary>
        private void btnProfileMan_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //截断点击向上传播级别
            e.Handled = true;
        }

        private void btnMin_click(object sender, EventArgs e)
        {
            // Only minimizes; the window stays in the taskbar.
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// 根据功能码显示功能名 
        /// </summary>
        /// <param name="KeyData"></param>
        public void SelectKeyName(byte[] KeyData)
        {
            // KeyData[0] selects the decoding: 0 a standard key, 3 a single modifier, 4 a lookup
            // in the function table. Any other type leaves the label empty. Types 0 and 3 need at
            // least two bytes.
            string KeyName = string.Empty;
            //标准按键
            if (KeyData[0] == 0)
            {
                // The decoded key code is formatted as two uppercase hex digits to name a column
                // in the first row of KeyConvent. For example, 0x04 gives "CODE_04".
                string str = "CODE_" + ObbeRex.Help.KeyAscII.Dekey(KeyData[1]).ToString("X2");

                //标准按键显示
                KeyName = DeviceData.KeyConvent.Rows[0][str].ToString();
            }
            else if (KeyData[0] == 3)
            {
                //修饰键显示
                string str = string.Empty;
                // Only single-bit values are matched. A combined value such as 0x03 falls to
                // default and leaves the name empty.
                switch (KeyData[1])
                {
                    case 0x01:
                        str = "CODE_a2";
                        KeyName = DeviceData.KeyConvent.Rows[0][str].ToString();
                        break;
                    case 0x02:
                        str = "CODE_a0";
                        KeyName = DeviceData.KeyConvent.Rows[0][str].ToString();
                        break;
                    case 0x04:
                        str = "CODE_a4";
                        KeyName = DeviceData.KeyConvent.Rows[0][str].ToString();
                        break;
                    case 0x08:
                        str = "CODE_5b";
                        KeyName = DeviceData.KeyConvent.Rows[0][str].ToString();
                        break;
                    case 0x10:
                        str = "CODE_a3";
                        KeyName = DeviceData.KeyConvent.Rows[0][str].ToString();
                        break;
                    case 0x20:
                        str = "CODE_a1";
                        KeyName = DeviceData.KeyConvent.Rows[0][str].ToString();
                        break;
                    case 0x40:
                        str = "CODE_a5";
                        KeyName = DeviceData.KeyConvent.Rows[0][str].ToString();
                        break;
                    default:
                        break;
                }
            }
            else if (KeyData[0] == 4)
            {
                // Find returns null when no entry matches all bytes, and the label is then left
                // empty.
                KeyName = BrivoLor.Entity.FunctionClass.FunctionNameList.Find(delegate (BrivoLor.Entity.KeyFunctionClass var)
                {
                    //数组直接比较，转换为列表
                    return var.data.SequenceEqual<byte>(KeyData);
                })?.Name;
            }
            //显示
            this.labShowKey.Text = KeyName;
        }

        /// <summary>
        /// Reuses the label handler with null event args; that handler reads only TempShowKey and
        /// Index.
        /// </summary>
        private void labShowClick_Click_1(object sender, RoutedEventArgs e)
        {
            labShow_PreviewMouseLeftButtonDown(sender, null);
        }
    }
}
