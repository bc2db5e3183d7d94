/*
 * Describes one macro slot in a list and carries its recorded data. Setting MacroID switches
 * between an "add" placeholder and the name label, and MacroSize turns a numeric string into a "N
 * bytes" caption. MacroDatas holds either a LayerItem collection or a private copy of raw bytes,
 * depending on which constructor built it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using BrivoLor.FrmMouse;
using System.Collections.ObjectModel;
namespace ObbeRex.Entity
{
    public class Macro : INotifyPropertyChanged
    {
        /// <summary>
        /// Both labels start as Visibility.Visible, the enum's zero value, until MacroID is first
        /// set, since the field initializer does not run the setter.
        /// </summary>
        private Visibility labName;
        private Visibility labAdd;
        private int number;
        private string macroSize = "0";
        /// <summary>
        /// SurplusMacroSzie raises no change notification, and neither do the public fields
        /// MacroProfileIndex and RecordType.
        /// </summary>
        private int surplusMacroSzie = 0;
        public int MacroProfileIndex = 0;
        private string macroName;
        private int macroID = 0;
        private int macroType;
        private bool delayType;
        private bool isNewMacro=false;
        public FrmMacro.RecordSetting RecordType=FrmMacro.RecordSetting.FileSizePriority;
        public int Number
        {
            get { return number; }
            set
            {
                number = value;
                this.OnPropertyChanged("Number");
            }
        }
        public string MacroSize
        {
            get { return macroSize; }
            set
            {
                macroSize = value;
                // The incoming value must be an integer string, such as "100", which becomes "100
                // bytes". Because the getter returns that formatted text, assigning MacroSize back
                // to itself would throw a FormatException.
                int size = Convert.ToInt32(macroSize);

                // A reported size of 255 is shown as 256, so "255" becomes "256 bytes".
                if (size == 255)
                {
                    size = 256;
                }
                macroSize = size.ToString() + " bytes";
                this.OnPropertyChanged("MacroSize");
            }
        }
        public int SurplusMacroSzie
        {
            get { return surplusMacroSzie; }
            set
            {
                surplusMacroSzie = value;
            }
        }
        public string MacroName
        {
            get { return macroName; }
            set
            {
                macroName = value;
                this.OnPropertyChanged("MacroName");
            }
        }
        public int MacroID
        {
            get { return macroID; }
            set
            {
                macroID = value;
                // Zero marks an empty slot, which shows the add label and collapses the name. Any
                // other ID hides the add label with Hidden, so it still takes up layout space, and
                // shows the name.
                if (macroID == 0)
                {
                    LabAdd = Visibility.Visible;
                    LabName = Visibility.Collapsed;
                }
                else
                {
                    LabAdd = Visibility.Hidden;
                    LabName = Visibility.Visible;
                }
                this.OnPropertyChanged("MacroID");
            }
        }

        public int MacroType
        {
            get { return macroType; }
            set
            {
                macroType = value;
                this.OnPropertyChanged("MacroType");
            }
        }
        public bool DelayType
        {
            get { return delayType; }
            set
            {
                delayType = value; this.OnPropertyChanged("DelayType");
            }
        }

        public bool IsNewMacro
        {
            get { return isNewMacro; }
            set { isNewMacro = value; this.OnPropertyChanged("IsNewMacro"); }
        }

        public MacroDatas MacroItemData { get; set; }

        #region 修改

        public Visibility LabName
        {
            get { return labName; }
            set
            {
                labName = value;
                this.OnPropertyChanged("LabName");
            }
        }
        public Visibility LabAdd
        {
            get { return labAdd; }
            set
            {
                labAdd = value;
                this.OnPropertyChanged("LabAdd");
            }
        }
        #endregion

        #region 属性改变
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
    public class MacroDatas
    {
        public ObservableCollection<LayerItem> MacroLayers;
        public List<byte> MacroTemp;
        public MacroDatas() { }
        /// <summary>
        /// Keeps a reference to the caller's collection rather than a copy, and leaves MacroTemp
        /// null.
        /// </summary>
        public MacroDatas(System.Collections.ObjectModel.ObservableCollection<LayerItem> _MacroLayers)
        {
            MacroLayers = _MacroLayers;
        }
        /// <summary>
        /// Copies the bytes one by one, so later changes to the caller's list do not affect this
        /// object. MacroLayers stays null, and a null argument throws at .Count.
        /// </summary>
        public MacroDatas(List<byte> _MacroTemp)
        {
            MacroTemp = new List<byte>();
            for (int i = 0; i < _MacroTemp.Count; i++)
            {
                MacroTemp.Add(_MacroTemp[i]);
            }
        }
    }
}
