/*
 * WPF user control code-behind whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;
namespace ZarzadzanieHotelem.View.ZarzadzanieBazaView.Pokoj
{
    public partial class WszystkiePokojeToChoiceView : UserControl
    {
        public WszystkiePokojeToChoiceView()
        {
            InitializeComponent();
        }
    }
}
