/*
 * A button-like user control whose border b shows the image named by Img from the application's
 * Resources folder while it is checked or the mouse is over it. Otherwise the border is
 * transparent. Img must be set before IsChecked is set to true or the mouse enters, because a null
 * Img throws when ToString is called on it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ObbeRex.UserControl
{
    /// <summary>
    /// Interaction logic for HotKey.xaml
    /// </summary>
    public partial class HotKey : System.Windows.Controls.UserControl
    {
        private string img;

        public string Img
        {
            get { return img; }
            set { img = value; }
        }

        private Boolean isChecked;

        public Boolean IsChecked
        {
            get { return isChecked; }
            set 
            { 
                isChecked = value;
                // Setting false while the mouse is over the control clears the hover image at
                // once.
                if (isChecked)
                {
                    b.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/" + Img.ToString())));
                }
                else
                {
                    b.Background = new SolidColorBrush(Colors.Transparent);
                }
            }
        }
        
        public HotKey()
        {
            this.InitializeComponent();
            this.b.CornerRadius = new CornerRadius(4);
        }

        private void imageBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            b.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Resources/" + Img.ToString())));
        }

        private void imageBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving keeps the image when checked, so the checked look outlasts the hover.
            if (!IsChecked)
            {
                b.Background = new SolidColorBrush(Colors.Transparent); 
            }
        }
    }
}
