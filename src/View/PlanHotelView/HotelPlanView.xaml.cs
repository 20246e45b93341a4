/*
 * Code-behind for a user control whose layout and behaviour are declared entirely in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.PlanHotelView
{
    /// <summary>
    /// Interaction logic for HotelPlanView.xaml
    /// </summary>
    public partial class HotelPlanView : UserControl
    {
        public HotelPlanView()
        {
            // Builds the element tree described by that markup.
            InitializeComponent();
        }
    }
}
