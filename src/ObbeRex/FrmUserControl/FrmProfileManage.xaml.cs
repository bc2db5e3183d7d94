/*
 * Manages the current profile by exporting it to a .Profile file, importing one into the device,
 * or resetting it. Export is a request-and-reply loop. MyGetMacroDataList asks the device for the
 * macro at GetMacroIndex, and OutMacroDatalist_Events handles each reply, keeps the macro if it
 * belongs to the current profile, then asks for the next one. After the last macro, the key list
 * and the collected macros are written to the file. Import and reset do their device work inside
 * WaitingBox.Show and then raise ResetBindDatalist_Event.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ObbeRex.Entity;
using BrivoLor;
using BrivoLor.Help;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Data.SQLite;

namespace ObbeRex.FrmUserControl
{
  /// <summary>
  /// FrmProfileManage.xaml 的交互逻辑
  /// </summary>
  public partial class FrmProfileManage
  {
    /// <summary>
    /// Target file of the export in progress, set just before the macro loop starts and read when
    /// it ends.
    /// </summary>
    public string path = "";
    public ObservableCollection<Macro> OutMacroNameList = new ObservableCollection<Macro>();
    /// <summary>
    /// Cursor into DeviceData.MacroNameList shared by MyGetMacroDataList and the reply handler, and
    /// it must be reset to 0 before a new export.
    /// </summary>
    public int GetMacroIndex;
    public FrmProfileManage()
    {
      InitializeComponent();
      FontSetting();
      // Subscribed here and removed in Window_Closing, so replies stop reaching this window once
      // it closes.
      DeviceData.MyHID.OutMacroDatalist_Event += OutMacroDatalist_Events;
    }

    public void FontSetting()
    {
      var lang = DeviceData.DefaultLan;
      if (lang == "English")
      {
        BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "Management", labTitle, System.Windows.Controls.TextBlock.TextProperty);
        BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "ExportFile", btnOut, System.Windows.Controls.ContentControl.ContentProperty);
        BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "ReadFile", btnInput, System.Windows.Controls.ContentControl.ContentProperty);
        BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "Reset", btnReset, System.Windows.Controls.ContentControl.ContentProperty);
        BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", labTitle, System.Windows.Controls.TextBlock.FontFamilyProperty);
        BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", btnOut, System.Windows.Controls.Button.FontFamilyProperty);
        BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", btnInput, System.Windows.Controls.Button.FontFamilyProperty);
        BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", btnReset, System.Windows.Controls.Button.FontFamilyProperty);
      }
    }

    public event ResetBindDatalist ResetBindDatalist_Event;

    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      DragMove();
    }

    /// <summary>
    /// temp[0] holds the macro type and temp[1] its profile index. Entries whose MacroID is 0 or
    /// less, or whose reply names another profile, are not exported. The cursor advances on every
    /// reply, kept or not, so the loop moves one macro per reply.
    /// </summary>
    private void OutMacroDatalist_Events(List<byte> temp, int CurrentMacroSize)
    {
      if (DeviceData.ProfileIndex == temp[1]&& DeviceData.MacroNameList[GetMacroIndex].MacroID>0)
      {
        Macro macro = DeviceData.MacroNameList[GetMacroIndex];
        macro.MacroType = temp[0];
        macro.MacroProfileIndex = temp[1];
        // Free space out of 256, so a macro using 40 leaves 216.
        macro.SurplusMacroSzie = 256 - CurrentMacroSize;
        macro.MacroItemData = new MacroDatas(temp);
        OutMacroNameList.Add(macro);
      }
      GetMacroIndex++;
      MyGetMacroDataList();
    }

    private void btnOut_Click(object sender, RoutedEventArgs e)
    {
      SaveFileDialog savefile = new SaveFileDialog();
      savefile.Filter = "Profile files (*.Profile) | *.Profile";
      savefile.RestoreDirectory = true;
      bool? result = savefile.ShowDialog();
      if (result == true)
      {
        // Clearing the results and the cursor lets a new export start from the first macro instead
        // of adding to an earlier run.
        OutMacroNameList.Clear();
        GetMacroIndex = 0;
        path = savefile.FileName;
        MyGetMacroDataList();
      }
    }

    /// <summary>
    /// With an empty MacroNameList, the profile is written at once with no macros.
    /// </summary>
    public void MyGetMacroDataList()
    {
      if (GetMacroIndex < DeviceData.MacroNameList.Count)
      {
        Cmd.GetMacroData(DeviceData.MacroNameList[GetMacroIndex].MacroID);
      }
      else
      {
        Profile c = new Profile();
        c.KeyBtnList = DeviceData.KeyBtnList;
        c.MacroNameList = OutMacroNameList;
        c.KBType = DeviceData.MyHID.CurrentKeyboardType;
        SQLManage.CreateConfigXML(path, c);
      }
    }

    private void btnInput_Click(object sender, RoutedEventArgs e)
    {
      OpenFileDialog fileDialog = new OpenFileDialog();
      fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
      fileDialog.Filter = "Profile files (*.Profile)|*.Profile|All files (*.*)|*.*";
      fileDialog.RestoreDirectory = true;
      bool? s = fileDialog.ShowDialog();
      if (s == true)
      {
        // The file is read only if FrmProfileIn also returns true, so cancelling either dialog
        // leaves the device untouched.
        FrmProfileIn d = new FrmProfileIn();
        d.Owner = this;
        d.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        s = d.ShowDialog();
        if (s == true)
        {
          try
          {
            DeviceData.CrrentDate = DateTime.Now.Ticks;

            var resultFile = fileDialog.FileName;
            WaitingBox.Show(() => {
              var tt = SQLManage.ReadDataBase(resultFile);

              // A file for another keyboard type returns here, so nothing is sent, the key list is
              // kept and no event is raised.
              if (tt.KBType != DeviceData.MyHID.CurrentKeyboardType)
              {
              return;
              }
              foreach (var m in tt.MacroNameList)
              {
                Cmd.PackMacro(m);
                Thread.Sleep(100);
              }

                ResetKeyBtnData(tt);
              ResetBindDatalist_Event(true);
             
            }, "");
            Close();
          }
          catch (Exception)
          {

          }
        }
      }
    }


    /// <summary>
    /// Empties DeviceData.KeyBtnList and the left-button count first, then adds new entries copying
    /// only Index and KeyData from the profile.
    /// </summary>
    public void ResetKeyBtnData(Profile P)
    {
      DeviceData.LeftButtonCount = 0;
      DeviceData.KeyBtnList.Clear();
      foreach (var item in P.KeyBtnList)
      {
        KeyButtonEntity kb = new KeyButtonEntity {
          Index = item.Index,
          KeyData = item.KeyData
        };
        DeviceData.KeyBtnList.Add(kb);
      }
    }

    private void btnClose_click(object sender, EventArgs e)
    {
      Close();
    }

    private void btnReset_Click(object sender, RoutedEventArgs e)
    {
      FrmResultShow d = new FrmResultShow();
      d.Owner = this;
      d.WindowStartupLocation = WindowStartupLocation.CenterOwner;
      var s = d.ShowDialog();
      if (s == true)
      {
        WaitingBox.Show(() => {
          Cmd.ResetProfile(DeviceData.ProfileIndex);
          Thread.Sleep(2000);        
          ResetBindDatalist_Event(false);
        }, "");
        Close();
      }
    }

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      DeviceData.MyHID.OutMacroDatalist_Event -= OutMacroDatalist_Events;
    }

    private void btnClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      e.Handled = true;
    }

    /// <summary>
    /// Raised with true after an import and with false after a reset.
    /// </summary>
    public delegate void ResetBindDatalist(bool isActionType);
  }
}
