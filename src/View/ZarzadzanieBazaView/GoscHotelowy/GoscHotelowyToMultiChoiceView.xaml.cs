/*
 * Code-behind for the guest multi-choice control; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.GoscHotelowy
{
    public partial class GoscHotelowyToMultiChoiceView : UserControl
    {
        public GoscHotelowyToMultiChoiceView()
        {
            InitializeComponent();
        }
    }
}
