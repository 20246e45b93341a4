/*
 * Code-behind for the guest create-and-send control; the constructor only loads XAML.
 */
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.GoscHotelowy
{
    public partial class GoscHotelowyToCreateAndSend : UserControl
    {
        public GoscHotelowyToCreateAndSend()
        {
            InitializeComponent();
        }
    }
}
