/*
 * Code-behind for the room choice screen, a ReservationViewBase whose content is declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ReservationView
{
    /// <summary>
    /// Interaction logic for ReservationRoomsView.xaml
    /// </summary>
    public partial class ReservationRoomsView : ReservationViewBase
    {
        public ReservationRoomsView()
        {
            // Loads the markup's elements.
            InitializeComponent();
        }
    }
}
