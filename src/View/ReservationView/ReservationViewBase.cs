/*
 * Base control for reservation bars; its static constructor makes WPF look up the default style
 * keyed by this type.
 */
using System.Windows.Controls;
using System.Windows;

namespace ZarzadzanieHotelem.View.ReservationView
{
  public class ReservationViewBase : UserControl
  {
    static ReservationViewBase()
    {
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ReservationViewBase), new FrameworkPropertyMetadata(typeof(ReservationViewBase)));
    }
  }
}
