/*
 * Code-behind for the reservation search screen, a ReservationViewBase defined entirely by its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ReservationView
{
    /// <summary>
    /// Interaction logic for ReservationSearchView.xaml
    /// </summary>
    public partial class ReservationSearchView : ReservationViewBase
    {
        public ReservationSearchView()
        {
            // Loads the markup's elements.
            InitializeComponent();
        }
    }
}
