/*
 * Shows a draggable tip window whose single label, labShow, can be rewritten at any time through
 * UpdateShowTxt. When the default language is English, the constructor also binds that label's
 * text and font family to the current language data. Its buttons only close the window, and one of
 * them first sets a true dialog result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ObbeRex.Entity;
using BrivoLor;
using BrivoLor.Help;

namespace ObbeRex.FrmUserControl
{
  /// <summary>
  /// FrmLeftButtonTip.xaml 的交互逻辑
  /// </summary>
  public partial class FrmLeftButtonTip
  {
    public FrmLeftButtonTip()
    {
      InitializeComponent();
      FontSetting();
    }

    public void FontSetting()
    {
      var lang = DeviceData.DefaultLan;
      if (lang == "English")
      {
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "LeftlabShow", labShow, TextBlock.TextProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labShow, TextBlock.FontFamilyProperty);
      }
    }

    public void UpdateShowTxt(string txt)
    {
      labShow.Text = txt;
    }

    private void btnOut1_Click(object sender, RoutedEventArgs e)
    {
      // Setting DialogResult first makes ShowDialog return true to whoever opened the window.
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
