/*
 * One saved configuration: a keyboard type, key buttons and macro names. Unlike DeviceData, these
 * are instance fields, and the lists start empty for each new profile.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ObbeRex.Entity
{
    public class Profile
    {
        /// <summary>
        /// 鍵盤種類
        /// </summary>
        public BrivoLor.HIDCommonClass.KeyboardType KBType;
        public List<BrivoLor.KeyButtonEntity> KeyBtnList = new List<BrivoLor.KeyButtonEntity>();
        /// <summary>
        /// 宏资料
        /// </summary>
        public ObservableCollection<Macro> MacroNameList = new ObservableCollection<Macro>();
    }
}
