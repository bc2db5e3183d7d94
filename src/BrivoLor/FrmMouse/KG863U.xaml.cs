/*
 * A WPF page that shows a device's mouse and keyboard buttons, lets the user pick one, shows the
 * function assigned to it, and switches device profiles. BingdingData queues a refresh on the
 * dispatcher. The refresh re-selects the current profile radio button with its handler detached,
 * re-attaches the handlers, rebinds every button to its DeviceData.KeyBtnList entry, rebinds the
 * selected-key label and fills the version text. Index and TempShowKey record the key last
 * checked, and the label click and the rebind both read them. The dialogs opened here are kept in
 * fields so that CloseFrm can close them later.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrivoLor.Entity;
using System.Threading;
using BrivoLor.Help;
using ObbeRex.Entity;
using ObbeRex.Help;
using Util.Controls;
using UtilsNT;

namespace BrivoLor.FrmMouse
{
    /// <summary>
    /// KG863U.xaml 的交互逻辑
    /// </summary>
    public partial class KG863U : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Public flag that no code in this class reads or writes.
        /// </summary>
        public bool BindModeEvent;
        public FrmMacro frm;
        public ObbeRex.FrmUserControl.FrmProfileManage frmProfile;
        public ObbeRex.FrmUserControl.FrmOther frmOther;
        public ObbeRex.FrmUserControl.FrmLeftButtonTip Tip;
        public FrmMenu frmMenu;
        /// <summary>
        /// Stays null until a key button is checked, so the label click and ResetBindTempShowButton
        /// treat null as no key selected.
        /// </summary>
        public KeyButtonEntity TempShowKey = null;
        /// <summary>
        /// Set from the checked button's KeyboardIndex and used to index both DeviceData.KeyBtnList
        /// and FunctionClass.ResetKeyData; values of 144 or more count as non-mouse keys when the
        /// menu opens.
        /// </summary>
        public int Index;//键盘key数组的下标

        public KG863U()
        {
            InitializeComponent();
            FontSetting();
            FontSyle();

        }
        #region 切换语言设置

        /// <summary>
        /// 默认字体为日文，如果是英文默认语言，则设置为相应的字体
        /// </summary>
        public void FontSetting()
        {
            // The version label is bound in every language; the other captions and fonts below are
            // rebound only when the default language is English.
            BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Ver", labSoftware, TextBlock.TextProperty);
            string CurrentLangType = DeviceData.DefaultLan;
            if (CurrentLangType == "English")
            {
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "KeySetting", labKeySetting, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "OtherSettings", labOtherSetting, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "SelectionKey", labSeleKey, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "AssignmentFunction", labAssfun, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Macroeditor", btnMacro, imageButton.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Management", btnProfileMan, imageButton.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Others", btnOther, imageButton.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labKeySetting, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labOtherSetting, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labSeleKey, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labAssfun, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnMacro, System.Windows.Controls.Control.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnProfileMan, System.Windows.Controls.Control.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnOther, System.Windows.Controls.Control.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labSoftware, TextBlock.FontFamilyProperty);
            }
        }
        public void FontSyle()
        {
            string CurrentLangType = DeviceData.DefaultLan;
            if (CurrentLangType == "English")
            {
                // Only the English layout moves this label; other languages keep the margin set in
                // the XAML.
                labOtherSetting.Margin = new Thickness(35, 571, 0, 0);
            }
        }
        public void BingdingData()
        {
            try
            {
                //更改语言以及更改选择配置文件
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // ChooseProfile must run before AddProfileEvent: it checks the current profile
                    // button while raProfile1_Checked is detached, so no SwitchProfile command
                    // goes to the device. With the order reversed, checking the button would fire
                    // the handler.
                    ChooseProfile();
                    AddProfileEvent();
                    BindMouseButtonSet();
                    BindKeyBoardButtonSet();
                    ResetBindTempShowButton();
                    LoadFirmwareVer();
                }));
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void LoadFirmwareVer()
        {
            // VersionNumber is written as at least two uppercase hex digits, and JoinWithDots puts a
            // dot between each digit. For example 0x12 gives "12", then "1.2", then "V1.2", and
            // 0x123 gives "V1.2.3".
            string FirmwareVersion = "V" + JoinWithDots(DeviceData.MyHID.MyHid.DeviceAttributes.VersionNumber.ToString("X2").ToCharArray());
            // Ver is a template in which "#" becomes the software version and "%" the firmware
            // version. After the first call replaces them, later calls leave Ver unchanged unless
            // the inserted text itself contains those characters.
            MainWindow.myCurrentLang.Ver = MainWindow.myCurrentLang.Ver.Replace("#", ObbeRex.Entity.DeviceData.SoftwareVer).Replace("%", FirmwareVersion);
        }

        /// <summary>
        /// Appends each character followed by a dot, except the last. An empty array returns an
        /// empty string and a single character comes back with no dot.
        /// </summary>
        private string JoinWithDots(char[] temp)
        {
            string tempStr = "";
            for (int i = 0; i < temp.Length; i++)
            {
                if (i + 1 < temp.Length)
                {
                    tempStr += temp[i] + ".";
                }
                else
                {
                    tempStr += temp[i];
                }
            }
            return tempStr;
        }

        private void ResetBindTempShowButton()
        {
            // Does nothing when no key has been selected yet.
            if (TempShowKey != null)
            {
                // Fetches the entry again from KeyBtnList at the stored Index, so the label binds
                // to whatever object now sits at that slot rather than the one captured before the
                // refresh.
                TempShowKey = DeviceData.KeyBtnList[Index];
                BindingDataManager.BindMouseLightData(TempShowKey, "Name", labShow, TextBlock.TextProperty);
            }
        }


        /// <summary>
        /// 绑定键盘Button界面数据
        /// </summary>
        private void BindKeyBoardButtonSet()
        {
            foreach (var item in KeyBoard.Children)
            {
                // The KeyBoard panel is filtered by type, so any other children it holds are
                // skipped.
                if (item is MyRadioButton)
                {
                    MyRadioButton btn = (item as MyRadioButton);
                    // KeyboardIndex on each button selects which KeyBtnList entry supplies its
                    // caption and its IsUsing state.
                    BindingDataManager.BindMouseLightData(DeviceData.KeyBtnList[btn.KeyboardIndex], "Name", btn, ContentControl.ContentProperty);
                    BindingDataManager.BindMouseLightData(DeviceData.KeyBtnList[btn.KeyboardIndex], "IsSet", btn, MyRadioButton.IsUsingProperty);
                    // Removing the handler before adding it keeps exactly one subscription,
                    // however many times BingdingData runs; removing a handler that is not
                    // attached has no effect.
                    btn.Checked -= new RoutedEventHandler(btnESC_Checked);
                    btn.Checked += new RoutedEventHandler(btnESC_Checked);
                }
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindMouseButtonSet()
        {
            try
            {
                // foreach casts every child of Mouse to MyRadioButton, so that panel must hold
                // only MyRadioButton elements, or the cast throws.
                foreach (MyRadioButton c in Mouse.Children)
                {
                    BindingDataManager.BindMouseLightData(DeviceData.KeyBtnList[c.KeyboardIndex], "Name", c, ContentControl.ContentProperty);
                    BindingDataManager.BindMouseLightData(DeviceData.KeyBtnList[c.KeyboardIndex], "IsSet", c, MyRadioButton.IsUsingProperty);
                    c.Checked -= new RoutedEventHandler(btnESC_Checked);
                    c.Checked += new RoutedEventHandler(btnESC_Checked);
                }
            }
            catch (Exception)
            {
                
                throw;
            }
            
        }

        /// <summary>
        /// 绑定选择profile视图里的事件，是保证关闭对话框后profile里事件重新可用,若不采用此法，则会导致选择一个不同的profile会引发选择状态事件，而选择相同的profile不引发事件
        /// </summary>
        public void AddProfileEvent()
        {
            // Re-enables the buttons that raProfile1_Checked disabled and gives each exactly one
            // Checked subscription.
            foreach (System.Windows.Controls.RadioButton r in Mode.Children)
            {
                r.Checked -= new RoutedEventHandler(raProfile1_Checked);
                r.Checked += new RoutedEventHandler(raProfile1_Checked);
                r.IsEnabled = true;
            }
        }

        /// <summary>
        /// 首页打开读取配置文件
        /// </summary>
        public void ChooseProfile()
        {
            // Each button's Tag holds its profile number and is compared with
            // DeviceData.ProfileIndex. The loop stops at the first match, so only buttons up to
            // that one are detached here; AddProfileEvent re-attaches all of them.
            foreach (System.Windows.Controls.RadioButton rd in Mode.Children)
            {
                rd.Checked -= new RoutedEventHandler(raProfile1_Checked);
                if (Convert.ToInt16(rd.Tag) == DeviceData.ProfileIndex)
                {
                    rd.IsChecked = true;
                    return;
                }
            }

        }

        #endregion

        #region 界面事件

        /// <summary>
        /// 宏编辑器
        /// 打开宏编辑器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMacro_click(object sender, EventArgs e)
        {
            // The button's Tag picks the dialog: 0 for the macro editor, 1 for profile management,
            // 2 for other settings.
            OpenFrm(Convert.ToInt16((sender as imageButton).Tag));
        }
        /// <summary>
        /// 切换模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void raProfile1_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // All five profile buttons stay disabled until AddProfileEvent sets IsEnabled back
                // to true on the next refresh.
                raProfile1.IsEnabled = false;
                raProfile2.IsEnabled = false;
                raProfile3.IsEnabled = false;
                raProfile4.IsEnabled = false;
                raProfile5.IsEnabled = false;
                // The sender's Tag becomes the new profile index, and the device is then told to
                // switch to it.
                DeviceData.ProfileIndex = Convert.ToInt16((sender as System.Windows.Controls.RadioButton).Tag);
                Cmd.SwitchProfile(DeviceData.ProfileIndex);
                //获取宏配置文件的名字列表
                Cmd.GetAllMacroNameList();
                return;
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// KeyButton点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnESC_Checked(object sender, RoutedEventArgs e)
        {
            Index = (sender as MyRadioButton).KeyboardIndex;
            TempShowKey = DeviceData.KeyBtnList[Index];
            // The label shows the function read from ResetKeyData at this Index, not from the
            // bound KeyBtnList entry.
            SelectKeyName(FunctionClass.ResetKeyData[Index].data);
            BindingDataManager.BindMouseLightData(TempShowKey, "Name", labShow, TextBlock.TextProperty);
        }
        /// <summary>
        /// KeyData[0] holds the key type and KeyData[1] the code. The display text is read from the
        /// first row of DeviceData.KeyConvent, using the column named by the code.
        /// </summary>
        public void SelectKeyName(byte[] KeyData)
        {
            string text = string.Empty;
            // Any other type byte leaves text empty, which clears labShowKey.
            if (KeyData[0] == (byte)KeyType.Standard || KeyData[0] == (byte)KeyType.Media || KeyData[0] == (byte)KeyType.Macro)
            {
                if (KeyData[0] == (byte)KeyType.Standard)
                {
                    // The mapped code is formatted as two uppercase hex digits; for example, a
                    // Dekey result of 0x1A gives the column "CODE_1A".
                    string key = "CODE_" + KeyAscII.Dekey(KeyData[1]).ToString("X2");
                    text = DeviceData.KeyConvent.Rows[0][key].ToString();

                }
                else if (KeyData[0] == (byte)KeyType.Media)
                {
                    string key = string.Empty;
                    // Media codes without a case here leave text empty.
                    switch (KeyData[1])
                    {
                        case (byte)MacroKeyType.PLAY:
                            key = "CODE_a2";
                            text = DeviceData.KeyConvent.Rows[0][key].ToString();
                            break;
                        case (byte)MacroKeyType.STOP:
                            key = "CODE_a0";
                            text = DeviceData.KeyConvent.Rows[0][key].ToString();
                            break;
                        case (byte)MacroKeyType.NEXT:
                            key = "CODE_a4";
                            text = DeviceData.KeyConvent.Rows[0][key].ToString();
                            break;
                        case (byte)MacroKeyType.MAIL:
                            key = "CODE_5b";
                            text = DeviceData.KeyConvent.Rows[0][key].ToString();
                            break;
                        case (byte)MacroKeyType.VOICEDOWN:
                            key = "CODE_a3";
                            text = DeviceData.KeyConvent.Rows[0][key].ToString();
                            break;
                        case (byte)MacroKeyType.PREV:
                            key = "CODE_a1";
                            text = DeviceData.KeyConvent.Rows[0][key].ToString();
                            break;
                        case (byte)MacroKeyType.VOICEUP:
                            key = "CODE_a5";
                            text = DeviceData.KeyConvent.Rows[0][key].ToString();
                            break;
                        default:
                            break;
                    }
                }
                else if (KeyData[0] == (byte)KeyType.Macro)
                {
                    // KeyData must equal some entry's data byte for byte. Otherwise Find returns
                    // null and the label is left empty.
                    text = FunctionClass.FunctionNameList.Find(var => var.data.SequenceEqual(KeyData))?.Name;
                }

            }
            // Always overwrites the label, even with an empty or null text, so the previous key's
            // function never remains on screen.
            this.labShowKey.Text = text;
        }

        /// <summary>
        /// 显示设置按钮的单次点击或连续宏点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labShow_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (TempShowKey != null)
            {
                // When the selected key has ID 1 and LeftButtonCount is at most 1, only the tip
                // dialog is shown and the function menu is not opened.
                if (TempShowKey.ID == 1 && DeviceData.LeftButtonCount <= 1)
                {
                    Tip = new ObbeRex.FrmUserControl.FrmLeftButtonTip();
                    //设置父窗体属性
                    Tip.Owner = Application.Current.MainWindow;
                    //设置窗体的内容显示于父窗体的中心位置
                    Tip.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    Tip.ShowDialog();
                    return;
                }
                bool isMouse = true;
                // For example, Index 3 opens the menu in mouse mode, while Index 150 opens it with
                // isMouse false.
                if (Index >= 144)
                {
                    isMouse = false;
                }
                frmMenu = new FrmMenu(Index, isMouse);
                //设置父窗体属性
                frmMenu.Owner = Application.Current.MainWindow;
                //设置窗体的内容显示于父窗体的中心位置
                frmMenu.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                //界面悬浮框
                frmMenu.MenuCheck();
                // ShowDialog blocks until the menu closes; the field keeps the window so that
                // CloseFrm's default case can close it.
                frmMenu.ShowDialog();
            }
        }

        /// <summary>
        /// 打开窗口
        /// </summary>
        /// <param name="ID"></param>
        public void OpenFrm(int ID)
        {
            // Every call creates a new window and overwrites the field, so CloseFrm acts on the
            // most recently opened instance. IDs other than 0, 1 and 2 do nothing.
            switch (ID)
            {
                case 0://宏编辑器
                    frm = new FrmMacro();
                    //设置父窗体属性
                    frm.Owner = Application.Current.MainWindow;
                    //设置窗体的内容显示于父窗体的中心位置
                    frm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    frm.ShowDialog();
                    break;
                case 1://配置文件管理
                    frmProfile = new ObbeRex.FrmUserControl.FrmProfileManage();
                    //设置父窗体属性
                    frmProfile.Owner = Application.Current.MainWindow;
                    //设置窗体的内容显示于父窗体的中心位置
                    frmProfile.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    // Only the profile dialog subscribes to a callback, so its changes reach the
                    // device through frmProfile_ResetBindDatalist_Event.
                    frmProfile.ResetBindDatalist_Event += new ObbeRex.FrmUserControl.FrmProfileManage.ResetBindDatalist(frmProfile_ResetBindDatalist_Event);
                    frmProfile.ShowDialog();
                    break;
                case 2://其他设置
                    frmOther = new ObbeRex.FrmUserControl.FrmOther();
                    //设置父窗体属性
                    frmOther.Owner = Application.Current.MainWindow;
                    //设置窗体的内容显示于父窗体的中心位置
                    frmOther.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    frmOther.ShowDialog();
                    break;
            }

        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="ID"></param>
        public void CloseFrm(int ID)
        {
            // IDs 0 to 2 close only their own dialog, and only if it is visible. Any other ID
            // closes every visible dialog, including the menu and the tip, which have no case of
            // their own.
            switch (ID)
            {
                case 0://宏编辑器
                    if (frm != null && frm.IsVisible)
                    {
                        frm.Close();
                        return;
                    }
                    break;
                case 1://配置文件管理
                    if (frmProfile != null && frmProfile.IsVisible)
                    {
                        frmProfile.Close();
                        return;
                    }
                    break;
                case 2://其他设置
                    if (frmOther != null && frmOther.IsVisible)
                    {
                        frmOther.Close();
                        return;
                    }
                    break;
                default:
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
        /// 配置文件里数据设置，重新绑定ListView里的数据
        /// </summary>
        private void frmProfile_ResetBindDatalist_Event(bool isActionType)
        {
            //判断是否为保存
            if (isActionType == true)
            {
                // A save sends the button settings of the current profile and then blocks the
                // calling thread for one second before the macro names are requested. Other
                // actions reload the profile by switching to it again.
                Cmd.SettingButton(DeviceData.ProfileIndex);
                Thread.Sleep(1000);
            }
            else
            {
                Cmd.SwitchProfile(DeviceData.ProfileIndex);
            }
            //获取宏配置文件的名字列表
            Cmd.GetAllMacroNameList();
        }

        /// <summary>
        /// 处理微码编辑器背景灰色遮罩层的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMacro_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling to parent elements, so
            // clicks on the overlay go no further.
            e.Handled = true;
        }
        /// <summary>
        /// 处理微码编辑器背景灰色遮罩层的单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    
        #endregion

        private void btnClose_click(object sender, EventArgs e)
        {
            // Close does not end the application: it minimizes the main window and removes it from
            // the taskbar.
            MainWindow currentWindow = (MainWindow)Application.Current.MainWindow;
            currentWindow.WindowState = WindowState.Minimized;
            currentWindow.ShowInTaskbar = false;
        }

        private void btnMin_click(object sender, EventArgs e)
        {
            MainWindow currentWindow = (MainWindow)Application.Current.MainWindow;
            // Unlike btnClose_click, this leaves the window in the taskbar.
            currentWindow.WindowState = WindowState.Minimized;
        }

        private void labShowClick_Click_1(object sender, RoutedEventArgs e)
        {
            // The handler never reads its event args, so passing null is accepted; the result is
            // the same as clicking the label.
            labShow_PreviewMouseLeftButtonDown(sender, null);
        }
    }
}
