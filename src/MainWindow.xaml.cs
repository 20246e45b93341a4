/*
 * Hosts the main content area and a 3D menu that fades in or out on right-click. Navigation
 * arrives as string messages under the "MAIN_MENU" token. For each message, the current content is
 * disposed if it is disposable, then the matching view is swapped in or the application shuts
 * down. The right-click handler is then reused to toggle the menu. Two flags shared by these paths
 * track menu visibility and whether a fade is running.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Controls;
using ZarzadzanieHotelem.View.MainView;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem
{
    /// <summary>
    /// Logika interakcji dla klasy MainWindow
    /// </summary>
    public partial class MainWindow
    {
        #region Fields

        /// <summary>
        /// Flipped as soon as a toggle starts, not when its fade finishes, so it records the state
        /// the menu is heading to.
        /// </summary>
        private bool isMainMenuVisible;

        /// <summary>
        /// Set while a fade runs; right-clicks in that time are ignored, so two storyboards never
        /// animate Menu3D's opacity at once.
        /// </summary>
        private bool isAnimation;

        #endregion

        #region Constructors

        public MainWindow()
        {
            InitializeComponent();
            Closing += (s, e) => ViewModelLocator.Cleanup();
            isMainMenuVisible = true;
            isAnimation = false;
            // Only string messages sent with the "MAIN_MENU" token reach manageMainContent.
            Messenger.Default.Register<string>(this, "MAIN_MENU", manageMainContent);
        }

        #endregion

        #region Methods

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if (!isAnimation)
            {
                isAnimation = true;
                if (isMainMenuVisible)
                {
                    var storyBoard = new Storyboard();
                    // Hidden is applied only after the fade completes, so the menu stays visible
                    // while its opacity drops from 1 to 0.
                    storyBoard.Completed +=(object o, System.EventArgs arg) => 
                        {
                            isAnimation = false;
                            Menu3D.Visibility = System.Windows.Visibility.Hidden;
                        };

                    var dbl = new DoubleAnimation
                    {
                        From = 1.0, 
                        To = 0.0, 
                        Duration = new Duration(System.TimeSpan.FromSeconds(.3))
                    };
                    Storyboard.SetTarget(dbl, Menu3D);
                    Storyboard.SetTargetProperty(dbl, new PropertyPath(OpacityProperty));
                    storyBoard.Children.Add(dbl);
                    storyBoard.Begin();
                }
                else
                {
                    var storyBoard = new Storyboard();
                    storyBoard.Completed +=(object o, System.EventArgs arg) =>
                        {
                            isAnimation = false;
                        };

                    var dbl = new DoubleAnimation
                    {
                        From = 0.0, 
                        To = 1.0,
                        Duration = new Duration(System.TimeSpan.FromSeconds(.3))
                    };
                    Storyboard.SetTarget(dbl, Menu3D);
                    Storyboard.SetTargetProperty(dbl, new PropertyPath(OpacityProperty));

                    storyBoard.Children.Add(dbl);

                    // Shown before the fade starts, so the opacity rise from 0 to 1 is visible.
                    Menu3D.Visibility = System.Windows.Visibility.Visible;
                    storyBoard.Begin();
                }
                isMainMenuVisible = !isMainMenuVisible;
            }
        }

        private void manageMainContent(string message)
        {
            // Runs for every message, including "Wyłącz program" and messages matching no case,
            // which leave the disposed content in place.
            if(ContentControlMainContent.Content is System.IDisposable)
            {
                (ContentControlMainContent.Content as System.IDisposable).Dispose();
            } 
            switch(message)
            {
                case "Wyłącz program":
                    Application.Current.Shutdown();
                    break;
                case "Dane obiektu / ustawienia":
                    ContentControlMainContent.Content = new ObiektHotelowyDaneView();
                    break;
                case "Zarządzanie bazą":
                    ContentControlMainContent.Content = new ZarzadzanieBazaView();
                    break;
                case "Budynek":
                    ContentControlMainContent.Content = new HotelArchView();
                    break;
                case "Rezerwacje":
                    ContentControlMainContent.Content = new RezerwationView();
                    break;
            }
            // The override never reads its argument, so null is accepted. If a fade is still
            // running, this call does nothing and the menu keeps its state.
            OnMouseRightButtonDown(null);
        } 

        #endregion
    }
}
