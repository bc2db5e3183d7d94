/*
 * Runs a WPF dialog for choosing a key combination of up to three modifier keys and one ordinary
 * key, optionally pre-filled from a byte array. Byte 1 is read as a bitmask over the hex Tags of
 * the modifier controls, and byte 2 is matched against the hex Tag of one non-modifier control in
 * gridCode. Selections are kept as Tag strings in SpecialKeyCodeList and NormalKeyCodeList, and
 * the click and check handlers hold each list to its cap. The byte-array constructor must call
 * AddRad before the two Show methods, because both use RadList to tell modifiers from ordinary
 * keys.
 */
using ObbeRex.Entity;
using Util.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ObbeRex.FrmUserControl
{
    /// <summary>
    /// FrmHot.xaml 的交互逻辑
    /// </summary>
    public partial class FrmHot : Window
    {
        /// <summary>
        /// Cap on selected modifiers, compared with SpecialKeyCodeList.Count before each add.
        /// </summary>
        public int SpecialKeyCodeMax = 3;
        /// <summary>
        /// Cap on selected ordinary keys, so at most one non-modifier can be selected.
        /// </summary>
        public int NormalKeyCodeMax = 1;
        public List<string> SpecialKeyCodeList = new List<string>();
        public List<string> NormalKeyCodeList = new List<string>();
        /// <summary>
        /// Modifier controls filled by AddRad; any HotKey not in this list counts as an ordinary
        /// key.
        /// </summary>
        public List<UserControl.HotKey> RadList = new List<UserControl.HotKey>();
        /// <summary>
        /// This constructor leaves RadList empty and preselects nothing.
        /// </summary>
        public FrmHot()
        {
            InitializeComponent();
            FontSetting();
        }

        /// <summary>
        /// Binds title, cancel text and fonts to language resources only when DeviceData.DefaultLan
        /// is "English"; otherwise the XAML values stay.
        /// </summary>
        public void FontSetting()
        {
            string CurrentLang = DeviceData.DefaultLan;
            if (CurrentLang == "English")
            {
                BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "SoftKeyboard", this.labTitle, TextBlock.TextProperty);
                BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "MenubtnCancel", this.btnOut, Button.ContentProperty);
                BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.btnOut1, Button.FontFamilyProperty);
                BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.labTitle, TextBlock.FontFamilyProperty);
                BrivoLor.Help.BindingDataManager.BindMouseLightData(BrivoLor.MainWindow.myCurrentLang, "FontFamilyStyle", this.btnOut, Button.FontFamilyProperty);
            }
        }
        /// <summary>
        /// temp needs at least three bytes, since indexes 1 and 2 are read.
        /// </summary>
        public FrmHot(byte[] temp)
        {
            InitializeComponent();
            FontSetting();
            AddRad();
            SpecialKeyCodeShow(temp);
            NormalKeyCodeShow(temp);
        }

        /// <summary>
        /// Every child of gridCode must be a HotKey, or the foreach cast throws; Tags are parsed as
        /// hex, so Tag "04" gives 4, and when that equals temp[2] the key is checked and the loop
        /// stops, selecting at most one.
        /// </summary>
        private void NormalKeyCodeShow(byte[] temp)
        {
            foreach (UserControl.HotKey item in this.gridCode.Children)
            {
                // Tag is compared as object, by reference, which matches because RadList holds the
                // same control instances as gridCode.
                if (!RadList.Exists(var => var.Tag == item.Tag) && item.Tag != null)
                {

                    int key = Convert.ToInt16(item.Tag.ToString(), 16);
                    if (temp[2] == key)
                    {
                        NormalKeyCodeList.Add(item.Tag.ToString());
                        item.IsChecked = true; 
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each modifier whose Tag bits are all set in temp[1] is checked; for example, temp[1] =
        /// 0x03 checks the controls tagged "01" and "02", and a Tag of "00" would always match.
        /// </summary>
        private void SpecialKeyCodeShow(byte[] temp)
        {
            foreach (UserControl.HotKey item in RadList)
            {
                int key = Convert.ToInt16(item.Tag.ToString(), 16);
                if ((temp[1] & key) == key)
                {
                    SpecialKeyCodeList.Add(item.Tag.ToString());
                    item.IsChecked = true;
                }
            }
        }

        public void AddRad()
        {
            RadList.Add(ckLCtrl);
            RadList.Add(ckLShift);
            RadList.Add(ckLWin);
            RadList.Add(ckLAlt);
            RadList.Add(ckRCtrl);
            RadList.Add(ckRShift);
            RadList.Add(ckRAlt);
        }
        private void btnClose_click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Adds the sender's Tag while under the modifier cap; otherwise the box is reverted to
        /// unchecked, so the list is unchanged.
        /// </summary>
        private void ckLShift_Checked(object sender, RoutedEventArgs e)
        {
            if (SpecialKeyCodeList.Count < SpecialKeyCodeMax)
            {
                CheckBox item = sender as CheckBox;
                SpecialKeyCodeList.Add(item.Tag.ToString());
            }
            else
            {
                (sender as CheckBox).IsChecked = false;
                return;
            }
        }

        /// <summary>
        /// Remove drops only the first matching Tag string, and the Count guard skips the call on
        /// an empty list.
        /// </summary>
        private void ckLShift_Unchecked(object sender, RoutedEventArgs e)
        {
            if (SpecialKeyCodeList.Count > 0)
            {
                CheckBox item = sender as CheckBox;
                SpecialKeyCodeList.Remove(item.Tag.ToString());
            }
        }
        /// <summary>
        /// Setting DialogResult to true makes ShowDialog return true; the public lists then hold
        /// the chosen keys.
        /// </summary>
        private void btnOut1_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void checkBox_Copy_Checked(object sender, RoutedEventArgs e)
        {
            if (NormalKeyCodeList.Count < NormalKeyCodeMax)
            {
                CheckBox item = sender as CheckBox;
                NormalKeyCodeList.Add(item.Tag.ToString());
            }
            else
            {
                (sender as CheckBox).IsChecked = false;
                return;
            }
        }

        private void checkBox_Copy_Unchecked(object sender, RoutedEventArgs e)
        {
            if (NormalKeyCodeList.Count>0)
            {
                CheckBox item = sender as CheckBox;
                NormalKeyCodeList.Remove(item.Tag.ToString());
            }
        }

        /// <summary>
        /// Closes without setting DialogResult, so ShowDialog returns false.
        /// </summary>
        private void btnOut_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Depth-first search of the visual tree that returns the first T whose Name equals name,
        /// or the first T of any name when name is null or empty, and null when none is found.
        /// </summary>
        public T GetChildObject<T>(DependencyObject obj, string name) where T : FrameworkElement
        {
            DependencyObject child = null;
            T grandChild = null;

            for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);

                if (child is T && (((T)child).Name == name | string.IsNullOrEmpty(name)))
                {
                    return (T)child;
                }
                else
                {
                    grandChild = GetChildObject<T>(child, name);
                    if (grandChild != null)
                        return grandChild;
                }
            }
            return null;
        }

        /// <summary>
        /// Toggles an ordinary key on click; it is checked first and then unchecked again if
        /// NormalKeyCodeMax is already reached, so a second key cannot stay selected.
        /// </summary>
        private void HotKey_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UserControl.HotKey temp = sender as UserControl.HotKey;
            if (!temp.IsChecked)
            {
                temp.IsChecked = true;
                if (NormalKeyCodeList.Count < NormalKeyCodeMax)
                {
                    NormalKeyCodeList.Add(temp.Tag.ToString());


                }
                else { (sender as UserControl.HotKey).IsChecked = false; }
            }
            else
            {
                temp.IsChecked = false;
                if (NormalKeyCodeList.Count > 0)
                {

                    NormalKeyCodeList.Remove(temp.Tag.ToString());
                }
            }
        }

        /// <summary>
        /// Same toggle for modifier keys against SpecialKeyCodeMax; a fourth modifier is checked
        /// and then immediately reverted.
        /// </summary>
        private void ckLShift_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UserControl.HotKey temp = sender as UserControl.HotKey;
            if (!temp.IsChecked)
            {
                temp.IsChecked = true;
                if (SpecialKeyCodeList.Count < SpecialKeyCodeMax)
                {
                    SpecialKeyCodeList.Add(temp.Tag.ToString());
                }
                else { (sender as UserControl.HotKey).IsChecked = false; }
            }
            else
            {
                temp.IsChecked = false;
                if (SpecialKeyCodeList.Count > 0)
                {
                    SpecialKeyCodeList.Remove(temp.Tag.ToString());
                }
            }
        }
    }
        
}
