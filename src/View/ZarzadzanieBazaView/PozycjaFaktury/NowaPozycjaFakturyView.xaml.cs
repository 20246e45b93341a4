/*
 * WPF user control code-behind holding no state or logic.
 */
using System.Windows;
using System.Windows.Controls;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView;
using GalaSoft.MvvmLight.Messaging;

namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.PozycjaFaktury
{
    public partial class NowaPozycjaFakturyView : UserControl
    {
        public NowaPozycjaFakturyView()
        {
            // Builds the XAML-declared tree; code touching named elements must follow this call.
            InitializeComponent();
        }
    }
}
