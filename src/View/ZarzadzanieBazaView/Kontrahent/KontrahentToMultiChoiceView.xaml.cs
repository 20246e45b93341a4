/*
 * Code-behind for a WPF user control with no logic; construction just builds its XAML-declared
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.Kontrahent
{
    public partial class KontrahentToMultiChoiceView : UserControl
    {
        public KontrahentToMultiChoiceView()
        {
            InitializeComponent();
        }
    }
}
