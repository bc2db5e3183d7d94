/*
 * Code-behind for a dialog laid out like the profile dialog, with a title, a message and a button.
 * It binds English text from the Rs-prefixed keys and a shared font only when the language is
 * "English". It can be dragged, and it closes with or without setting DialogResult to true.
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
    /// FrmResultShow.xaml 的互動邏輯
    /// </summary>
    public partial class FrmResultShow : Window
    {
        public FrmResultShow()
        {
            InitializeComponent();

            this.FontSetting();
        }

        /// <summary>
        /// Any language other than "English", for example the default "Japanese", skips every
        /// binding and keeps the text from XAML.
        /// </summary>
        public void FontSetting()
        {
            string currentlan = DeviceData.DefaultLan;
            if (currentlan == "English")
            {
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "RsTitle", this.labTitle, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "RslabShow", this.labShow, TextBlock.TextProperty);
                // This uses the same MenubtnCancel key as the profile dialog, so both buttons show
                // the same English caption.
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenubtnCancel", this.btnOut, ContentControl.ContentProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", this.labTitle, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", this.labShow, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", this.btnOut, Control.FontFamilyProperty);
            }
        }

        private void btnOut1_Click(object sender, RoutedEventArgs e)
        {
            // This is valid only when the window was shown with ShowDialog, because WPF throws for
            // a modeless window.
            this.DialogResult = true;
            this.Close();
        }

        private void btnOut_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, and this handler runs only on a
            // left-button press.
            this.DragMove();
        }

        private void btnClose_click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Handling the press here keeps it from reaching the window's drag handler, so a click on
        /// the close button never moves the window.
        /// </summary>
        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true; //取消事件傳遞
        }
    }
}
