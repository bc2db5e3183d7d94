/*
 * A CheckBox with an extra string dependency property, ImagePath, that styles and templates can
 * bind to show an image per box.
 */
using System.Windows.Controls;
using System.Windows;

namespace ObbeRex.UserControl
{
    public class MyCheckBox : System.Windows.Controls.CheckBox
    {
        #region 图片路径
        public string ImagePath
        {
            set { SetValue(ImagePathProperty, value); }
            get { return (string)GetValue(ImagePathProperty); }
        }

        /// <summary>
        /// Registered with an empty-string default and no change callback, so setting it only
        /// stores the value.
        /// </summary>
        public static readonly DependencyProperty ImagePathProperty =
          DependencyProperty.Register("ImagePath", typeof(string),
            typeof(MyCheckBox),
            new PropertyMetadata(""));
        #endregion 
    }
}
