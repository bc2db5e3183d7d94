using System.Windows.Controls;
namespace BrivoLor.Entity
{
    /// <summary>
    /// 键功能定义
    /// </summary>
    public class KeyFunctionClass
    {
        /// <summary>
        /// 此功能的名称
        /// </summary>
        public string Name;
        /// <summary>
        /// 键码控制数据
        /// </summary>
        public byte[] data;
        /// <summary>
        /// 此功能的ID
        /// </summary>
        public int ID;
    }
}
