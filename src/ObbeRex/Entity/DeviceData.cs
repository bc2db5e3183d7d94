/*
 * Application-wide state kept in static fields: the HID device handle, key button and macro lists,
 * the current profile index and the display language. Any code can read these fields without
 * creating an instance, and the dialogs below read the language to pick their text.
 */
using BrivoLor;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ObbeRex.Entity
{
    public class DeviceData
    {
        public DeviceData()
        {

        }
        public static BrivoLor.HIDCommonClass MyHID;

        /// <summary>
        /// 软件名称
        /// </summary>
        public static string SoftwareName = "SYTEMEX Trackball Keyboard Driver";
        /// <summary>
        /// 软件版本
        /// </summary>
        public static string SoftwareVer = "V1.3";
        public static List<KeyButtonEntity> KeyBtnList = new List<KeyButtonEntity>();


        public static long CrrentDate;

        /// <summary>
        /// Starts at 0 until other code changes it.
        /// </summary>
        public static int ProfileIndex = 0;

        public static System.Data.DataTable KeyConvent;

        /// <summary>
        /// 宏资料
        /// </summary>
        public static ObservableCollection<LayerItem> MacroLayers = new ObservableCollection<LayerItem>();

        public static ObservableCollection<Macro> MacroNameList = new ObservableCollection<Macro>();

        public static int LeftButtonCount = 0;

        /// <summary>
        /// Only the exact value "English" makes the dialogs bind translated text, so the default
        /// "Japanese" leaves their XAML text unchanged.
        /// </summary>
        public static string DefaultLan = "Japanese";
    }
}
