/*
 * Code-behind for a small dialog with a title, a message and a button. When DeviceData.DefaultLan
 * is "English", the text and fonts come from MainWindow.myCurrentLang. The window can be dragged
 * by the mouse, and it closes either with DialogResult set to true or without setting it.
 */
using BrivoLor;
using BrivoLor.Help;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ObbeRex.Entity;

namespace ObbeRex.FrmUserControl
{
    /// <summary>
    /// FrmProfileIn.xaml 的互動邏輯
    /// </summary>
    public partial class FrmProfileIn : Window
    {
        public FrmProfileIn()
        {
            InitializeComponent();

            this.FontSetting();
        }

        /// <summary>
        /// The comparison is case-sensitive, so any value other than exactly "English" keeps the
        /// XAML text and fonts.
        /// </summary>
        public void FontSetting() 
        {
            string currentlan = DeviceData.DefaultLan;
            if (currentlan == "English") 
            {
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "PrTitle", this.labTitle, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "PrlabShow", this.labShow, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenubtnCancel", this.btnOut, ContentControl.ContentProperty);
                // The same FontFamilyStyle key is bound to all three controls, so the English font
                // matches across them.
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", this.labTitle, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", this.labShow, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", this.btnOut, Control.FontFamilyProperty);
            }
        }

        private void btnOut1_Click(object sender, RoutedEventArgs e)
        {
            // WPF allows DialogResult to be set only on a window opened with ShowDialog and throws
            // InvalidOperationException otherwise.
            this.DialogResult = true;
            this.Close();
        }

        private void btnOut_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be held down, which is the case inside this
            // MouseLeftButtonDown handler.
            this.DragMove();
        }

        private void btnClose_click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Marking the press handled stops it from bubbling to Window_MouseLeftButtonDown, so
        /// pressing the close button does not start a window drag.
        /// </summary>
        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true; //取消事件傳遞
        }
    }
}
