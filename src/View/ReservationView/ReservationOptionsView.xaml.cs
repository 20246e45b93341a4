/*
 * Code-behind for the reservation options screen, a ReservationViewBase whose content is declared
 * in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.ReservationView
{
    /// <summary>
    /// Interaction logic for ReservationOptionsView.xaml
    /// </summary>
    public partial class ReservationOptionsView : ReservationViewBase
    {
        public ReservationOptionsView()
        {
            // Loads the markup's elements.
            InitializeComponent();
        }
    }
}
