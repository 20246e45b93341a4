/*
 * Defines a side-menu item control with bindable properties for two commands, an icon geometry, a
 * title and the visibility of the add action. Its mouse handlers animate the action-button panel
 * StackPanelButtonyAkcji. Entering the control slides the panel sideways into place and fades it
 * in, and leaving fades it out. Each event builds a fresh storyboard. Starting it on the same
 * panel properties takes over from one still running, so quick in-and-out movement does not stack
 * animations.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ZarzadzanieHotelem.Controls
{
    public partial class ModernMenuItem : UserControl
    {
        /// <summary>
        /// Registered without metadata, so this command is null until a caller sets or binds it;
        /// the same holds for the other command, the icon and the title.
        /// </summary>
        public static readonly DependencyProperty AddOneceCommandProperty =
            DependencyProperty.Register("AddOneceCommand", typeof(ICommand), typeof(ModernMenuItem));

        public static readonly DependencyProperty ShowAllCommandProperty =
            DependencyProperty.Register("ShowAllCommand", typeof(ICommand), typeof(ModernMenuItem));

        public static readonly DependencyProperty IconDataProperty =
            DependencyProperty.Register("IconData", typeof(Geometry), typeof(ModernMenuItem));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ModernMenuItem));

        /// <summary>
        /// Defaults to Visible, so the add action shows unless a caller hides it.
        /// </summary>
        public static readonly DependencyProperty AddElementVisibilityProperty =
            DependencyProperty.Register("AddElementVisibility", typeof(Visibility), typeof(ModernMenuItem),
                new PropertyMetadata(Visibility.Visible));

        public ModernMenuItem()
        {
            // Loads the XAML, which creates the StackPanelButtonyAkcji field that both mouse
            // handlers target.
            InitializeComponent();
        }

        public ICommand AddOneceCommand
        {
            get { return (ICommand)GetValue(AddOneceCommandProperty); }
            set { SetValue(AddOneceCommandProperty, value); }
        }

        public ICommand ShowAllCommand
        {
            get { return (ICommand)GetValue(ShowAllCommandProperty); }
            set { SetValue(ShowAllCommandProperty, value); }
        }

        public Geometry IconData
        {
            get { return (Geometry)GetValue(IconDataProperty); }
            set { SetValue(IconDataProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Visibility AddElementVisibility
        {
            get { return (Visibility)GetValue(AddElementVisibilityProperty); }
            set { SetValue(AddElementVisibilityProperty, value); }
        }

        /// <summary>
        /// Animacja, gdy użytkownik najedzie kursorem na element z panelu bocznego
        /// </summary>
        private void ModernMenuItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // A left margin of 5 with a right margin of -5 shifts the panel 5 units right without
            // changing its width; easing back to zero slides it left into place over 0.3 s.
            ThicknessAnimation ta = new ThicknessAnimation()
            {
                From = new Thickness(5, 0, -5, 0),
                To = new Thickness(0, 0, 0, 0),
                Duration = TimeSpan.FromSeconds(0.3),
                EasingFunction = new CircleEase()
            };

            // The fade lasts 0.2 s against the 0.3 s slide, so the panel is fully opaque before it
            // stops moving.
            DoubleAnimation da = new DoubleAnimation()
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromSeconds(0.2),
                EasingFunction = new CircleEase(),
            };

            // One storyboard holds both animations, so a single Begin starts them together.
            Storyboard stb = new Storyboard();
            stb.Children.Add(ta);
            stb.Children.Add(da);

            Storyboard.SetTarget(ta, StackPanelButtonyAkcji);
            Storyboard.SetTargetProperty(ta, new PropertyPath(StackPanel.MarginProperty));
            Storyboard.SetTarget(da, StackPanelButtonyAkcji);
            Storyboard.SetTargetProperty(da, new PropertyPath(StackPanel.OpacityProperty));

            // With the default handoff this replaces any animation already running on Margin and
            // Opacity, and the end values are held after it finishes.
            stb.Begin();
        }

        /// <summary>
        /// Animacja, gdy kursor "zejdzie" z elementu
        /// </summary>
        private void ModernMenuItem_MouseLeave(object sender, MouseEventArgs e)
        {
            ThicknessAnimation ta = new ThicknessAnimation()
            {
                From = new Thickness(5, 0, -5, 0),
                To = new Thickness(0, 0, 0, 0),
                Duration = TimeSpan.FromSeconds(0.3),
                EasingFunction = new CircleEase()
            };

            // Fades from 1 to 0 in 0.2 s; because the storyboard holds its final value, the panel
            // stays invisible until the next MouseEnter.
            DoubleAnimation da = new DoubleAnimation()
            {
                From = 1,
                To = 0,
                Duration = TimeSpan.FromSeconds(0.2),
                EasingFunction = new CircleEase(),
            };

            Storyboard stb = new Storyboard();
            stb.Children.Add(ta);
            stb.Children.Add(da);

            Storyboard.SetTarget(ta, StackPanelButtonyAkcji);
            Storyboard.SetTargetProperty(ta, new PropertyPath(StackPanel.MarginProperty));
            Storyboard.SetTarget(da, StackPanelButtonyAkcji);
            Storyboard.SetTargetProperty(da, new PropertyPath(StackPanel.OpacityProperty));

            stb.Begin();
        }
    }
}
