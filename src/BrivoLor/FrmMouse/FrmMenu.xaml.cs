/*
 * Lets the user choose a function for one entry of DeviceData.KeyBtnList, picked by Index, from
 * tagged radio buttons spread over several grids, then stores the choice and calls
 * Cmd.SettingButton for the current profile. A caller builds the window with the entry's index and
 * calls MenuCheck to tick the stored function. RadioButton_Checked copies a button's Tag into
 * FuctionID. Macro and hot-key choices open FrmMacroList or FrmHot, whose results are read on
 * confirm. Confirm and reset write on a background thread while the window closes, returning to
 * the UI thread only where controls or frmHot are read.
 */
using ObbeRex.Entity;
using ObbeRex.FrmMouse;
using ObbeRex.FrmUserControl;
using ObbeRex.Help;
using BrivoLor.Entity;
using BrivoLor.Help;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BrivoLor.FrmMouse
{
    /// <summary>
    /// FrmMenu.xaml 的交互逻辑
    /// </summary>
    public partial class FrmMenu : Window
    {
        public string resultFile;
        /// <summary>
        /// Position in DeviceData.KeyBtnList that every read and write in this window uses; the
        /// parameterless constructor leaves it at 0.
        /// </summary>
        public int Index = 0;         //记录选择的按键序号
        /// <summary>
        /// Function chosen so far, taken from a radio button's Tag; btnLogin_Click does nothing
        /// when it is 0 or below, and btnDisable_Click stores 0.
        /// </summary>
        public int FuctionID;         //记录选择的ID

        /// <summary>
        /// Set only by btnhot_Click; the hot-key branch of btnLogin_Click reads its key code lists,
        /// so that dialog must have been shown before confirming that function.
        /// </summary>
        public FrmHot frmHot;
        /// <summary>
        /// Builds the window with no index and no language setup, so Index stays 0 and the labels
        /// keep their XAML content.
        /// </summary>
        public FrmMenu()
        {
            InitializeComponent();
        }

        public FrmMenu(int index)
        {
            InitializeComponent();
            Index = index;
            FontSetting();
        }

        /// <summary>
        /// When ShowMacroList is false the macro picker button is disabled and relabelled before
        /// FontSetting runs, so the label is set even when the language is not English.
        /// </summary>
        public FrmMenu(int index, bool ShowMacroList)
        {
            InitializeComponent();
            Index = index;
            if (!ShowMacroList)
            {
                btnSelectMacro.IsEnabled = false;
                DisableSettingMacro();
            }
            FontSetting();
        }

        /// <summary>
        /// Picks the label by comparing DeviceData.DefaultLan to "English"; any other value gets
        /// the non-English text.
        /// </summary>
        private void DisableSettingMacro()
        {
            string curLan = DeviceData.DefaultLan;
            if (curLan == "English")
            {
                btnSelectMacro.Content = "Disable";
            }
            else
            {
                btnSelectMacro.Content = "無効";
            }
        }

        #region 字体设置
        /// <summary>
        /// Only the "English" branch does anything; for other languages the grids, titles and
        /// buttons keep whatever the XAML gave them.
        /// </summary>
        private void FontSetting()
        {
            string curLan = DeviceData.DefaultLan;
            if (curLan == "English")
            {
                // For each radio button the Tag is parsed as an Int16 ID and looked up in
                // FunctionClass.FunctionNameList; a match replaces the caption with that entry's
                // Name and applies the current language font, and a button with no match keeps its
                // XAML content. The foreach declares RadioButton, so every child of these grids
                // must be one, or the implicit cast throws.
                foreach (RadioButton item in MouseGrid.Children)
                {
                    if (FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Exists(var => var.ID == Convert.ToInt16(item.Tag)))
                    {
                        item.Content = FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Find(var => var.ID == Convert.ToInt16(item.Tag)).Name;
                        item.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
                    }
                }
                foreach (RadioButton item in WheelGrid.Children)
                {
                    if (FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Exists(var => var.ID == Convert.ToInt16(item.Tag)))
                    {
                        item.Content = FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Find(var => var.ID == Convert.ToInt16(item.Tag)).Name;
                        item.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
                    }
                }

                foreach (RadioButton item in MusicGrid.Children)
                {
                    if (FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Exists(var => var.ID == Convert.ToInt16(item.Tag)))
                    {
                        item.Content = FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Find(var => var.ID == Convert.ToInt16(item.Tag)).Name;
                        item.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
                    }
                }

                foreach (RadioButton item in MediaGrid.Children)
                {
                    if (FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Exists(var => var.ID == Convert.ToInt16(item.Tag)))
                    {
                        item.Content = FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Find(var => var.ID == Convert.ToInt16(item.Tag)).Name;
                        item.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
                    }
                }

                foreach (RadioButton item in LaunchGrid.Children)
                {
                    if (FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Exists(var => var.ID == Convert.ToInt16(item.Tag)))
                    {
                        item.Content = FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Find(var => var.ID == Convert.ToInt16(item.Tag)).Name;
                        item.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
                    }
                }

                foreach (RadioButton item in ProfileGrid.Children)
                {
                    if (FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Exists(var => var.ID == Convert.ToInt16(item.Tag)))
                    {
                        item.Content = FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Find(var => var.ID == Convert.ToInt16(item.Tag)).Name;
                        item.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
                    }
                }

                foreach (RadioButton item in KeyboradGrid.Children)
                {
                    if (FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Exists(var => var.ID == Convert.ToInt16(item.Tag)))
                    {
                        // The keyboard button tagged 14 gets font size 11, the only per-button
                        // size change in this method.
                        if (Convert.ToInt16(item.Tag) == 14)
                        {
                            item.FontSize = 11;
                        }
                        item.Content = FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Find(var => var.ID == Convert.ToInt16(item.Tag)).Name;
                        item.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
                    }
                }

                // MacroGrid is walked as plain objects and type-checked because it may hold
                // children that are not radio buttons, which the typed loops above would fail on.
                foreach (var item in MacroGrid.Children)
                {
                    if (item is RadioButton)
                    {
                        RadioButton macroItem = item as RadioButton;
                        if (FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Exists(var => var.ID == Convert.ToInt16(macroItem.Tag)))
                        {
                            macroItem.Content = FunctionClass.FunctionNameList.ToList<KeyFunctionClass>().Find(var => var.ID == Convert.ToInt16(macroItem.Tag)).Name;
                            macroItem.FontFamily = new FontFamily(MainWindow.myCurrentLang.FontFamilyStyle);
                        }
                    }
                }


                // Binds the window title, section titles, button captions and fonts to named keys
                // of MainWindow.myCurrentLang rather than setting them once.
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "ButtonSetting", this, Window.TitleProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "ButtonSetting", textBlock, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenuTitleMouse", labMousetit, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenuTitleVolume", labVolumetit, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenuTitleWheel", labWheeltit, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenuTitleOther", labOthertit, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenuTitleProfile", labProfiletit, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenuTitleMusic", labMusictit, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenuTitleKeyboard", labKeyboardtit, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenuTitleMacro", labMacrotit, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenubtnDisable", btnDisable, Button.ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenubtnReset", btnReset, Button.ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenubtnCancel", btnClose, Button.ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenubtnLogin", btnLogin, Button.ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", textBlock, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labMousetit, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labVolumetit, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labWheeltit, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labOthertit, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labProfiletit, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labMusictit, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labKeyboardtit, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labMacrotit, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnDisable, Button.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnReset, Button.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnClose, Button.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnLogin, Button.FontFamilyProperty);
            }
        }
        #endregion

        #region 窗体鼠标事件
        /// <summary>
        /// Lets the borderless window be dragged by pressing the left button anywhere on it that
        /// does not handle the press itself.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        #endregion

        #region 检查选中按键功能
        /// <summary>
        /// 检查选中按键功能
        /// </summary>
        public void MenuCheck()
        {
            // Loads the stored ID of the entry at Index into FuctionID, so confirming without
            // clicking anything re-sends the current function. MenuCheck is not called by any
            // constructor here, so the caller must call it to preselect.
            FuctionID = DeviceData.KeyBtnList[Index].ID;
            // Each grid is searched independently and stops at its first match. An ID can
            // therefore tick one button in several grids, and an ID with no matching Tag ticks
            // nothing. Convert.ToInt16 of a null Tag gives 0, so an untagged button matches ID 0.
            foreach (RadioButton item in MouseGrid.Children)
            {
                if (Convert.ToInt16(item.Tag) == FuctionID)
                {
                    item.IsChecked = true;
                    break;
                }
            }

            foreach (RadioButton item in KeyboradGrid.Children)
            {
                if (Convert.ToInt16(item.Tag) == FuctionID)
                {
                    item.IsChecked = true;
                    break;
                }
            }

            foreach (RadioButton item in WheelGrid.Children)
            {
                if (Convert.ToInt16(item.Tag) == FuctionID)
                {
                    item.IsChecked = true;
                    break;
                }
            }

            foreach (RadioButton item in MusicGrid.Children)
            {
                if (Convert.ToInt16(item.Tag) == FuctionID)
                {
                    item.IsChecked = true;
                    break;
                }
            }
            foreach (RadioButton item in MediaGrid.Children)
            {
                if (Convert.ToInt16(item.Tag) == FuctionID)
                {
                    item.IsChecked = true;
                    break;
                }
            }

            foreach (RadioButton item in LaunchGrid.Children)
            {
                if (Convert.ToInt16(item.Tag) == FuctionID)
                {
                    item.IsChecked = true;
                    break;
                }
            }

            foreach (RadioButton item in ProfileGrid.Children)
            {
                if (Convert.ToInt16(item.Tag) == FuctionID)
                {
                    item.IsChecked = true;
                    break;
                }
            }
            // Same check as the other grids, with a type test because MacroGrid may contain
            // non-radio children.
            foreach (var item in MacroGrid.Children)
            {
                if (item is RadioButton)
                {
                    RadioButton macroItem = item as RadioButton;
                    if (Convert.ToInt16(macroItem.Tag) == FuctionID)
                    {
                        macroItem.IsChecked = true;
                        break;
                    }
                }
            }
        }
        #endregion

        //取消
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region 确定设置
        #endregion
        /// <summary>
        /// Starts the write on a new thread and closes the window at once, so the window is gone
        /// before the device command runs.
        /// </summary>
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            Thread th = new Thread(() =>
            {
                // A FuctionID of 0 or below skips both the write and Cmd.SettingButton, so the
                // device is left unchanged.
                if (FuctionID > 0)
                {
                    switch (FuctionID)
                    {
                        // Function 43 is stored in Setting like the default case; it stays a
                        // separate case label but runs the same steps.
                        case 43:
                            LeftCount();
                            DeviceData.KeyBtnList[Index].Setting = FuctionID;
                            break;
                        // For 255 the setting is a three-byte macro reference: byte 0 is
                        // KeyFrom.MySelf, byte 1 is the macro ID that btnMacro_Click stored in
                        // btnMacro.Tag, and byte 2 is 0. Reading btnMacro.Tag touches a control,
                        // hence Dispatcher.Invoke.
                        case 255:
                            Dispatcher.Invoke(() =>
                            {
                                LeftCount();
                                DeviceData.KeyBtnList[Index].SettingMacro = new byte[] { (byte)KeyFrom.MySelf, Convert.ToByte(btnMacro.Tag), 0 };

                            });
                            break;
                        // Hot-key choices become {KeyFrom.Macro, special, normal}, built from the
                        // FrmHot lists on the UI thread.
                        case (int)KeyFunctionType.HotKeyEdit:
                            Dispatcher.Invoke(() =>
                            {
                                LeftCount();
                                byte special = 0;
                                byte normal = 0;
                                // Only the first normal key is used, parsed as hex. With
                                // NormalKeyCodeList {"1E"}, normal becomes 0x1E, which is 30; an
                                // empty list leaves 0.
                                if (frmHot.NormalKeyCodeList.Count > 0)
                                {
                                    normal = Convert.ToByte(frmHot.NormalKeyCodeList[0], 16);
                                }
                                else
                                {
                                    normal = 0;
                                }

                                // Special keys are OR-ed into one byte. For example, {"01","04"}
                                // gives 0x01 | 0x04 = 0x05, and an empty list gives 0.
                                for (int i = 0; i < frmHot.SpecialKeyCodeList.Count; i++)
                                {
                                    special = (byte)(special | Convert.ToByte(frmHot.SpecialKeyCodeList[i], 16));
                                }
                                DeviceData.KeyBtnList[Index].SettingMacro = new byte[] { (byte)KeyFrom.Macro, special, normal };
                            });
                            break;
                        // Every other function, 43 included, calls LeftCount and then stores
                        // FuctionID in Setting on the background thread.
                        default:
                            LeftCount();
                            DeviceData.KeyBtnList[Index].Setting = FuctionID;
                            break;
                    }
                    // Runs after the switch has finished. The Invoke branches block until their
                    // UI-thread write completes, so the command follows the stored setting.
                    Cmd.SettingButton(DeviceData.ProfileIndex);


                }
            });

            th.Start();
            this.Close();
        }

        /// <summary>
        /// 检测确定鼠标左键数量
        /// </summary>
        private void LeftCount()
        {

            // Reads the entry's current ID, so it must run before that ID is overwritten.
            // ResetButton calls it before setting ID to 0. It decrements
            // DeviceData.LeftButtonCount only when the entry being replaced has ID 1.
            if (DeviceData.KeyBtnList[Index].ID == 1)
            {
                DeviceData.LeftButtonCount--;
            }
        }

        /// <summary>
        /// Any ticked radio button becomes the pending function and allows confirming.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            FuctionID = Convert.ToInt16((sender as RadioButton).Tag);
            btnLogin.IsEnabled = true;
        }

        #region 恢复到默认功能
        //恢复到默认功能
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // Reset and the device command run off the UI thread, in that order, while the window
            // closes right away.
            Thread th = new Thread(() =>
            {
                ResetButton();
                Cmd.SettingButton(DeviceData.ProfileIndex);
            });
            th.Start();
            this.Close();
        }
        /// <summary>
        /// Clears ID to 0 after LeftCount and marks the entry not set. Indexes 144 to 150 get
        /// Setting 1 to 7, Index minus 143, so 146 gives 3. Every other index takes its
        /// SettingMacro bytes from FunctionClass.ResetKeyData at the same position.
        /// </summary>
        private void ResetButton()
        {
            LeftCount();
            DeviceData.KeyBtnList[Index].ID = 0;
            switch (Index)
            {
                case 144:
                    DeviceData.KeyBtnList[Index].Setting = 1;
                    DeviceData.KeyBtnList[Index].IsSet = false;
                    break;
                case 145:
                    DeviceData.KeyBtnList[Index].Setting = 2;
                    DeviceData.KeyBtnList[Index].IsSet = false;
                    break;
                case 146:
                    DeviceData.KeyBtnList[Index].Setting = 3;
                    DeviceData.KeyBtnList[Index].IsSet = false;
                    break;
                case 147:
                    DeviceData.KeyBtnList[Index].Setting = 4;
                    DeviceData.KeyBtnList[Index].IsSet = false;
                    break;
                case 148:
                    DeviceData.KeyBtnList[Index].Setting = 5;
                    DeviceData.KeyBtnList[Index].IsSet = false;
                    break;
                case 149:
                    DeviceData.KeyBtnList[Index].Setting = 6;
                    DeviceData.KeyBtnList[Index].IsSet = false;
                    break;
                case 150:
                    DeviceData.KeyBtnList[Index].Setting = 7;
                    DeviceData.KeyBtnList[Index].IsSet = false;
                    break;
                default:
                    DeviceData.KeyBtnList[Index].SettingMacro = FunctionClass.ResetKeyData[Index].data;
                    DeviceData.KeyBtnList[Index].IsSet = false;
                    break;
            }
        }
        #endregion

        #region 快捷键设置

        /// <summary>
        /// 选择宏
        /// </summary>
        private void btnMacro_Click(object sender, RoutedEventArgs e)
        {
            // If the entry's KeyData starts with KeyFrom.MySelf, byte 1 is passed so the list
            // opens on that macro; otherwise the list opens with no preselection.
            FrmMacroList frmMacroList = null;

            if (DeviceData.KeyBtnList[Index].KeyData[0] == (byte)KeyFrom.MySelf)
            {
                frmMacroList = new FrmMacroList(DeviceData.KeyBtnList[Index].KeyData[1]);
            }
            else
            {
                frmMacroList = new FrmMacroList();
            }

            frmMacroList.Owner = this;
            frmMacroList.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (frmMacroList.ShowDialog() == true)
            {
                btnMacro.Tag = frmMacroList.myCurrentMacro.MacroID;
                btnMacro.Content = frmMacroList.myCurrentMacro.MacroName;
                // sender is normally the macro button, so the ?? falls back to btnSelectMacro's
                // Tag, which supplies the macro function ID. Confirm is enabled even when the
                // dialog is cancelled.
                FuctionID = Convert.ToInt16((sender as RadioButton ?? btnSelectMacro).Tag);
            }
            btnLogin.IsEnabled = true;
        }

        /// <summary>
        /// 快捷键设置 
        /// </summary>
        private void btnhot_Click(object sender, RoutedEventArgs e)
        {
            // Existing key data is handed to FrmHot only when the pending function is already the
            // hot-key type and KeyData[0] is KeyFrom.Macro; otherwise the dialog starts empty.
            if (FuctionID == (int)KeyFunctionType.HotKeyEdit && DeviceData.KeyBtnList[Index].KeyData[0] == (byte)KeyFrom.Macro)
            {
                byte[] data = DeviceData.KeyBtnList[Index].KeyData;
                frmHot = new FrmHot(data);
            }
            else
            {
                frmHot = new FrmHot();
            }

            frmHot.Owner = this;
            frmHot.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            if (frmHot.ShowDialog() == true)
            {
                // On OK the pending function comes from the sender's Tag. Confirm is enabled
                // whatever the dialog returns.
                FuctionID = Convert.ToInt16((sender as RadioButton).Tag);
            }
            btnLogin.IsEnabled = true;
        }
        #endregion

        /// <summary>
        /// 本按键被卸载
        /// </summary>
        private void btnDisable_Click(object sender, RoutedEventArgs e)
        {
            // This handler already runs on the UI thread, so Invoke runs the block synchronously.
            // The setting is 0 before Cmd.SettingButton is called, and the command runs on the UI
            // thread before the window closes.
            this.Dispatcher.Invoke(() =>
            {
                LeftCount();
                FuctionID = 0;
                DeviceData.KeyBtnList[Index].Setting = FuctionID;
            });
            Cmd.SettingButton(DeviceData.ProfileIndex);
            this.Close();
        }

        #region 其他
        /// <summary>
        /// Marking the press handled stops it from bubbling further, such as to the window's drag
        /// handler.
        /// </summary>
        private void btnIn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        #endregion

        #region 顶部按钮
        private void btnMin_click(object sender, EventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void btnClose_click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
    }
}
