using System;
using System.Windows;

namespace PhoneApp1
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PhoneApp1;component/App.xaml", UriKind.Relative));
        }
    }
}
