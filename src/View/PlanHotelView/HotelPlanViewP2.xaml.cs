/*
 * Code-behind for a second plan user control whose content is defined wholly in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZarzadzanieHotelem.View.PlanHotelView
{
    /// <summary>
    /// Interaction logic for HotelPlanViewP2.xaml
    /// </summary>
    public partial class HotelPlanViewP2 : UserControl
    {
        public HotelPlanViewP2()
        {
            // Creates the elements declared in the markup.
            InitializeComponent();
        }
    }
}
