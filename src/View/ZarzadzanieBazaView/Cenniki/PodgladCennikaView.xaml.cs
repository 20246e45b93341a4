/*
 * Code-behind whose constructor only builds the price-list preview from XAML.
 */
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.Cenniki
{
    public partial class PodgladCennikaView : UserControl
    {
        public PodgladCennikaView()
        {
            InitializeComponent();
        }
    }
}
