/*
 * Code-behind whose constructor only loads the control's XAML layout.
 */
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.MainView
{
    public partial class HotelArchView : UserControl
    {
        public HotelArchView()
        {
            InitializeComponent();
        }
    }
}
