/*
 * Shows a draggable window asking whether to overwrite a named macro. The constructor that takes
 * MacroName runs FontSetting before filling labShow, so in English the prompt comes from the
 * language data instead of the built-in str. Every '#' in that prompt is then replaced by the
 * macro name. The confirm button closes with a true dialog result, and the other buttons close
 * without one.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ObbeRex.Entity;
using BrivoLor;
using BrivoLor.Help;

namespace ObbeRex.FrmUserControl
{
  /// <summary>
  /// FrmMacroCopyShow.xaml 的交互逻辑
  /// </summary>
  public partial class FrmMacroCopyShow
  {
    /// <summary>
    /// Prompt template in which each '#' marks where the macro name goes: for MacroName "Fire" the
    /// label shows this text with "Fire" in place of '#'.
    /// </summary>
    public string str = "'#' に上書きしますか?";

    /// <summary>
    /// Leaves labShow and the language bindings as the markup sets them, because FontSetting is not
    /// called here.
    /// </summary>
    public FrmMacroCopyShow()
    {
      InitializeComponent();
    }

    public void FontSetting()
    {
      var lang = DeviceData.DefaultLan;
      if (lang == "English")
      {
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "SaveMacroTitle", labTitle,
            System.Windows.Controls.TextBlock.TextProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenubtnCancel", btnOut, 
            System.Windows.Controls.ContentControl.ContentProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labTitle, System.Windows.Controls.TextBlock.FontFamilyProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnOut, System.Windows.Controls.Button.FontFamilyProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labShow, System.Windows.Controls.Button.FontFamilyProperty);
        str = MainWindow.myCurrentLang.SaveMacroShow;
      }
    }

    public FrmMacroCopyShow(string MacroName)
    {
      InitializeComponent();
      FontSetting();
      labShow.Text = str.Replace("#", MacroName);
    }

    private void btnOut1_Click(object sender, RoutedEventArgs e)
    {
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
