/*
 * Code-behind for a WPF user control; the constructor only loads the XAML-defined visual tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.Kontrahent
{
    public partial class KontrahentToCreateAndSend : UserControl
    {
        public KontrahentToCreateAndSend()
        {
            InitializeComponent();
        }
    }
}
