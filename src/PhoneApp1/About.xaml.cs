/*
 * Code-behind for the About page; it only builds the page's XAML-defined controls.
 */
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Controls;

namespace PhoneApp2
{
    public partial class About : PhoneApplicationPage
    {
        // 构造函数
        public About()
        {
            InitializeComponent();
            
        }
    }
}
