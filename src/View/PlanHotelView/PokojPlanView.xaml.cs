/*
 * User control that exposes a bindable Geometry, Points, so a parent can supply a shape through
 * data binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.ViewModel;

namespace ZarzadzanieHotelem.View.PlanHotelView
{
    public partial class PokojPlanView : UserControl
    {
        public PokojPlanView()
        {
            InitializeComponent();
  
        }

        /// <summary>
        /// Registered as a dependency property so it can be a binding target, and it defaults to
        /// null.
        /// </summary>
        public static readonly DependencyProperty PointsProperty =
DependencyProperty.Register(
  "Points",
  typeof(Geometry),
  typeof(PokojPlanView),
  new PropertyMetadata(null));

        /// <summary>
        /// Bindings bypass this wrapper, so logic added here would not run.
        /// </summary>
        public Geometry Points
        {
            get { return (Geometry)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }
    }
}
