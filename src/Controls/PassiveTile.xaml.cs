/*
 * A WPF tile control shows a title and a numeric state for one IOkno element, and its two commands
 * broadcast that element's ActiveKey through the MVVM Light default Messenger. Close sends it with
 * the "ZBH" token and maximize with the "ZBHMamimalizeWindow" token, so only recipients registered
 * for the same token receive it.
 */
namespace ZarzadzanieHotelem.Controls
{
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System.Windows;
    using System.Windows.Controls;
    using ZarzadzanieHotelem.Contracts;

    /// <summary>
    /// Interaction logic for PassiveTile.xaml
    /// </summary>
    public partial class PassiveTile : UserControl
    {
        /// <summary>
        /// Registered as a dependency property so XAML can bind to the title; the default is null
        /// until the constructor sets it.
        /// </summary>
        public static readonly DependencyProperty TileTitleProperty = DependencyProperty.Register("TileTitle", typeof(string), typeof(PassiveTile), new PropertyMetadata(null));
        /// <summary>
        /// Holds the tile's state as an integer, defaulting to 0.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register("State", typeof(int), typeof(PassiveTile), new PropertyMetadata(0));
        /// <summary>
        /// Plain backing field, so changing ActiveElement raises no change notification to
        /// bindings.
        /// </summary>
        private IOkno element;

        public PassiveTile(string tileTitle, IOkno iOknoElement, int state)
        {
            // Loads the XAML before any property is assigned.
            this.InitializeComponent();
            this.TileTitle = tileTitle;
            this.ActiveElement = iOknoElement;
            this.State = state;
        }

        public IOkno ActiveElement
        {
            get
            {
                return this.element;
            }
            set
            {
                this.element = value;
            }
        }

        public string TileTitle
        {
            get
            {
                return (string)GetValue(TileTitleProperty);
            }

            set
            {
                SetValue(TileTitleProperty, value);
            }
        }

        public int State
        {
            get
            {
                return (int)GetValue(StateProperty);
            }
            
            set
            {
                SetValue(StateProperty, value);
            }
        }
        
        /// <summary>
        /// A new command is built on every get and can always execute; executing it requires
        /// ActiveElement to be non-null.
        /// </summary>
        public RelayCommand CloseTileCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<int>(this.ActiveElement.ActiveKey, "ZBH");
                },
                () => true);
            }
        }

        /// <summary>
        /// Same as the close command but with its own token, so recipients tell the two requests
        /// apart.
        /// </summary>
        public RelayCommand MaximalizeWindowCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<int>(this.ActiveElement.ActiveKey, "ZBHMamimalizeWindow");
                },
                () => true);
            }
        }
    }
}
