/*
 * Shows an animated overlay that serves MVVM Light messages. An open message carries a view type
 * and a reply token; the layer builds the view through its parameterless constructor, puts it in
 * ChoiceElement and fades in. A close message sends ChoiceStorage.ObjectFromChoice to whoever
 * registered with the stored token and then fades out. When the fade-out ends LayerCollapsed
 * becomes true, which the control's style turns into Visibility Collapsed. Only one token is kept,
 * so a second open before a close replaces the first requester.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZarzadzanieHotelem.Model.TypesForView;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using System.Windows.Media.Animation;

namespace ZarzadzanieHotelem.Controls
{
    public partial class DataChoiceLayer : UserControl
    {
        /// <summary>
        /// LayerCollapsed defaults to false, so the control is not collapsed before the first close
        /// even though both inner grids start at opacity 0.
        /// </summary>
        public static readonly DependencyProperty LayerCollapsedProperty;
        public static readonly DependencyProperty ChoiceElementProperty;

        /// <summary>
        /// Set by each open message and read by the close handler as the messenger token, so only
        /// recipients registered for object with this same token receive the choice.
        /// </summary>
        private int addressToken;

        static DataChoiceLayer() {
            LayerCollapsedProperty = DependencyProperty.Register("LayerCollapsed", typeof(bool), typeof(DataChoiceLayer), new PropertyMetadata(false));
            ChoiceElementProperty = DependencyProperty.Register("ChoiceElement", typeof(Control), typeof(DataChoiceLayer));
        }

        public DataChoiceLayer()
        {
            InitializeComponent();
            //regiser for open
            Messenger.Default.Register<TokenTypeMessage>(this, "ChoiceLayerMSGOpen", p =>
            {
                addressToken = p.Tokem;
                // A type without a public parameterless constructor yields null here, and the
                // Invoke on the next line then throws.
                var contr = p.ViewType.GetConstructor(new Type[] { });
                var view = contr.Invoke(new object[] {}) as UserControl;             
                // If the created object is not a UserControl, ChoiceElement keeps its previous
                // content but the layer still opens.
                if (view != null)
                {
                    ChoiceElement = view;
                }
                this.openLayer();
            }
            );

            //register for close
            Messenger.Default.Register<int>(this, "ChoiceLayerMSGClose", p =>
            {
                // The reply goes out before the fade-out starts. The close button skips this
                // handler, so it hides the layer without sending anything.
                Messenger.Default.Send<object>(ChoiceStorage.ObjectFromChoice, addressToken);
                this.closeLayer();
            }
            );
        }

        public bool LayerCollapsed
        {
            get
            {
                return (bool)GetValue(LayerCollapsedProperty);
            }
            set
            {
                SetValue(LayerCollapsedProperty, value);
            }
        }

        public Control ChoiceElement
        {
            get
            {
                return (Control)GetValue(ChoiceElementProperty);
            }
            set
            {
                SetValue(ChoiceElementProperty, value);
            }
        }
        private void closeLayer() {
            // On close, the control layer fades over 0 to 0.3 s and the background waits 0.6 s
            // before fading over 0.6 to 0.9 s, so the dimming outlasts the content.
            DoubleAnimation animationOpacityBack = new DoubleAnimation()
            {
                From = 1,
                To = 0,
                Duration = TimeSpan.FromSeconds(0.3),
                BeginTime = TimeSpan.FromSeconds(0.6),
                EasingFunction = new CircleEase()
            };

            DoubleAnimation animationOpacityControl = new DoubleAnimation()
            {
                From = 1,
                To = 0,
                Duration = TimeSpan.FromSeconds(0.3),
                EasingFunction = new CircleEase()

            };

            Storyboard.SetTarget(animationOpacityBack, BackgroundLayer);
            Storyboard.SetTargetProperty(animationOpacityBack, new PropertyPath(Grid.OpacityProperty));

            Storyboard.SetTarget(animationOpacityControl, ControlLayer);
            Storyboard.SetTargetProperty(animationOpacityControl, new PropertyPath(Grid.OpacityProperty));

            Storyboard sb = new Storyboard();
            sb.Children.Add(animationOpacityBack);
            sb.Children.Add(animationOpacityControl);

            // Collapsing only after both animations finish keeps the overlay visible while it
            // fades; collapsing earlier would hide it at once.
            sb.Completed += (object o, EventArgs e) => LayerCollapsed = true;

            sb.Begin();
            
        }

        private void openLayer() {
            // Opening mirrors closing: the background dims over 0 to 0.3 s, and the content waits
            // 0.6 s, leaving 0.3 s with only the dimmed background shown.
            DoubleAnimation animationOpacityBack = new DoubleAnimation()
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromSeconds(0.3)
            };

            DoubleAnimation animationOpacityControl = new DoubleAnimation()
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromSeconds(0.3),
                BeginTime = TimeSpan.FromSeconds(0.6)
            };

            Storyboard.SetTarget(animationOpacityBack, BackgroundLayer);
            Storyboard.SetTargetProperty(animationOpacityBack, new PropertyPath(Grid.OpacityProperty));

            Storyboard.SetTarget(animationOpacityControl, ControlLayer);
            Storyboard.SetTargetProperty(animationOpacityControl, new PropertyPath(Grid.OpacityProperty));

            Storyboard sb = new Storyboard();
            sb.Children.Add(animationOpacityBack);
            sb.Children.Add(animationOpacityControl);

            // Visibility must come back before the storyboard starts, or the fade-in would run on
            // a collapsed control and not be seen.
            LayerCollapsed = false;

            sb.Begin();
            
        }

        private void BtnZamknij_Click(object sender, RoutedEventArgs e)
        {
            this.closeLayer();
        }
    }
}
