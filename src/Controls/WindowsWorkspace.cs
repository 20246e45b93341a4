/*
 * Runs a canvas as a window manager with three areas: a strip at the top kept free, a main area on
 * the left where a fixed number of window controls are cascaded, and a dark panel of tiles down
 * the right edge. When the canvas loads, it measures itself and writes slot sizes and counts into
 * ApplicationSettings. Only then does it build its two nested parts, whose constructors read those
 * settings. The outer public methods send each request to the active part first and to the passive
 * part second, and show a message box when neither can act. Both parts share the parent's Children
 * collection and reach each other through the parent, so a window moves from an active slot to a
 * tile on minimize and back on maximize, with each change played as a storyboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using ZarzadzanieHotelem.Contracts;
using ZarzadzanieHotelem.ViewModel;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ZarzadzanieHotelem.Model;

namespace ZarzadzanieHotelem.Controls
{
    /// <summary>
    /// Canvas that holds every window control and tile as a direct child; positions are set through
    /// the Canvas Left and Top attached properties, and the animations run on those same
    /// properties.
    /// </summary>
    public class WindowsWorkspace:Canvas
    {
        #region Members
        /// <summary>
        /// Holds the cascaded full-size windows. It is created in the Loaded handler, so the public
        /// methods below may only be called after the control has loaded.
        /// </summary>
        ActiveWorkspace activePartOfWorkspace;

        /// <summary>
        /// Holds the tiles in the right-hand panel; it is also created on Loaded, right after the
        /// active part.
        /// </summary>
        PassiveWorkspace passivePartOfWorkspace;
        #endregion

        #region Properties
        /// <summary>
        /// The height of area at the top of window
        /// </summary>
        public int AlertAreaHeight
        {
            get
            {
                return (int)GetValue(AlertAreaHeightProperty);
            }
            set
            {
                SetValue(AlertAreaHeightProperty, value);
            }
        }

        /// <summary>
        /// The width of panel on the right side of the window
        /// with all smaller versions of windows
        /// </summary>
        public int PassiveAreaWidth
        {
            get
            {
                return (int)GetValue(PassiveAreaWidthProperty);
            }
            set
            {
                SetValue(PassiveAreaWidthProperty, value);
            }
        }
        #endregion

        #region Dependency properties
        /// <summary>
        /// Defaults to 70. The validation callback rejects values below 50, so setting a smaller
        /// height throws an ArgumentException instead of storing it.
        /// </summary>
        public static readonly DependencyProperty AlertAreaHeightProperty =
            DependencyProperty.Register("AlertAreaHeight", typeof(int), typeof(WindowsWorkspace),
                                            new PropertyMetadata(70), 
                                            o => (int)o >= 50);
        /// <summary>
        /// Defaults to 150 and must be at least 100, checked the same way. The dark panel, the Left
        /// of every tile and every tile width come from this value.
        /// </summary>
        public static readonly DependencyProperty PassiveAreaWidthProperty =
            DependencyProperty.Register("PassiveAreaWidth", typeof(int), typeof(WindowsWorkspace),
                                            new PropertyMetadata(150),
                                            o => (int)o >= 100);
        #endregion

        /// <summary>
        /// The layout needs ActualWidth and ActualHeight, which are known only after the control
        /// has been laid out, so all setup waits for Loaded.
        /// </summary>
        public WindowsWorkspace()
        {
            Loaded += WindowsWorkspace_Loaded;
            
        }

        /// <summary>
        /// Handler of event 'Loaded' on workspace.
        /// Add nessesery elements to window and initalize worskapce 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowsWorkspace_Loaded(object sender, RoutedEventArgs e)
        { //Set applicationSetting so entire program can know the size of workspace
            ApplicationSettings.HeightOfAlarmArea = AlertAreaHeight;
            ApplicationSettings.WidthOfPassiveArea = PassiveAreaWidth;

            //Init varaibles
            double maxActiveCount = ApplicationSettings.MaxCountOfActiveIOknoElements;
            // Free area for cascaded windows: for example, a 1200 x 800 canvas minus 150 and 70
            // leaves 1050 x 730.
            double width = ActualWidth - PassiveAreaWidth;
            double height = ActualHeight - AlertAreaHeight;
            // Overlap between neighbouring cascaded windows. AddToWorkspace and MaximalizeWindow
            // place windows with the same 120, so all three values must change together.
            double offset = 120;

            //Initalice constans for horizontal offset
            double valueOfWidth = (width + (maxActiveCount-1)*offset) / maxActiveCount;  
            // Each window is sized so the cascade exactly fills the area. With n windows, each
            // shifted by size minus 120, the last one ends at (n-1)(size-120)+size, which equals
            // the area. With 3 slots and 1050 px, (1050+240)/3 = 430, which gives left edges 0,
            // 310 and 620 and a right edge at 1050. The height works the same way below the alert
            // strip: (730+240)/3 = 323.33.
            double valueOfHeight = (height + (maxActiveCount-1)*offset) / maxActiveCount;
            // Every window added or restored later takes these sizes. They are computed once, from
            // the size the canvas had when it loaded.
            ApplicationSettings.MinWidthIOknoElements = valueOfWidth;
            // The tile capacity stored next is based on the whole canvas height and truncated,
            // e.g. 800 / 60 gives 13. The passive part copies it once in its constructor.
            ApplicationSettings.MinHeightIOknoElements = valueOfHeight;

            //Calculate maximum number of smaller versions of windows
            ApplicationSettings.MaxCountOfPassiveElement =
                (int)(ActualHeight / ApplicationSettings.MinHeightOfPassivElement);

            //Setup workspace classes
            double WindowWidth = ActualWidth;
            double WindowHeight = ActualHeight;

            //Add panel on the right side of windows with smaller version
            Rectangle rt = new Rectangle()
            {
                Width = PassiveAreaWidth,
                Height = WindowHeight,
                Fill = new SolidColorBrush(Color.FromRgb(0, 5, 15))
            };
            
            // The dark panel spans the full height at the right edge. Tiles are later placed at
            // the same Left, and because the panel is added before any of them, they are drawn
            // over it.
            SetTop(rt, 0);
            SetLeft(rt, WindowWidth - PassiveAreaWidth);
            Children.Add(rt);


            
            // Built only after the settings above are stored, because the two constructors size
            // their arrays from MaxCountOfActiveIOknoElements and MaxCountOfPassiveElement.
            activePartOfWorkspace = new ActiveWorkspace(this);
            passivePartOfWorkspace = new PassiveWorkspace(this);


        }


        /// <summary>
        /// Public method, responsible for proper adding new window
        /// </summary>
        /// <param name="typeOfWindow">type of wind that needes to be added</param>
        public void AddToWorkspace(Type typeOfWindow)
        {
            // A new window goes into a free active slot. Only when every slot is taken is it
            // created as a tile in the side panel instead. When the panel is full too, the user
            // gets an information message.
            if (!activePartOfWorkspace.AddToWorkspace(typeOfWindow))
            {
                if (!passivePartOfWorkspace.AddToPassivePanel(typeOfWindow))
                {
                    MessageBoxZH.ShowMessageBox(@"Brak miejsca na kolejne okienka",TypeOfMessage.Information);
                }
               
            }
        }

        /// <summary>
        /// Public method, responsible for proper deleteing new window
        /// </summary>
        /// <param name="keyOfWindow">Key of wind that needes to be deletedd</param>
        public void RemoveFromWorkspace(int keyOfWindow)
        {
            // The key is looked up among the active windows first, then among the tiles; the error
            // message appears only when neither holds it. Removing an active window also removes
            // its tile once the fade-out has finished.
            if (!activePartOfWorkspace.RemoveFromWorkspace(keyOfWindow))
            {
                if (!passivePartOfWorkspace.RemoveFromPassivPanel(keyOfWindow))
                {
                    MessageBoxZH.ShowMessageBox(@"Błąd podczas usuwania okna", TypeOfMessage.Error);
                }

            }
        }
        public void SetOnTheFirstPlan(int keyOfWindow)
        {//bring active window to front
            // The active part raises the window's z-order and then marks the matching tile, if one
            // exists, as the active tile.
            activePartOfWorkspace.SetActiveOnWorkspace(keyOfWindow);
        }


        #region Window methods

        #region Minimalize window
        public void MinimalizeWindow(int windowKey)
        {
            // Space in the panel is needed only when the window has no tile yet; an existing tile
            // is reused.
            if (passivePartOfWorkspace.CanMinimzlize(windowKey))
            {
                // The argument is evaluated first, so the window leaves its active slot before the
                // tile animation starts. The control stays in Children and is hidden when that
                // animation ends.
                passivePartOfWorkspace.MinimalizeWindowToTile(
                    activePartOfWorkspace.MinimalizeWindow(windowKey));
            }
            else
            {
                // Two messages are shown one after the other: an information message and then a
                // tip.
                MessageBoxZH.ShowMessageBox(@"Brak miejsca w panelu pomocniczym", TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox(@"Zamknij niepotrzebny kafelek i spróbuj ponownie",TypeOfMessage.Tip);
            }
        }
        #endregion

        #region Maximaliz window
        public void MaximalizeWindow(int windowKey)
        {
            // A free active slot is required; the tile lookup and the restore or toggle happen
            // only when one exists.
            if (activePartOfWorkspace.CanMaximalize())
            {
                // The tile found by key decides the action: if its window is shown, the window is
                // minimized again; otherwise the window is brought back into the free slot.
                activePartOfWorkspace.MaximalizeWindow(passivePartOfWorkspace.GetTileToMaximalizeWindow(windowKey));
            }
            else
            {
                MessageBoxZH.ShowMessageBox(@"Brak miejsca w panelu głównym",TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox(@"Zamknij niepotrzebne okienko i spróbuj ponownie",TypeOfMessage.Tip);
            }
        }
        #endregion

        #region Fit window to work - set best size for this work area
        public void FitWindowToWork(int windowKey)
        {
            // Keys not found among the active windows are ignored, so a minimized window is never
            // resized here.
            activePartOfWorkspace.ResizeWindowToWork(windowKey);
        }
 
        #endregion

        #endregion



    
        

        #region Nested class - Activve part of Wprkspace
        // Nested class - Active Part of Workspace
        /// <summary>
        /// Parent - WindowsWorkspace
        /// 
        /// Hold current developed spaces (active windows) 
        /// and userControl for opperations
        /// </summary>
        class ActiveWorkspace
        {
            #region Constructor
            /// <summary>
            /// The slot count is read once here. A null slot means the slot is free, and a window's
            /// slot index fixes its cascade position.
            /// </summary>
            public ActiveWorkspace(WindowsWorkspace _parent)
            {
                parent = _parent;
                tabActiveWindow = new IOkno[ApplicationSettings.MaxCountOfActiveIOknoElements];

            }
            #endregion

            #region Private field - parent
            /// <summary>
            /// Referece to parent workspace
            /// </summary>
            WindowsWorkspace parent;
            #endregion

            #region Private field - tabActiveWindow
            /// <summary>
            /// Tab with current visualize windows
            /// </summary>
            IOkno[] tabActiveWindow;
            #endregion

            #region Private method - GetIndexOfFirstFreeSlot
            /// <summary>
            /// The lowest free slot wins, so windows fill the cascade from the top-left; -1 means
            /// every slot is taken.
            /// </summary>
            private int getIndexOfFirstFreeSlot()
            {
                for (int i = 0; i < tabActiveWindow.Length; i++)
                    if (tabActiveWindow[i]==null)
                        return i;
                return-1;
            }
            #endregion

            #region Private method - GetIndexOfElement
            /// <summary>
            /// Linear scan by ActiveKey that skips free slots; returns the first matching slot, or
            /// -1 when none matches.
            /// </summary>
            private int getIndexOfElement(int key)
            {
                for (int i = 0; i < tabActiveWindow.Length; i++)
                {
                    if (tabActiveWindow[i] != null)
                    {
                        if (tabActiveWindow[i].ActiveKey == key)
                            return i;
                    }
                }
                return -1;
            }
            #endregion

            #region Set active
            /// <summary>
            /// Only one shown window ends up on top. The matching window gets a z-index equal to
            /// the slot count and IsActive true; every other shown window gets z-index 1 and
            /// IsActive false. The result of the DataContext cast is used directly, so each shown
            /// window's DataContext must be a SmallWindowBaseViewModel.
            /// </summary>
            public void SetActiveOnWorkspace(int windowKey)
            {
                foreach (var item in tabActiveWindow)
                {
                    // Free slots are null and fail the cast, so they are skipped.
                    UserControl us = item as UserControl;
                    if (us != null)
                    {
                        if (item.ActiveKey == windowKey)
                        {
                            Panel.SetZIndex(us, ApplicationSettings.MaxCountOfActiveIOknoElements);
                            SmallWindowBaseViewModel dc = us.DataContext as SmallWindowBaseViewModel;
                            dc.IsActive = true;
                        }
                        else
                        {
                            Panel.SetZIndex(us, 1);
                            SmallWindowBaseViewModel dc = us.DataContext as SmallWindowBaseViewModel;
                            dc.IsActive = false;
                        }
                    }
                }
                // Tiles follow the same choice: the previously active tile drops to state 1 and
                // the matching one becomes 2.
                parent.passivePartOfWorkspace.SetActiveTile(windowKey);
            }
            #endregion
            #region Remove window from worksapce
            /// <summary>
            /// Remove th window and perform animation
            /// </summary>
            /// <param name="keyOfWindow">Key of window to remove</param>
            public bool RemoveFromWorkspace(int keyOfWindow)
            {
                // When the key is not active, the method returns false without changing anything,
                // so the caller can try the passive panel.
                var index = getIndexOfElement(keyOfWindow);
                if (index < 0)
                    return false;

                var deletedWindow = tabActiveWindow[index] as UserControl;
                // The slot is freed at once, before the animation, so a window added during the
                // fade-out can take it.
                tabActiveWindow[index] = null;
                


                //Animation - target opacity
                DoubleAnimation da = new DoubleAnimation();
                // The window fades out over 0.9 s while sliding 20 px to the right over 0.8 s,
                // which reverses the entrance played by AddToWorkspace.
                da.From = 1;
                da.To = 0;
                da.Duration = new Duration(TimeSpan.FromSeconds(900.0 / 1000.0));
                da.EasingFunction = new CircleEase();

                //Animation - target position
                DoubleAnimation daLeft = new DoubleAnimation();
                daLeft.From = Canvas.GetLeft(deletedWindow);
                daLeft.To = Canvas.GetLeft(deletedWindow) + 20;
                daLeft.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                daLeft.EasingFunction = new CircleEase();

                Storyboard sb = new Storyboard();
                // The control leaves the canvas only after the fade has finished. A tile kept for
                // the same key is removed at that point too, so closing a window clears both views
                // of it.
                sb.Completed += (o, e) =>
                {
                    parent.Children.Remove(deletedWindow);
                    if (parent.passivePartOfWorkspace.ContainsWindowKey(keyOfWindow))
                        parent.passivePartOfWorkspace.RemoveFromPassivPanel(keyOfWindow);
                  };
                sb.Children.Add(daLeft);
                sb.Children.Add(da);

                Storyboard.SetTarget(da, deletedWindow);
                Storyboard.SetTargetProperty(da, new PropertyPath(Canvas.OpacityProperty));

                Storyboard.SetTarget(daLeft, deletedWindow);
                Storyboard.SetTargetProperty(daLeft, new PropertyPath(Canvas.LeftProperty));

                sb.Begin();
                return true;
            }
            #endregion

            #region Add windows to workspace
            public bool AddToWorkspace(Type typeOfWindow)
            {
                // The free slot decides both whether the window can be added here and where it is
                // placed.
                var index = getIndexOfFirstFreeSlot();

                if (index < 0)
                {
                   return false;
                }
                else
                {//Create window
                    // The window type must have a public parameterless constructor and must be a
                    // UserControl that implements IOkno; it is created through reflection.
                    ConstructorInfo ci = typeOfWindow.GetConstructor(new Type[] { });
                    UserControl activeWindow = ci.Invoke(new object[] { }) as UserControl;

                    IOkno window = activeWindow as IOkno;

                    // Same cascade as in the Loaded handler: with 430 x 323.33 slots and a 70 px
                    // strip, slot 1 lands at x = 310 and y = 70 + 323.33 - 120 = 273.33.
                    double xWsp, yWsp, offset = 120;
                    //Change to right postion
                    xWsp = 0 + index * ApplicationSettings.MinWidthIOknoElements - offset * index;
                    yWsp = parent.AlertAreaHeight + index * ApplicationSettings.MinHeightIOknoElements - offset * index;

                    //Set proportion start
                    activeWindow.Width = ApplicationSettings.MinWidthIOknoElements;
                    activeWindow.Height = ApplicationSettings.MinHeightIOknoElements;

                    //Set position start
                    activeWindow.Opacity = 0;
                    // The window starts transparent and 20 px to the right of its slot; the
                    // storyboard slides it left into place while fading it in.
                    Canvas.SetTop(activeWindow, yWsp);
                    Canvas.SetLeft(activeWindow, xWsp + 20);
                    parent.Children.Add(activeWindow);
                    //Set object to workspaceStore
                    tabActiveWindow[index] = window;

                    //Animation - target opacity
                    DoubleAnimation da = new DoubleAnimation();
                    da.From = 0;
                    da.To = 1;
                    da.Duration = new Duration(TimeSpan.FromSeconds(900.0 / 1000.0));
                    da.EasingFunction = new CircleEase();

                    //Animation - target position
                    DoubleAnimation daLeft = new DoubleAnimation();
                    daLeft.From = Canvas.GetLeft(activeWindow);
                    daLeft.To = Canvas.GetLeft(activeWindow) - 20;
                    daLeft.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                    daLeft.EasingFunction = new CircleEase();

                    Storyboard sb = new Storyboard();
                    sb.Completed += (o, e) =>
                        {
                            // The held animations are removed and the end values are written as
                            // local values. This lets later code, such as ResizeWindowToWork, set
                            // Left and Opacity directly; a storyboard still holding its end value
                            // would otherwise mask those writes.
                            activeWindow.BeginAnimation(Canvas.LeftProperty, null);
                            Canvas.SetLeft(activeWindow, xWsp);
                            activeWindow.BeginAnimation(Canvas.OpacityProperty, null);
                            activeWindow.Opacity = 1;
                        };
                    sb.Children.Add(daLeft);
                    sb.Children.Add(da);
                    
                    Storyboard.SetTarget(da, activeWindow);
                    Storyboard.SetTargetProperty(da, new PropertyPath(Canvas.OpacityProperty));
                   
                    Storyboard.SetTarget(daLeft, activeWindow);
                    Storyboard.SetTargetProperty(daLeft, new PropertyPath(Canvas.LeftProperty));

                    sb.Begin();
               
                    // The new window becomes the top, active window right away, while its entrance
                    // animation is still running.
                    SetActiveOnWorkspace(window.ActiveKey);
                    return true;
                }
               
            }
           #endregion
            #region MinimalizeWindow

            /// <summary>
            /// The key must be active, because the index found is used directly. The slot is freed,
            /// and the control is returned still on the canvas so the passive part can animate it
            /// into a tile.
            /// </summary>
            public UserControl MinimalizeWindow(int windowKey)
            {
                int index = getIndexOfElement(windowKey);
                UserControl window = tabActiveWindow[index] as UserControl;
                tabActiveWindow[index] = null;
                return window;
            }
            #endregion


            /// <summary>
            /// True when at least one active slot is free.
            /// </summary>
            public bool CanMaximalize()
            {
                int index = getIndexOfFirstFreeSlot();
                if (index < 0)
                    return false;
                return true;
            }
            #region Maximalize window
            /// <summary>
            /// The tile's state tells where its window is: 0 means hidden behind the tile, 1 means
            /// shown, and 2 means shown and active.
            /// </summary>
            public void MaximalizeWindow(PassiveTile tile)
            {
                //If the window is already shown, minimize this window
                if (tile.State > 0)
                {
                    // Acts as a toggle: the tile of a window that is already shown sends the
                    // window back to its tile through the parent's minimize path.
                    parent.MinimalizeWindow(tile.ActiveElement.ActiveKey);

                }
                else
                {
                    tile.State = 1;
                    //Setup
                    double xWsp, yWsp, offset = 120;
                    //Add to store
                    int index = getIndexOfFirstFreeSlot();
                    // A restored window takes the lowest free slot, which is not necessarily the
                    // slot it left.
                    tabActiveWindow[index] = tile.ActiveElement;

                    //Add to workspace if needed
                    UserControl window = tile.ActiveElement as UserControl;
                    // A window created directly as a tile by AddToPassivePanel was never added to
                    // the canvas, while a minimized window is still on it, hidden. This check
                    // leaves exactly one child in both cases.
                    if (!parent.Children.Contains(window))
                        parent.Children.Add(window);

                    // The size is reset to the slot size, so a window enlarged by
                    // ResizeWindowToWork comes back at the default size.
                    window.Width = ApplicationSettings.MinWidthIOknoElements;
                    window.Height = ApplicationSettings.MinHeightIOknoElements;
                    window.Visibility = Visibility.Visible;


                    window.Opacity = 1;
                    //Change to right postion
                    xWsp = 0 + index * ApplicationSettings.MinWidthIOknoElements - offset * index;
                    yWsp = parent.AlertAreaHeight + index * ApplicationSettings.MinHeightIOknoElements - offset * index;

                    Canvas.SetTop(window, yWsp);
                    Canvas.SetLeft(window, xWsp + 20);

                    // Drops the translate and scale group left over from the minimize animation,
                    // which would otherwise keep drawing the window at the tile's size and
                    // position.
                    window.RenderTransform = null;

                    //Animation - target opacity
                    DoubleAnimation da = new DoubleAnimation();
                    da.From = 0;
                    da.To = 1;
                    da.Duration = new Duration(TimeSpan.FromSeconds(900.0 / 1000.0));
                    da.EasingFunction = new CircleEase();

                    //Animation - target position
                    DoubleAnimation daLeft = new DoubleAnimation();
                    daLeft.From = Canvas.GetLeft(window);
                    daLeft.To = Canvas.GetLeft(window) - 20;
                    daLeft.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                    daLeft.EasingFunction = new CircleEase();

                    Storyboard sb = new Storyboard();
                    sb.Completed += (sndr, evtArgs) =>
                    {
                        // As in AddToWorkspace, the final Left and Opacity become local values so
                        // later moves and resizes take effect.
                        window.BeginAnimation(Canvas.LeftProperty, null);
                        Canvas.SetLeft(window, xWsp);
                        window.BeginAnimation(Canvas.OpacityProperty, null);
                        window.Opacity = 1;

                    };
                    sb.Children.Add(daLeft);
                    sb.Children.Add(da);
                    
                    Storyboard.SetTarget(da, window);
                    Storyboard.SetTargetProperty(da, new PropertyPath(Canvas.OpacityProperty));

                    Storyboard.SetTarget(daLeft, window);
                    Storyboard.SetTargetProperty(daLeft, new PropertyPath(Canvas.LeftProperty));

                    sb.Begin();

                    // The window is made active at once, which also raises its tile from state 1
                    // to 2.
                    SetActiveOnWorkspace(tile.ActiveElement.ActiveKey);
                }
            }
            #endregion

            #region ContainsWindowKey
            /// <summary>
            /// True when the key is found in any active slot.
            /// </summary>
            public bool ContainsWindowKey(int windowKey)
            {
                return getIndexOfElement(windowKey) >= 0;
            }
            #endregion

            #region Resize window
            public void ResizeWindowToWork(int windowKey)
            {
                IOkno window = null;

                foreach (var item in tabActiveWindow)
                {
                    if (item != null)
                    {
                        if (item.ActiveKey == windowKey)
                        {
                            window = item;
                            break;
                        }
                    }
                }

                // Each dimension takes the preferred size, capped at the area left of the passive
                // panel and below the alert strip.
                if (window != null)
                {
                    //Calculate size to preffered size
                    double width = parent.ActualWidth - parent.PassiveAreaWidth < window.PrefferedWidth
                                       ? parent.ActualWidth - parent.PassiveAreaWidth
                                       : window.PrefferedWidth;
                    double height = parent.ActualHeight - parent.AlertAreaHeight < window.PrefferedHeight
                                    ? parent.ActualHeight - parent.AlertAreaHeight
                                    : window.PrefferedHeight;

                    // The window is centred horizontally, but only a quarter of the spare height
                    // goes above it. Example: a 1050 x 730 area with an 800 x 600 preference gives
                    // width 800, height 600, x = 125 and y = 32.5 + 70 = 102.5.
                    double x = (parent.ActualWidth - parent.PassiveAreaWidth - width) / 2;
                    double y = (parent.ActualHeight - parent.AlertAreaHeight - height) / 4 + parent.AlertAreaHeight;

                    // A window that is not a UserControl is left unchanged.
                    UserControl user = window as UserControl;
                    if (user != null)
                    {
                        DoubleAnimation daLeft = new DoubleAnimation();
                        daLeft.From = Canvas.GetLeft(user);
                        daLeft.To = x;
                        daLeft.Duration = new Duration(TimeSpan.FromSeconds(0.5));
                        daLeft.EasingFunction = new CircleEase();

                        DoubleAnimation daTop = new DoubleAnimation();
                        daTop.From = Canvas.GetTop(user);
                        daTop.To = y;
                        daTop.Duration = new Duration(TimeSpan.FromSeconds(0.5));
                        daTop.EasingFunction = new CircleEase();

                        DoubleAnimation daWidth = new DoubleAnimation();
                        // The animation starts from the rendered size, so the window grows or
                        // shrinks from whatever size it has now.
                        daWidth.From = user.ActualWidth;
                        daWidth.To = width;
                        daWidth.Duration = new Duration(TimeSpan.FromSeconds(0.5));
                        daWidth.EasingFunction = new CircleEase();

                        DoubleAnimation daHeight = new DoubleAnimation();
                        daHeight.From = user.ActualHeight;
                        daHeight.To = height;
                        daHeight.Duration = new Duration(TimeSpan.FromSeconds(0.5));
                        daHeight.EasingFunction = new CircleEase();

                        Storyboard sb = new Storyboard();
                        sb.Completed += (o, e) =>
                            {

                                // All four properties are released from the storyboard and fixed
                                // as local values, so later restores and resizes can change them.
                                user.BeginAnimation(Canvas.LeftProperty, null);
                                Canvas.SetLeft(user, x);
                                user.BeginAnimation(Canvas.TopProperty, null);
                                Canvas.SetTop(user, y);
                                user.BeginAnimation(FrameworkElement.WidthProperty, null);
                                user.Width = width;
                                user.BeginAnimation(FrameworkElement.HeightProperty, null);
                                user.Height = height;
                            };
                        sb.Children.Add(daLeft);
                        sb.Children.Add(daTop);
                        sb.Children.Add(daWidth);
                        sb.Children.Add(daHeight);
                        Storyboard.SetTarget(daLeft, user);
                        Storyboard.SetTargetProperty(daLeft, new PropertyPath(Canvas.LeftProperty));
                        Storyboard.SetTarget(daTop, user);
                        Storyboard.SetTargetProperty(daTop, new PropertyPath(Canvas.TopProperty));
                        Storyboard.SetTarget(daWidth, user);
                        Storyboard.SetTargetProperty(daWidth, new PropertyPath(UserControl.WidthProperty));
                        Storyboard.SetTarget(daHeight, user);
                        Storyboard.SetTargetProperty(daHeight, new PropertyPath(UserControl.HeightProperty));
                        sb.Begin();
                    }
                }
            }
            #endregion
        }
        #endregion
        #region Nested class - Passive part of workspace

        /// <summary>
        /// Keeps the tiles in a dense array: entries 0 to count-1 are set and the rest are null.
        /// Each tile's Top is its index times MinHeightOfPassivElement, with row 0 at the very top
        /// of the canvas.
        /// </summary>
        class PassiveWorkspace
        {
            #region Constructor

            public PassiveWorkspace(WindowsWorkspace _parent)
            {
                parent = _parent;
                // The capacity is copied once; the Loaded handler computed it before this part was
                // built.
                maxCount = ApplicationSettings.MaxCountOfPassiveElement;
                tabPssiveTile = new PassiveTile[maxCount];
                count = 0;
            }
            #endregion

            #region Private field - parent
            /// <summary>
            /// Referece to parent workspace
            /// </summary>
            WindowsWorkspace parent;
            #endregion

            #region Private fields 
            /// <summary>
            /// Tab with current exisitng small windows
            /// </summary>
            PassiveTile[] tabPssiveTile;

            /// <summary>
            /// Number of element in Workspace class
            /// </summary>
            int count;

            /// <summary>
            /// Maximum number of element
            /// </summary>
            int maxCount;
            #endregion

            #region Public method - SetActive
            /// <summary>
            /// Only the first count entries are scanned. A matching tile that already had state 2
            /// keeps it, because in the same pass it is lowered to 1 and then raised again.
            /// </summary>
            public void SetActiveTile(int activeKey)
            {
                for (int i = 0; i < count; i++)
                {
                    if (tabPssiveTile[i].State == 2) // pervious one
                        tabPssiveTile[i].State = 1;
                    if (tabPssiveTile[i].ActiveElement.ActiveKey == activeKey)
                        tabPssiveTile[i].State = 2; // New active one

                }
            }

            #endregion

            #region Add to passive panel
            /// <summary>
            /// Public method which add new window to passiv panel
            /// </summary>
            /// <param name="typeOfWindow">The type of window that has to be added</param>
            /// <returns>If there is no space in panel, method return false</returns>
            public bool AddToPassivePanel(Type typeOfWindow)
            {
                // When the panel is full, nothing is created and false is returned, which makes
                // the caller show the no-space message.
                if (count >= maxCount)
                    return false;

                // Create element
                ConstructorInfo ci = typeOfWindow.GetConstructor(new Type[] { });
                UserControl passiveWindow = ci.Invoke(new object[] { }) as UserControl;

                if (passiveWindow != null)
                {
                    // Top of the next free row: with two tiles and 60 px rows, this is 120.
                    int originalTopValue = count * ApplicationSettings.MinHeightOfPassivElement;

                    IOkno window = passiveWindow as IOkno;
                    // State 0 means the window is not shown. Only the tile goes onto the canvas;
                    // the window control itself is added later, if the tile is maximized.
                    PassiveTile newPassivTile = new PassiveTile(window.WindowTitle, window, 0);
                    newPassivTile.State = 0;
                    tabPssiveTile[count++] = newPassivTile;

                    //Set proportion
                    newPassivTile.Width = parent.PassiveAreaWidth;
                    newPassivTile.Height = ApplicationSettings.MinHeightOfPassivElement;

                    //Setup position
                    newPassivTile.Opacity = 0;
                    // The tile starts half a row higher, at 90 in the example above, and slides
                    // down into its row while fading in.
                    Canvas.SetTop(newPassivTile, originalTopValue - ApplicationSettings.MinHeightOfPassivElement / 2);
                    Canvas.SetLeft(newPassivTile, parent.ActualWidth - parent.PassiveAreaWidth);
                    parent.Children.Add(newPassivTile);

                    //Animtion for element
                    DoubleAnimation da = new DoubleAnimation();
                    da.From = 0;
                    da.To = 1;
                    da.Duration = new Duration(TimeSpan.FromSeconds(900.0 / 1000.0));
                    da.EasingFunction = new CircleEase();

                    DoubleAnimation daTop = new DoubleAnimation();
                    daTop.From = Canvas.GetTop(newPassivTile);
                    daTop.To = originalTopValue;
                    daTop.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                    daTop.EasingFunction = new CircleEase();

                    Storyboard sb = new Storyboard();
                    sb.Completed += (o, e) =>
                        {
                            // The final Top and Opacity are fixed as local values, so a later
                            // removal can animate the tile upward from its row.
                            newPassivTile.BeginAnimation(Canvas.TopProperty, null);
                            Canvas.SetTop(newPassivTile, originalTopValue);
                            newPassivTile.BeginAnimation(Canvas.OpacityProperty, null);
                            newPassivTile.Opacity = 1;
                        };
                    sb.Children.Add(daTop);
                    sb.Children.Add(da);

                    Storyboard.SetTarget(da, newPassivTile);
                    Storyboard.SetTargetProperty(da, new PropertyPath(Canvas.OpacityProperty));

                    Storyboard.SetTarget(daTop, newPassivTile);
                    Storyboard.SetTargetProperty(daTop, new PropertyPath(Canvas.TopProperty));

                    sb.Begin();
                }
                return true;
            }

            /// <summary>
            /// Same tile setup as AddToPassivePanel, but for an existing window that is being
            /// minimized. Capacity is not checked here, because MinimalizeWindow checks it through
            /// CanMinimzlize first.
            /// </summary>
            private void addToPassivePanel(IOkno hideElement)
            {

                int originalTopValue = count * ApplicationSettings.MinHeightOfPassivElement;


                //Create new panel for tile
                PassiveTile newPassivTile = new PassiveTile(hideElement.WindowTitle, hideElement, 0);
                tabPssiveTile[count++] = newPassivTile;

                //Set proportion
                newPassivTile.Width = parent.PassiveAreaWidth;
                newPassivTile.Height = ApplicationSettings.MinHeightOfPassivElement;

                //Setup position
                newPassivTile.Opacity = 0;
                //Change to right postion
                Canvas.SetTop(newPassivTile, originalTopValue - ApplicationSettings.MinHeightOfPassivElement / 2);
                Canvas.SetLeft(newPassivTile, parent.ActualWidth - parent.PassiveAreaWidth);
                parent.Children.Add(newPassivTile);

                //Animtion for element
                DoubleAnimation da = new DoubleAnimation();
                da.From = 0;
                da.To = 1;
                da.Duration = new Duration(TimeSpan.FromSeconds(900.0 / 1000.0));
                da.EasingFunction = new CircleEase();

                DoubleAnimation daTop = new DoubleAnimation();
                daTop.From = Canvas.GetTop(newPassivTile);
                daTop.To = originalTopValue;
                daTop.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                daTop.EasingFunction = new CircleEase();

                Storyboard sb = new Storyboard();
                sb.Completed += (o, e) =>
                {
                    newPassivTile.BeginAnimation(Canvas.TopProperty, null);
                    Canvas.SetTop(newPassivTile, originalTopValue);
                    newPassivTile.BeginAnimation(Canvas.OpacityProperty, null);
                    newPassivTile.Opacity = 1;
                };
                sb.Children.Add(daTop);
                sb.Children.Add(da);

                Storyboard.SetTarget(da, newPassivTile);
                Storyboard.SetTargetProperty(da, new PropertyPath(Canvas.OpacityProperty));

                Storyboard.SetTarget(daTop, newPassivTile);
                Storyboard.SetTargetProperty(daTop, new PropertyPath(Canvas.TopProperty));

                sb.Begin();
            }
            public bool RemoveFromPassivPanel(int keyOfWindow)
            {
                
                // Searches the whole array, skipping the null entries after count.
                var index = Array.FindIndex(tabPssiveTile, t => t != null && t.ActiveElement.ActiveKey == keyOfWindow);
                if (index < 0)
                    return false;
                var deletedTile = tabPssiveTile[index];
                // The tile fades and moves up one row in 0.3 s. The same storyboard moves every
                // tile below it up one row, closing the gap.
                DoubleAnimation da = new DoubleAnimation();
                da.From = 1;
                da.To = 0;
                da.Duration = new Duration(TimeSpan.FromSeconds(300.0 / 1000.0));
                da.EasingFunction = new CircleEase();

                DoubleAnimation daTop = new DoubleAnimation();
                daTop.From = Canvas.GetTop(deletedTile);
                daTop.To = Canvas.GetTop(deletedTile) - ApplicationSettings.MinHeightOfPassivElement;
                daTop.Duration = new Duration(TimeSpan.FromSeconds(300.0 / 1000.0));
                daTop.EasingFunction = new CircleEase();

                
                Storyboard sb = new Storyboard();
                // Compaction waits for the animation to finish, so until then count and the array
                // still include the removed tile.
                sb.Completed += (o, e) =>
                    {
                        parent.Children.Remove(deletedTile);
                        // Later tiles shift down by one index and the last used entry is cleared.
                        // For example, tiles a b c d with b removed become a c d null, and count
                        // drops from 4 to 3, matching the rows the animation moved them to.
                        for (int i = index; i < count; i++)
                        {
                            if (i < count - 1)
                                tabPssiveTile[i] = tabPssiveTile[i + 1];
                            else
                                tabPssiveTile[i] = null;

                        }
                        count--;
                        // A hidden window behind the tile is taken off the canvas too; a window
                        // created only as a tile was never on it.
                        UserControl win = deletedTile.ActiveElement as UserControl;
                        if (win != null && parent.Children.Contains(win))
                                parent.Children.Remove(win);
                        
                };
                sb.Children.Add(da);
                sb.Children.Add(daTop);

                
                Storyboard.SetTarget(da, deletedTile);
                Storyboard.SetTargetProperty(da, new PropertyPath(Canvas.OpacityProperty));

                Storyboard.SetTarget(daTop, deletedTile);
                Storyboard.SetTargetProperty(daTop, new PropertyPath(Canvas.TopProperty));
                for (int i = index + 1; i < count; i++)//acctualization positon
                {
                    PassiveTile t = tabPssiveTile[i];
                    DoubleAnimation daNextTileTop = new DoubleAnimation();
                    daNextTileTop.From = Canvas.GetTop(t);
                    daNextTileTop.To = Canvas.GetTop(t) - ApplicationSettings.MinHeightOfPassivElement;
                    daNextTileTop.Duration = new Duration(TimeSpan.FromSeconds(300.0 / 1000.0));
                    daNextTileTop.EasingFunction = new CircleEase();
                    sb.Children.Add(daNextTileTop);
                    Storyboard.SetTarget(daNextTileTop, t);
                    Storyboard.SetTargetProperty(daNextTileTop, new PropertyPath(Canvas.TopProperty));

                }
                sb.Begin();
                return true;
            }
            /// <summary>
            /// True when the window already has a tile, which will be reused, or when the panel
            /// still has a free row.
            /// </summary>
            public bool CanMinimzlize(int windowKey)
            {
                var index = -1;
                for (int i = 0; i < count; i++)
                {
                    if (tabPssiveTile[i].ActiveElement.ActiveKey == windowKey)
                    {
                        index = i;
                        break;
                    }
                }
                if (index < 0 && count >= maxCount)
                    return false;
                return true;
            }

            public void MinimalizeWindowToTile(UserControl window)
            {

                //window needed to be minimalize
                IOkno element = window as IOkno;

                //Small window is already of active - the all infermation about tile will updating
                int index = -1;
                // An existing tile is reused and set back to state 0; its index decides where the
                // window shrinks to.
                for (int i = 0; i < count; i++)
                {
                    if (tabPssiveTile[i].ActiveElement.ActiveKey == element.ActiveKey)
                    {
                        tabPssiveTile[i].State = 0;
                        index = i;
                        break;
                    }
                }
                //Add new tile to passiv panel
                if (index < 0)
                {
                    // Read before addToPassivePanel increments count, so index is the row of the
                    // new tile.
                    index = count;
                    addToPassivePanel(element);
                }

                //Animation - Change position

                double activeX = Canvas.GetLeft(window);
                double activeY = Canvas.GetTop(window);

                // Origin of the transforms, in units of the window's own size, placed at the
                // tile's top-left corner relative to the window.
                double relativeX = (parent.ActualWidth - parent.PassiveAreaWidth - activeX) / window.ActualWidth;
                double relativeY = (index * ApplicationSettings.MinHeightOfPassivElement - activeY) / window.ActualHeight;


                window.Opacity = 1;
                //Set relative scale transformation
                TransformGroup tg = new TransformGroup();
                var tt = new TranslateTransform();
                tt.X = 0;
                tt.Y = 0;
                // The names include the transform's hash code so that repeated minimizes register
                // distinct names on the window; the storyboard animations reach the transforms
                // through these names.
                var translationName = "myTranslation" + tt.GetHashCode();
                window.RegisterName(translationName, tt);
                tg.Children.Add(tt);

                var st = new ScaleTransform();
                st.ScaleX = 1;
                st.ScaleY = 1;
                var scaleName = "myTranslation" + st.GetHashCode();
                window.RegisterName(scaleName, st);

                tg.Children.Add(st);
                window.RenderTransform = tg;
                window.RenderTransformOrigin = new Point(relativeX, relativeY);
                //Animation change size
                Storyboard sb = new Storyboard();

                // The fade-out lasts 0.8 s, the same time as the move and the scale.
                DoubleAnimation da = new DoubleAnimation();
                da.From = 1;
                da.To = 0;
                da.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                da.EasingFunction = new CircleEase();
                Storyboard.SetTarget(da, window);
                Storyboard.SetTargetProperty(da, new PropertyPath(Canvas.OpacityProperty));


                DoubleAnimation daTranslateY = new DoubleAnimation();
                daTranslateY.From = 0;

                // Equals relativeY times the window height, so the translation and the origin
                // point agree.
                daTranslateY.To = (index * ApplicationSettings.MinHeightOfPassivElement - activeY);
                daTranslateY.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                daTranslateY.EasingFunction = new CircleEase();
                Storyboard.SetTargetName(daTranslateY, translationName);
                Storyboard.SetTargetProperty(daTranslateY, new PropertyPath(TranslateTransform.YProperty));

                DoubleAnimation daTranslateX = new DoubleAnimation();
                daTranslateX.From = 0;
                daTranslateX.To = parent.ActualWidth - parent.PassiveAreaWidth - activeX;
                daTranslateX.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                daTranslateX.EasingFunction = new CircleEase();
                Storyboard.SetTargetName(daTranslateX, translationName);
                Storyboard.SetTargetProperty(daTranslateX, new PropertyPath(TranslateTransform.XProperty));

                DoubleAnimation daScaleY = new DoubleAnimation();
                daScaleY.From = 1;
                daScaleY.To = ApplicationSettings.MinHeightOfPassivElement / window.ActualHeight;
                daScaleY.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                daScaleY.EasingFunction = new CircleEase();
                Storyboard.SetTargetName(daScaleY, scaleName);
                Storyboard.SetTargetProperty(daScaleY, new PropertyPath(ScaleTransform.ScaleYProperty));

                DoubleAnimation daScaleX = new DoubleAnimation();
                daScaleX.From = 1;
                daScaleX.To = parent.PassiveAreaWidth / window.ActualWidth;
                daScaleX.Duration = new Duration(TimeSpan.FromSeconds(800.0 / 1000.0));
                daScaleX.EasingFunction = new CircleEase();
                Storyboard.SetTargetName(daScaleX, scaleName);
                Storyboard.SetTargetProperty(daScaleX, new PropertyPath(ScaleTransform.ScaleXProperty));

                var storyboardName = "s" + sb.GetHashCode();
                window.Resources.Add(storyboardName, sb);

                // On completion the names and the stored storyboard are released. The window is
                // hidden but stays on the canvas with its final transform until MaximalizeWindow
                // clears it, and clearing the opacity animation brings back the local value 1.
                sb.Completed += (sndr, evtArgs) =>
                {
                    //Remove from resource
                    window.Resources.Remove(storyboardName);
                    window.UnregisterName(translationName);
                    window.UnregisterName(scaleName);                    
                    //Hide window and end animation
                    window.Visibility = Visibility.Hidden;

                    window.BeginAnimation(ScaleTransform.ScaleXProperty, null);
                    window.BeginAnimation(ScaleTransform.ScaleYProperty, null);
                    window.BeginAnimation(TranslateTransform.YProperty, null);
                    window.BeginAnimation(TranslateTransform.XProperty, null);
                    window.BeginAnimation(Canvas.OpacityProperty, null);

                };
                sb.Children.Add(da);
                sb.Children.Add(daTranslateY);
                sb.Children.Add(daTranslateX);
                sb.Children.Add(daScaleY);
                sb.Children.Add(daScaleX);

                
                sb.Begin();

            }
            /// <summary>
            /// Returns the first tile in the array with the key, or null when none matches.
            /// </summary>
            public PassiveTile GetTileToMaximalizeWindow(int windowKey)
            {
                return Array.Find(tabPssiveTile, t => t.ActiveElement.ActiveKey == windowKey);
            }
            /// <summary>
            /// Checks only the first count entries.
            /// </summary>
            public bool ContainsWindowKey(int windowKey)
            {
                for (int i = 0; i < count; i++)
                {
                    if (tabPssiveTile[i].ActiveElement.ActiveKey == windowKey)
                        return true;
                }
                return false;
            }
            #endregion
        }
        #endregion



    }
   
}
