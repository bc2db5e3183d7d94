using System.Windows;
using System.Windows.Controls;

namespace Util.Controls
{
    /// <summary>
    /// One key of the keyboard page. KeyboardIndex is the key's position in the device's key list;
    /// IsUsing marks a key whose function differs from its default, shown with a bold caption.
    /// </summary>
    public class MyRadioButton : RadioButton
    {
        public int KeyboardIndex { get; set; }

        public bool IsUsing
        {
            get { return (bool)GetValue(IsUsingProperty); }
            set { SetValue(IsUsingProperty, value); }
        }

        public static readonly DependencyProperty IsUsingProperty =
            DependencyProperty.Register("IsUsing", typeof(bool), typeof(MyRadioButton),
                new FrameworkPropertyMetadata(false, OnIsUsingChanged));

        private static void OnIsUsingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MyRadioButton)d).FontWeight = (bool)e.NewValue ? FontWeights.Bold : FontWeights.Normal;
        }
    }
}
