/*
 * Shows a dialog that lists the shared macro names from DeviceData.MacroNameList so the user can
 * pick one. Both constructors run InitializeComponent first, then fill the list, then apply the
 * bindings for the language setting. The int constructor stores MacroID before the list is filled,
 * so the matching macro is preselected. Pressing Apply with a selection stores that macro in
 * myCurrentMacro and sets DialogResult to true, which tells the caller to read it. Cancel closes
 * with no result.
 */
using ObbeRex.Entity;
using BrivoLor.Help;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObbeRex.FrmMouse
{
    /// <summary>
    /// FrmMacroList.xaml 的交互逻辑
    /// </summary>
    public partial class FrmMacroList : Window
    {

        /// <summary>
        /// Zero or less means no macro is preselected. A positive value is matched against
        /// Macro.MacroID when the list is filled.
        /// </summary>
        public int MacroID = 0;
        /// <summary>
        /// Set only by Apply. It stays null if the dialog closes any other way.
        /// </summary>
        public Macro myCurrentMacro;

        public FrmMacroList()
        {
            InitializeComponent();
            InitMacroNameControl();
            FontSetting();
        }
        /// <summary>
        /// 更换语言处理函数
        /// </summary>
        public void FontSetting()
        {
            string defaultLanguage = DeviceData.DefaultLan;
            // Only English swaps in bound text and fonts. Chinese, Japanese and any other value
            // keep what the XAML declares.
            switch (defaultLanguage)
            {
                case "Chinese":
                    break;
                case "English":
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "SaveMacro", this.labTitle, TextBlock.TextProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "MacroRegistration", this.btnApply, ContentControl.ContentProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "MenubtnCancel", this.btnClose, ContentControl.ContentProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.btnApply, Control.FontFamilyProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.labTitle, TextBlock.FontFamilyProperty);
                    BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.btnClose, Control.FontFamilyProperty);
                    break;
                case "Japanese":
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 当前需要选中的索引
        /// </summary>
        /// <param name="_MacroID"></param>
        public FrmMacroList(int _MacroID)
        {
            InitializeComponent();
            // This must be set before InitMacroNameControl. In the other order the preselection
            // loop would see 0 and select nothing.
            MacroID = _MacroID;
            InitMacroNameControl();
            FontSetting();
        }
        /// <summary>
        /// 显示宏名称列表
        /// </summary>
        public void InitMacroNameControl()
        {
            MyMacroNameList.ItemsSource = DeviceData.MacroNameList;

            if (MacroID > 0)
            {
                foreach (Macro item in MyMacroNameList.Items)
                {
                    // The first macro whose ID matches is selected and the search stops, so a
                    // duplicate ID later in the list is never chosen.
                    if (item.MacroID == MacroID)
                    {
                        MyMacroNameList.SelectedItem = item;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 选择宏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected the click is ignored and the window stays open.
            if (MyMacroNameList.SelectedItem != null)
            {
                myCurrentMacro = MyMacroNameList.SelectedItem as Macro;
                DialogResult = true;
                Close();
            }
        }/// <summary>
        /// //拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

    }
}
