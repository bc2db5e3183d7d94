/*
 * Shows a confirmation dialog before a macro is deleted, with the macro name placed into a message
 * template. The string constructor applies the language settings first, so for English the
 * template in del is swapped for the language resource before '#' is replaced with the name. The
 * confirm button sets DialogResult to true; every other way out closes with no true result.
 */
using ObbeRex.Entity;
using BrivoLor.Help;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObbeRex.FrmUserControl
{
    /// <summary>
    /// FrmDelMacroMsg.xaml 的交互逻辑
    /// </summary>
    public partial class FrmDelMacroMsg : Window
    {
        /// <summary>
        /// 显示信息
        /// </summary>
        public string del = "'#' を削除します。よろしいですか。";
        /// <summary>
        /// Neither FontSetting nor the message text is applied here, so labShow keeps whatever the
        /// XAML declares.
        /// </summary>
        public FrmDelMacroMsg()
        {
            InitializeComponent();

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
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "DeleteMacro", this.labTitle, TextBlock.TextProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "MenubtnCancel", this.btnOut, ContentControl.ContentProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.labTitle, TextBlock.FontFamilyProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.btnOut, Control.FontFamilyProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.labShow, Control.FontFamilyProperty);
                    // Replaces the default template. This takes effect only because the string
                    // constructor calls FontSetting before building labShow's text.
                    del = BrivoLor.MainWindow.myCurrentLang.delShow;
                    break;
                case "Japanese":
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="MacroName">宏名称</param>
        public FrmDelMacroMsg(string MacroName)
        {
            InitializeComponent();
            FontSetting();
            // Every '#' in the template becomes the name. For example, the name "M1" with the
            // default template gives "'M1' を削除します。よろしいですか。".
            this.labShow.Text = del.Replace("#", MacroName);
            // The second call repeats the bindings and reassigns del, which leaves labShow's text
            // as already set.
            FontSetting();
        }
        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOut1_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
        private void btnOut_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        private void btnClose_click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Keeps the press on the close button from reaching Window_MouseLeftButtonDown and
            // starting a drag.
            e.Handled = true;
        }
    }
}
