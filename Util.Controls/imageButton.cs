using System.Windows;
using System.Windows.Controls;

namespace UtilsNT
{
    /// <summary>
    /// A button whose caption is the Text dependency property, so the caption can be bound to the
    /// language texts.
    /// </summary>
    public class imageButton : Button
    {
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(imageButton),
                new PropertyMetadata(null, OnTextChanged));

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((imageButton)d).Content = e.NewValue;
        }
    }
}
