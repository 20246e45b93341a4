/*
 * Code-behind for the screen that changes a reservation's status, deriving from
 * ReservationViewBase.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ReservationView
{
    /// <summary>
    /// Interaction logic for ReservationChangeStanOfReservationView.xaml
    /// </summary>
    public partial class ReservationChangeStanOfReservationView : ReservationViewBase
    {
        public ReservationChangeStanOfReservationView()
        {
            // The XAML root element must also be ReservationViewBase for this partial class to
            // compile.
            InitializeComponent();
        }
    }
}
