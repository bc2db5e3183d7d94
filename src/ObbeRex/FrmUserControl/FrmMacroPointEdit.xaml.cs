/*
 * Shows a dialog for editing one macro mouse point, where the user picks relative or absolute with
 * two radio buttons and types X and Y. On confirm, the choice and the parsed coordinates go into
 * the public fields PointType, X and Y and the dialog closes with a true result, so a caller
 * should read those fields only after ShowDialog returns true. The text boxes accept only typed
 * digits. In English the labels are bound to language data and the radio buttons are widened.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using ObbeRex.Entity;
using BrivoLor;
using BrivoLor.Help;

namespace ObbeRex.FrmUserControl
{
  /// <summary>
  /// FrmMacroPointEdit.xaml 的交互逻辑
  /// </summary>
  public partial class FrmMacroPointEdit
  {
    /// <summary>
    /// Holds the EmPOINTTYPE value as an int and is set on every confirm attempt, even one whose
    /// coordinates then fail to parse.
    /// </summary>
    public int PointType;
    /// <summary>
    /// X and Y are written only after both boxes parse as short, so they always fit in -32768 to
    /// 32767.
    /// </summary>
    public int X;
    public int Y;

    public FrmMacroPointEdit()
    {
      InitializeComponent();
      FontSetting();
      FontSyleSetting();
    }

    public void FontSetting()
    {
      var lang = DeviceData.DefaultLan;
      if (lang == "English")
      {
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "MenubtnCancel", btnOut, 
            System.Windows.Controls.ContentControl.ContentProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Relative", rbXianDuiPoint, System.Windows.Controls.ContentControl.ContentProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "Absolute", rbJDuiPoint, System.Windows.Controls.ContentControl.ContentProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "EditMacro", labTitle, System.Windows.Controls.TextBlock.TextProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", btnOut, System.Windows.Controls.Button.FontFamilyProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", rbXianDuiPoint, System.Windows.Controls.CheckBox.FontFamilyProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", rbJDuiPoint, System.Windows.Controls.CheckBox.FontFamilyProperty);
        BindingDataManager.BindMouseLightData(MainWindow.myCurrentLang, "FontFamilyStyle", labTitle, System.Windows.Controls.TextBlock.FontFamilyProperty);
      }
    }

    public void FontSyleSetting()
    {

      var lang = DeviceData.DefaultLan;
      if (lang == "English")
      {
        rbXianDuiPoint.Width = 140;
        rbJDuiPoint.Width = 145;
        rbXianDuiPoint.Margin = new Thickness(5, 0, 0, 0);
      }
    }

    private void btnOK_Click(object sender, RoutedEventArgs e)
    {
      var s = (sender as System.Windows.Controls.Button).Tag.ToString();
      // The clicked button's Tag selects the action: "0" confirms, "1" cancels, and any other tag
      // does nothing.
      switch (s)
      {
        case "0":
          if (rbXianDuiPoint.IsChecked == true)
            PointType = (int)EmPOINTTYPE.POINT_TYPE_RELATIVE;
          else
            PointType = (int)EmPOINTTYPE.POINT_TYPE_ABSOLUTE;
          // Empty text and values above 32767, such as "40000", keep the dialog open.
          short x, y;
          if (!short.TryParse(tb_Xpoint.Text, out x) || !short.TryParse(tb_Ypoint.Text, out y))
            break;
          X = x;
          Y = y;
          DialogResult = true;
          Close();
          break;
        case "1":
          Close();
          break;
      }
    }

    //限制文本输入框只能输入数字
    private void tb_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      // Any run of non-digit characters matches, and marking the event handled drops that input,
      // so typing "7" passes but "-" or "." is rejected.
      var re = new Regex("[^0-9]+");
      e.Handled = re.IsMatch(e.Text);
    }

    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      DragMove();
    }
  }
}
