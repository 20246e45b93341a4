/*
 * Code-behind for the billing screen, a ReservationViewBase whose whole interface is declared in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ReservationView
{
    /// <summary>
    /// Interaction logic for ReservationRozliczenieView.xaml
    /// </summary>
    public partial class ReservationRozliczenieView : ReservationViewBase
    {
        public ReservationRozliczenieView()
        {
            // Creates the declared elements.
            InitializeComponent();
        }
    }
}
