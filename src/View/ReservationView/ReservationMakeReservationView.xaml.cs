/*
 * Code-behind for the booking screen; all layout lives in XAML under a ReservationViewBase root.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ReservationView
{
    /// <summary>
    /// Interaction logic for ReservationMakeReservationView.xaml
    /// </summary>
    public partial class ReservationMakeReservationView : ReservationViewBase
    {
        public ReservationMakeReservationView()
        {
            // Builds that declared layout.
            InitializeComponent();
        }
    }
}
