using ObbeRex.Entity;
using BrivoLor.Help;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObbeRex.FrmUserControl
{
    /// <summary>
    /// Asks for a macro's name. The name holds at most 15 characters, as many as the device's
    /// name block (Cmd.Changecode) can take.
    /// </summary>
    public partial class FrmCreateMacroName : Window
    {
        /// <summary>
        /// The name entered, set when OK closes the dialog.
        /// </summary>
        public string MacroName;

        /// <summary>
        /// Names a new macro.
        /// </summary>
        public FrmCreateMacroName()
        {
            InitializeComponent();
            FontSetting();
        }

        /// <summary>
        /// Renames a macro, starting from its current name.
        /// </summary>
        public FrmCreateMacroName(string MacroName) : this()
        {
            this.txtName.Text = MacroName;
            this.txtName.SelectAll();
        }

        public void FontSetting()
        {
            if (DeviceData.DefaultLan == "English")
            {
                BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "SaveMacroTitle", this.labTitle, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "Entermacroname", this.labShow, TextBlock.TextProperty);
                BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "MenubtnCancel", this.btnOut, ContentControl.ContentProperty);
                BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.labTitle, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.labShow, TextBlock.FontFamilyProperty);
                BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.btnOut, Control.FontFamilyProperty);
            }
        }

        /// <summary>
        /// OK with an empty name keeps the dialog open.
        /// </summary>
        private void btnOut1_Click(object sender, RoutedEventArgs e)
        {
            string name = this.txtName.Text.Trim();
            if (name.Length == 0)
            {
                this.txtName.Focus();
                return;
            }
            MacroName = name;
            DialogResult = true;
            Close();
        }

        private void btnOut_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void btnClose_click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
