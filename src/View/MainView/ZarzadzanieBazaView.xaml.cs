/*
 * Links a workspace of windows with an animated menu. Messages sent through the default MvvmLight
 * messenger under the tokens in Constans are passed to WorkspaceArea: a Type payload opens a
 * window of that type, and int payloads carry the key of a window to close, bring to front,
 * minimize, maximize or fit. Menu buttons switch which stack panel is shown, and activePanelMenu
 * tracks the visible one between transitions. Dispose undoes each registration the constructor
 * makes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using ZarzadzanieHotelem.View.MainView;
using GalaSoft.MvvmLight.Messaging;

#region ZarzadzanieConst
/// <summary>
/// Messages is used by two registrations, which the messenger tells apart by payload type: a Type
/// sent under "ZBH" creates a window, and an int sent under "ZBH" deletes one.
/// </summary>
static class Constans
{


  public static readonly string Messages = "ZBH";

  public static readonly string MessageSetWindowOnTheFirstPlan = "ZBHActiveWindow";

  public static readonly string MessageFitToWorkWindow = "ZBHFitToWorkWindow";

  public static readonly string MessageMaximalizeWindow = "ZBHMamimalizeWindow";

  public static readonly string MessageMinWindow = "ZBHMinWindow";

}
#endregion


namespace ZarzadzanieHotelem.View.MainView
{
  /// <summary>
  /// Interaction logic for ZarzadzanieBazaView.xaml
  /// </summary>
  public partial class ZarzadzanieBazaView : UserControl, IDisposable
  {

    #region ZarzadzanieOkna

    public ZarzadzanieBazaView()
    {
      InitializeComponent();
      // The menu panel is the first visible panel. It must be set before any click, because
      // animateMenu fades out whatever activePanelMenu holds.
      activePanelMenu = StackPanelMenu;
      Messenger.Default.Register<Type>(this, Constans.Messages, createIOknoElement);
      Messenger.Default.Register<int>(this, Constans.Messages, deleteIOknoElement);
      Messenger.Default.Register<int>(this, Constans.MessageSetWindowOnTheFirstPlan, setIOknoElementOnTheFirstPlan);
      Messenger.Default.Register<int>(this, Constans.MessageMinWindow, minimalizeIOknoElement);
      Messenger.Default.Register<int>(this, Constans.MessageMaximalizeWindow, maximalizeIOknoElement);
      Messenger.Default.Register<int>(this, Constans.MessageFitToWorkWindow, fitIOknoElementToWork);
    }

    /// <summary>
    /// Picks the target panel from the clicked button's Name. A name not listed, or a sender that
    /// is not a Button, does nothing. Choosing the panel already shown still runs the full
    /// transition, fading it out and back in.
    /// </summary>
    private void NavigateMenu_Click(object sender, RoutedEventArgs e)
    {
      Button button = sender as Button;
      if (button != null)
      {
        switch (button.Name)
        {
          case "ButtonGoToKlienci":
            animateMenu(activePanelMenu, StackPanelKlienci);
            break;
          case "ButtonGoToObslugaHotelu":
            animateMenu(activePanelMenu, StackPanelObslugaHotelu);
            break;
          case "ButtonGoToElementarz":
            animateMenu(activePanelMenu, StackPanelElementarz);
            break;
          case "ButtonGoToFinanse":
            animateMenu(activePanelMenu, StackPanelFinanse);
            break;

          case "ButtonGoToMenu":
            animateMenu(activePanelMenu, StackPanelMenu);
            break;
        }
      }
    }

    #region animateMenu
    /// <summary>
    /// Runs in two stages. First the old panel fades out over 0.2 s. Its Completed handler then
    /// hides it, shows the new panel, makes it activePanelMenu and starts a 0.3 s storyboard that
    /// fades the new panel in while sliding its margin from 5 px right to zero.
    /// </summary>
    private void animateMenu(Panel from, Panel to)
    {
      ThicknessAnimation marginAnimation = new ThicknessAnimation
      {
        From = new Thickness(5, 0, -5, 0),
        To = new Thickness(0, 0, 0, 0),
        Duration = TimeSpan.FromSeconds(0.3),
        EasingFunction = new CircleEase()
      };

      DoubleAnimation fadeOutAnimation = new DoubleAnimation
      {
        From = 1,
        To = 0,
        Duration = TimeSpan.FromSeconds(0.2),
        EasingFunction = new CircleEase()
      };


      DoubleAnimation fadeInAnimation = new DoubleAnimation
      {
        From = 0,
        To = 1,
        Duration = TimeSpan.FromSeconds(0.3),
        EasingFunction = new CircleEase()
      };


      Storyboard fadeInStoryboard = new Storyboard();
      fadeInStoryboard.Children.Add(fadeInAnimation);
      fadeInStoryboard.Children.Add(marginAnimation);

      Storyboard.SetTarget(marginAnimation, to);
      Storyboard.SetTargetProperty(marginAnimation, new PropertyPath(Panel.MarginProperty));

      Storyboard.SetTarget(fadeInAnimation, to);
      Storyboard.SetTargetProperty(fadeInAnimation, new PropertyPath(Panel.OpacityProperty));

      fadeOutAnimation.Completed += delegate
      {
        from.Visibility = Visibility.Hidden;
        to.Visibility = Visibility.Visible;
        activePanelMenu = to;
        fadeInStoryboard.Begin();
      };

      // The buttons come back only when the fade-in ends, so they stay locked for the whole 0.5 s
      // transition.
      fadeInStoryboard.Completed += delegate(object o, EventArgs e)
      {
        enableButtonsInMenu();
      };

      // activePanelMenu changes only when the fade-out ends, so a click during the transition
      // would start from a stale panel; disabling the buttons prevents that.
      disableButtonsInMenu();

      from.BeginAnimation(OpacityProperty, fadeOutAnimation);

    }


    private Panel activePanelMenu;

    private void disableButtonsInMenu()
    {
      ButtonGoToElementarz.IsEnabled = false;
      ButtonGoToFinanse.IsEnabled = false;
      ButtonGoToKlienci.IsEnabled = false;
      ButtonGoToObslugaHotelu.IsEnabled = false;
      ButtonGoToMenu.IsEnabled = false;
    }

    private void enableButtonsInMenu()
    {
      ButtonGoToElementarz.IsEnabled = true;
      ButtonGoToFinanse.IsEnabled = true;
      ButtonGoToKlienci.IsEnabled = true;
      ButtonGoToObslugaHotelu.IsEnabled = true;
      ButtonGoToMenu.IsEnabled = true;
    }
    #endregion


    /// <summary>
    /// This handler and the ones below pass the window key, or the type, unchanged to the matching
    /// WorkspaceArea method.
    /// </summary>
    private void setIOknoElementOnTheFirstPlan(int windowKey)
    {
      WorkspaceArea.SetOnTheFirstPlan(windowKey);
    }

    private void deleteIOknoElement(int windowKey)
    {
      WorkspaceArea.RemoveFromWorkspace(windowKey);
    }

    private void createIOknoElement(System.Type typeOfIOknoElement)
    {
      WorkspaceArea.AddToWorkspace(typeOfIOknoElement);
    }

    private void minimalizeIOknoElement(int windowKey)
    {
      WorkspaceArea.MinimalizeWindow(windowKey);
    }

    private void maximalizeIOknoElement(int windowKey)
    {
      WorkspaceArea.MaximalizeWindow(windowKey);
    }

    private void fitIOknoElementToWork(int windowKey)
    {
      WorkspaceArea.FitWindowToWork(windowKey);
    }

    #endregion

    /// <summary>
    /// Each Unregister call repeats the token and handler of its Register call, which is what lets
    /// the messenger find and remove that subscription.
    /// </summary>
    public void Dispose()
    {
      Messenger.Default.Unregister<Type>(this, Constans.Messages, createIOknoElement);
      Messenger.Default.Unregister<int>(this, Constans.Messages, deleteIOknoElement);
      Messenger.Default.Unregister<int>(this, Constans.MessageSetWindowOnTheFirstPlan, setIOknoElementOnTheFirstPlan);
      Messenger.Default.Unregister<int>(this, Constans.MessageMinWindow, minimalizeIOknoElement);
      Messenger.Default.Unregister<int>(this, Constans.MessageMaximalizeWindow, maximalizeIOknoElement);
      Messenger.Default.Unregister<int>(this, Constans.MessageFitToWorkWindow, fitIOknoElementToWork);

    }
  }
}
