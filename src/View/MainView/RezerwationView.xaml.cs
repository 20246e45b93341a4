/*
 * Shows one reservation bar at a time. A message carrying a control type under the "RM" token
 * makes the view build that type, remove the previous bar from MainPanel and add the new one.
 */
using System;

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.View.ReservationView;

namespace ZarzadzanieHotelem.View.MainView
{
  /// <summary>
  /// Interaction logic for RezerwationView.xaml
  /// </summary>
  public partial class RezerwationView : UserControl, IDisposable
  {
    private ReservationViewBase  actualBar;
    
    public RezerwationView()
    {
      InitializeComponent();
      Messenger.Default.Register<Type>(this, "RM", createBar);
    }

    /// <summary>
    /// Only types that derive from ReservationViewBase pass the cast; any other type leaves the
    /// current bar in place.
    /// </summary>
    private void createBar(Type type)
    {
      var constructor = type.GetConstructor(Type.EmptyTypes);
      ReservationViewBase bar = constructor.Invoke(null) as ReservationViewBase;
      if (bar != null)
      {
        if (actualBar != null)
        {
          MainPanel.Children.Remove(actualBar);
        }
        actualBar = bar;
        Grid.SetRowSpan(bar, 3);
        MainPanel.Children.Add(bar);
      }
    }

    #region IDisposable Members

    /// <summary>
    /// Removes the registration made in the constructor, so later "RM" messages no longer reach
    /// this view.
    /// </summary>
    public void Dispose()
    {
      Messenger.Default.Unregister<Type>(this, "RM", createBar);
    }

    #endregion
  }
}
