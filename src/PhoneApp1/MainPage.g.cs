using System;
using System.Windows;
using System.Windows.Controls;

namespace PhoneApp1
{
    public partial class MainPage
    {
        internal TextBox textBoxkm;
        internal TextBox textBoxm;
        internal TextBox textBoxdm;
        internal TextBox textBoxcm;
        internal TextBox textBoxmm;
        internal TextBox textBoxnmi;
        internal TextBox textBoxmi;
        internal TextBox textBoxyd;
        internal TextBox textBoxft;
        internal TextBox textBoxin;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/PhoneApp1;component/MainPage.xaml", UriKind.Relative));
            textBoxkm = (TextBox)FindName("textBoxkm");
            textBoxm = (TextBox)FindName("textBoxm");
            textBoxdm = (TextBox)FindName("textBoxdm");
            textBoxcm = (TextBox)FindName("textBoxcm");
            textBoxmm = (TextBox)FindName("textBoxmm");
            textBoxnmi = (TextBox)FindName("textBoxnmi");
            textBoxmi = (TextBox)FindName("textBoxmi");
            textBoxyd = (TextBox)FindName("textBoxyd");
            textBoxft = (TextBox)FindName("textBoxft");
            textBoxin = (TextBox)FindName("textBoxin");
        }
    }
}
