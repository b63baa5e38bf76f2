/*
 * Converts lengths between ten text boxes: km, m, dm, cm, mm, nmi, mi, yd, ft and in. Each
 * TextChanged handler first cleans its own box with yanzhengmothod. It then writes a converted
 * value into one to three other boxes, which raises their handlers in turn. The links form two
 * loops, km→m→dm→cm→mm→km and m→mi→yd→ft→in→mi, plus m→nmi→m, so an edit in any box spreads to
 * every box. The caret is moved back to the end after each rewrite.
 */
using Microsoft.Phone.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace PhoneApp1
{
    public partial class MainPage : PhoneApplicationPage
    {
        // 构造函数
        public MainPage()
        {
            InitializeComponent();
        }

        private void textBoxkm_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxkm.Text = this.yanzhengmothod(textBoxkm.Text);
            double k  = Convert.ToDouble(textBoxkm.Text);

            this.textBoxm.Text = (k * 1000).ToString();
            // Rewriting Text can move the caret, so it is put back at the end to let typing
            // continue.
            textBoxkm.Select(textBoxkm.Text.Length, 0);
        }

        private void textBoxm_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxm.Text = this.yanzhengmothod(textBoxm.Text);
            double k = Convert.ToDouble(textBoxm.Text);

            this.textBoxdm.Text = (k * 10).ToString();
            this.textBoxnmi.Text = (k / 1852).ToString();
            // 0.00062137119223733 is miles per metre. For example, 1000 m gives about 0.621 mi.
            this.textBoxmi.Text = (k * 0.00062137119223733).ToString();
            textBoxm.Select(textBoxm.Text.Length, 0);

        }

        private void textBoxdm_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxdm.Text = this.yanzhengmothod(textBoxdm.Text);
            double k = Convert.ToDouble(textBoxdm.Text);

            this.textBoxcm.Text = (k * 10).ToString();
            textBoxdm.Select(textBoxdm.Text.Length, 0);

        }

        private void textBoxcm_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxcm.Text = this.yanzhengmothod(textBoxcm.Text);
            double k = Convert.ToDouble(textBoxcm.Text);

            this.textBoxmm.Text = (k * 10).ToString();
            textBoxcm.Select(textBoxcm.Text.Length, 0);

        }

        private void textBoxmm_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxmm.Text = this.yanzhengmothod(textBoxmm.Text);
            double k = Convert.ToDouble(textBoxmm.Text);

            // This closes the metric loop. Typing 2 in km gives 2000 m, 20000 dm, 200000 cm and
            // 2000000 mm, then 2 again here.
            this.textBoxkm.Text = (k / 1000000).ToString();
            textBoxmm.Select(textBoxmm.Text.Length, 0);

        }

        private void textBoxnmi_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxnmi.Text = this.yanzhengmothod(textBoxnmi.Text);
            double k = Convert.ToDouble(textBoxnmi.Text);

            // 1852 is metres per nautical mile.
            this.textBoxm.Text = (k * 1852).ToString();
            textBoxnmi.Select(textBoxnmi.Text.Length, 0);

        }

        private void textBoxmi_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxmi.Text = this.yanzhengmothod(textBoxmi.Text);
            double k = Convert.ToDouble(textBoxmi.Text);

            this.textBoxm.Text = (k / 0.00062137119223733).ToString();
            // 1760 is yards per mile. The yd, ft and in steps (×3, ×12, then ÷63360 inches per
            // mile) lead back to mi.
            this.textBoxyd.Text = (k * 1760).ToString();
            textBoxmi.Select(textBoxmi.Text.Length, 0);

        }

        private void textBoxyd_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxyd.Text = this.yanzhengmothod(textBoxyd.Text);
            double k = Convert.ToDouble(textBoxyd.Text);

            this.textBoxft.Text = (k * 3).ToString();
            textBoxyd.Select(textBoxyd.Text.Length, 0);

        }

        private void textBoxft_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxft.Text = this.yanzhengmothod(textBoxft.Text);
            double k = Convert.ToDouble(textBoxft.Text);

            this.textBoxin.Text = (k * 12).ToString();
            textBoxft.Select(textBoxft.Text.Length, 0);

        }

        private void textBoxin_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBoxin.Text = this.yanzhengmothod(textBoxin.Text);
            double k = Convert.ToDouble(textBoxin.Text);

            this.textBoxmi.Text = (k / 63360).ToString();
            textBoxin.Select(textBoxin.Text.Length, 0);

        }

        /// <summary>
        /// Cleans box input into a parseable number string. Unparseable text loses its last
        /// character, recursively, until it parses or is empty. For example, "12a" becomes "12",
        /// and "-" becomes "" and then "0". A lone "." becomes "0.", and an empty string becomes
        /// "0".
        /// </summary>
        string yanzhengmothod(string str)
        {
            double douStr;
            if (!double.TryParse(str, out douStr))
            {
                if (str == ".")
                {
                    str = "0.";
                }
                else
                {
                    if (str.Length == 0)
                    {
                        str = "0";
                    }
                    else
                    {
                        str = this.yanzhengmothod(str.Substring(0, str.Length - 1));
                    }
                }
            }
            else
            {

                // Text containing a point is kept as typed, so "1." survives while the user is
                // typing decimals. Text without a point is normalised, so "007" becomes "7".
                if (!str.Contains("."))
                {
                    str = douStr.ToString();
                }
            }
           return str;
        }


        private void ApplicationBarIconButton_Click(object sender, EventArgs e)
        {
            // Setting km to "0" runs through both loops, so every box ends up at zero.
            this.textBoxkm.Text = "0";
        }

        private void ApplicationBarMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the About page, which is given as a path relative to the app package.
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

    }
}
