using System;
using System.Windows;

namespace PhoneApp2
{
    public partial class About
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PhoneApp1;component/About.xaml", UriKind.Relative));
        }
    }
}
