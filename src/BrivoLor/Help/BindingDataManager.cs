using System.Windows;

namespace BrivoLor.Help
{
    /// <summary>
    /// Helpers that bind a control's dependency property to a named property on a source object, in
    /// code.
    /// </summary>
    public class BindingDataManager
    {
        /// <summary>
        /// 绑定光标控制器里面的变量
        /// </summary>
        /// <param name="SourceObjec">绑定的数据源</param>
        /// <param name="VarName">绑定的属性名</param>
        /// <param name="BeBindCtrl">绑定到的控件</param>
        /// <param name="PropertyType">绑定到的依赖属性</param>

        public static void BindMouseLightData(object SourceObjec, string VarName, FrameworkElement BeBindCtrl, DependencyProperty PropertyType)
        {
            // TwoWay with PropertyChanged writes each control change back to the source at once.
            // The source must raise PropertyChanged for the control to update.
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding()
            {
                Source = SourceObjec,
                Path = new PropertyPath(VarName),
                Mode = System.Windows.Data.BindingMode.TwoWay,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            System.Windows.Data.BindingOperations.SetBinding(BeBindCtrl, PropertyType, binding);
        }
        /// <summary>
        /// 绑定光标控制器里面的变量
        /// </summary>
        /// <param name="SourceObjec">绑定的数据源</param>
        /// <param name="VarName">绑定的属性名</param>
        /// <param name="BeBindCtrl">绑定到的控件</param>
        /// <param name="PropertyType">绑定到的依赖属性</param>
        public static void BindMouseLightDataOneWay(object SourceObjec, string VarName, DependencyObject BeBindCtrl, DependencyProperty PropertyType)
        {
            // OneWay: the source only feeds the control, so the trigger setting has no effect. Any
            // DependencyObject can be the target.
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding()
            {
                Source = SourceObjec,
                Path = new PropertyPath(VarName),
                Mode = System.Windows.Data.BindingMode.OneWay,
                UpdateSourceTrigger = System.Windows.Data.UpdateSourceTrigger.PropertyChanged
            };
            System.Windows.Data.BindingOperations.SetBinding(BeBindCtrl, PropertyType, binding);
        }
    }
}
