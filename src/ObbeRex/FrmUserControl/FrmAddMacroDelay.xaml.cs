/*
 * Shows a small dialog for entering a macro wait time in a text box, and returns the parsed number
 * in Delay with DialogResult true. It works in two modes. When built with a list, OK checks the
 * selected event and the one after it before accepting. When built with an existing time, IsType
 * is set and OK requires at least 10. Typing and Enter filter the box to digits and pull the value
 * into range: below 1 becomes 10 and above 65535 becomes 65535. The cancel paths close without
 * setting Delay.
 */
using ObbeRex.Entity;
using ObbeRex.UserControl;
using BrivoLor.Help;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObbeRex.FrmUserControl
{
    /// <summary>
    /// FrmAddMacroDelay.xaml 的交互逻辑
    /// </summary>
    public partial class FrmAddMacroDelay : Window
    {
        /// <summary>
        /// The macro event list that OK reads in list mode. It is null in the time constructor,
        /// where OK never touches it.
        /// </summary>
        public ItemDragAndDropListBox list;
        /// <summary>
        /// Written by OK's TryParse. The caller should read it only after a true DialogResult,
        /// because a rejected value may already have been stored here.
        /// </summary>
        public int Delay;
        /// <summary>
        /// True only when built from an existing time. It makes OK use the minimum-10 check instead
        /// of the list check.
        /// </summary>
        private bool IsType;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_list">宏事件列表</param>
        /// <param name="Index">当前索引</param>
        public FrmAddMacroDelay(ItemDragAndDropListBox _list, int Index)
        {
            InitializeComponent();
            FontSetting();
            list = _list;
            // Selecting the text before focusing means the first keystroke replaces the whole
            // value.
            this.txtDelay.SelectAll();
            this.txtDelay.Focus();
        }
        public FrmAddMacroDelay(int Time)
        {
            InitializeComponent();
            FontSetting();
            // Prefills the box with the current time so editing starts from it; for example, 250
            // shows as "250", fully selected.
            this.txtDelay.Text = Time.ToString();
            IsType = true;
            this.txtDelay.SelectAll();
            this.txtDelay.Focus();
        }




        /// <summary>
        /// 更换语言处理函数
        /// </summary>
        public void FontSetting()
        {
            string defaultLanguage = DeviceData.DefaultLan;
            switch (defaultLanguage)
            {
                case "Chinese":
                    break;
                case "English":
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "EditMacro", this.labTitle, TextBlock.TextProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "Wait", this.labDelay, TextBlock.TextProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "MenubtnCancel", this.btnOut, ContentControl.ContentProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.labTitle, TextBlock.FontFamilyProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.labDelay, TextBlock.FontFamilyProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.btnOut, Control.FontFamilyProperty);
                    break;
                case "Japanese":
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "Wait", this.labDelay, TextBlock.TextProperty);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.txtDelay.Text.Length > 0)
                {
                    if (!IsType)
                    {
                        // Both the selected item and the one after it are read. The value is
                        // accepted only if neither has EventType 1; otherwise the window stays
                        // open with no result.
                        LayerItem curr = (LayerItem)list.Items[list.SelectedIndex];
                        LayerItem next = (LayerItem)list.Items[list.SelectedIndex + 1];
                        //不能添加两个等待时间
                        if (curr.EventType != 1 && next.EventType != 1)
                        {

                            // List mode applies no minimum of 10 here. Only the typing and Enter
                            // filters bound the value.
                            if (Int32.TryParse(this.txtDelay.Text, out this.Delay))
                            {
                                this.DialogResult = true;
                            }
                        }
                    }
                    else
                    {

                        if (Int32.TryParse(this.txtDelay.Text, out this.Delay))
                        {
                            // For example, "5" parses to Delay = 5 and fails this check, so the
                            // box is reset to "10". The window stays open, and a second OK then
                            // accepts 10.
                            if (Delay >= 10)
                            {
                                this.DialogResult = true;
                            }
                            else
                            {
                                this.txtDelay.Text = "10";
                            }
                        }
                    }
                    // Both modes reach this check. A rejected value leaves DialogResult unset, so
                    // the window stays open for another try.
                    if (this.DialogResult == true)
                    {
                        this.Close();

                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOut_Click(object sender, RoutedEventArgs e)
        {
            // Cancel still lifts a value under 10 to "10", but leaves Delay and DialogResult
            // unset. Text that isn't a number is left as it is.
            int value;
            if (Int32.TryParse(this.txtDelay.Text, out value))
            {
                if (value < 10)
                {
                    this.txtDelay.Text = "10";
                }
            }
            this.Close();
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled keeps it from reaching Window_MouseLeftButtonDown, so
            // clicking the close button doesn't start a drag.
            e.Handled = true;
        }

        /// <summary>
        /// Closes without looking at the text, unlike the RoutedEventArgs overload, so a value
        /// under 10 is left as typed.
        /// </summary>
        private void btnOut_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// //拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Matches any run of non-digits, so input holding one is dropped outright before any
            // range check.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
            if (e.Handled)
            {
                return;
            }
            // The typed text replaces the selection at the caret. For example, "6553" plus "6"
            // gives 65536, which is clamped to "65535", and a lone "0" becomes "10". Text that
            // doesn't parse, such as one holding a space, is not checked.
            string str = this.txtDelay.Text.Remove(this.txtDelay.SelectionStart, this.txtDelay.SelectionLength).Insert(this.txtDelay.SelectionStart, e.Text);
            int value;
            if (!Int32.TryParse(str, out value))
            {
                return;
            }
            if (value < 1)
            {
                // The box is rewritten directly and the keystroke is swallowed, so the typed
                // character isn't added on top of the replacement. SelectAll lets the next digit
                // overwrite it.
                this.txtDelay.Text = "10";
                e.Handled = true;
                this.txtDelay.SelectAll();
                return;
            }
            if (value > 65535)
            {
                this.txtDelay.Text = "65535";
                e.Handled = true;
                this.txtDelay.SelectAll();
            }


        }

        private void txtDelay_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies the same bounds to the whole text. MaxLength 5 keeps digit-only text
            // within int range; text that doesn't parse is not checked.
            int value;
            // Other keys pass through unchanged, and Enter with an in-range value is left
            // unhandled.
            if (e.Key == Key.Return && Int32.TryParse(this.txtDelay.Text, out value))
            {
                if (value < 1)
                {
                    this.txtDelay.Text = "10";
                    e.Handled = true;
                    this.txtDelay.SelectAll();
                    return;
                }
                if (value > 65535)
                {
                    this.txtDelay.Text = "65535";
                    e.Handled = true;
                    this.txtDelay.SelectAll();
                }
            }
        }
    }
}
