using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;

namespace ZarzadzanieHotelem.Controls
{
    /// <summary>
    /// mechanizm tworzący webowe powiadomienia i przesyłający je na ekran
    /// </summary>
    public partial class ModernMessageBox : UserControl
    {
        public static readonly DependencyProperty MessageBoxCollapsedProperty =
            DependencyProperty.Register("MessageBoxCollapsed", typeof(bool), typeof(ModernMessageBox), new PropertyMetadata(false));

        public static readonly DependencyProperty IconDataProperty =
            DependencyProperty.Register("IconData", typeof(Geometry), typeof(ModernMessageBox), new PropertyMetadata(null));

        public static readonly DependencyProperty TextMesageBoxProperty =
            DependencyProperty.Register("TextMesageBox", typeof(string), typeof(ModernMessageBox), new PropertyMetadata(null));

        /// <summary>
        /// propercja przechowująca informację o włączonym/wyłączonym powiadomieniu
        /// </summary>
        public bool MessageBoxCollapsed
        {
            get { return (bool)GetValue(MessageBoxCollapsedProperty); }
            set { SetValue(MessageBoxCollapsedProperty, value); }
        }

        /// <summary>
        /// propercja przechowująca informację o ikonie, która powinna być wyświetlona
        /// </summary>
        public Geometry IconData
        {
            get { return (Geometry)GetValue(IconDataProperty); }
            set { SetValue(IconDataProperty, value); }
        }

        /// <summary>
        /// propercja przechowująca informację o treści powiadomienia
        /// </summary>
        public string TextMesageBox
        {
            get { return (string)GetValue(TextMesageBoxProperty); }
            set { SetValue(TextMesageBoxProperty, value); }
        }

        /// <summary>
        /// kolejka przechowująca wiadomości na wejściu
        /// </summary>
        private Queue<Message> messageQueue;

        /// <summary>
        /// informuje czy aktualnie wyświetlany jest message
        /// </summary>
        private bool isMessage;

        /// <summary>
        /// informuje czy message jest w trakcie zanikania
        /// </summary>
        private bool isHiding;

        /// <summary>
        /// konstruktor
        /// </summary>
        public ModernMessageBox()
        {
            //tworzy komponenty wizualne
            InitializeComponent();

            //tworzy kolejkę i przypisuje do flagi wartość false
            messageQueue = new Queue<Message>();
            isMessage = false;
            
            //nasłuchuje na wiadomości z MessageBoxViewModel
            Messenger.Default.Register<Message>(this,manageMessage);
        }

        /// <summary>
        /// metoda odpowiadająca za zanik message-a (odpowiednie story boardy) - wybierane kliknięcie na treść na message
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            //drugie kliknięcie w trakcie zanikania nie uruchamia drugiego zaniku
            if (isHiding)
                return;
            isHiding = true;

            //ustawienie animacji opacity tła i boksu risowanego messege-a
            var backgroundMessageAnimation = new DoubleAnimation()
            {
                From = 1d,
                To = 0d,
                Duration = TimeSpan.FromSeconds(0.3),
                BeginTime = TimeSpan.FromSeconds(0.6),
                EasingFunction = new CircleEase()
            };
            var borderMessageAnimation = new DoubleAnimation()
            {
                From = 1d,
                To = 0d,
                Duration = TimeSpan.FromSeconds(0.3),
                EasingFunction = new CircleEase()
            };

            //przypisanie animacji do elementów z xaml i określenie, które widłości będą animowane
            Storyboard.SetTarget(backgroundMessageAnimation, BackgroundMessage);
            Storyboard.SetTargetProperty(backgroundMessageAnimation, new PropertyPath(OpacityProperty));
            Storyboard.SetTarget(borderMessageAnimation, BorderMessage);
            Storyboard.SetTargetProperty(borderMessageAnimation, new PropertyPath(OpacityProperty));

            //tworzenie story board
            var storyboardHide = new Storyboard();
            storyboardHide.Completed += (o, arg) =>
            {
                //po zakończeniu chowa powiadomienie, sprawdza czy znajdują się jakieś wiadomości w kolejce
                // w przypadku wystąpienia wiadomości przekazuje ją do metody odpowiedzialnej za wyświetlenie powiadomienia
                isMessage = false;
                isHiding = false;
                MessageBoxCollapsed = true;
                if (messageQueue.Count!=0)
                    showMessage(messageQueue.Dequeue());
            };

            //przekazuje animacje do story
            storyboardHide.Children.Add(backgroundMessageAnimation);
            storyboardHide.Children.Add(borderMessageAnimation);

            //wyłącza powiadomienie i uruhamia story board
            MessageBoxCollapsed = false;
            storyboardHide.Begin();
        }

        /// <summary>
        /// metoda zarządza wyświetlaniniem message i ich kolejkowaniem
        /// </summary>
        /// <param name="message"></param>
        private void manageMessage(Message message)
        {
            //jeśli wyświetlane jest już jakieś powiadomienie
            if (isMessage)
            {
                // dodaje do kolejki
                messageQueue.Enqueue(message);
            }
            else
            {
                //wyświetlanie message
                showMessage(message);
            }
        }

        /// <summary>
        /// metoda wyświetlająca żądane powiadomienie
        /// </summary>
        /// <param name="message"></param>
        private void showMessage(Message message)
        {
            //zmiennej isMessage przypisanie wartości - powiadomienie jest w trakcie wyswietlania
            isMessage = true;

            //przypisanie wiadomości tekstu
            TextMesageBox = message.Text;

            //w zależności od rodzaju wiadomości przypisuje do ikony odpowiedni obrazek
            switch (message.TypeMessage)
            {
                case TypeOfMessage.Error:
                    IconData = Application.Current.Resources["appbar_lightning"] as Geometry;
                    break;
                case TypeOfMessage.Information:
                    IconData = Application.Current.Resources["appbar_information_circle"] as Geometry;
                    break;
                case TypeOfMessage.Danger:
                    IconData = Application.Current.Resources["appbar_radioactive"] as Geometry;
                    break;
                case TypeOfMessage.Tip:
                    IconData = Application.Current.Resources["appbar_lightbulb"] as Geometry;
                    break;
                default:
                    IconData = Application.Current.Resources["appbar_star"] as Geometry;
                    break;
            }

            //ustawienie animacji opacity tła i boksu risowanego messege-a
            var backgroundMessageAnimation = new DoubleAnimation()
            {
                From = 0d,
                To = 1d,
                Duration = TimeSpan.FromSeconds(0.3)
            };
            var borderMessageAnimation = new DoubleAnimation()
            {
                From = 0d,
                To = 1d,
                Duration = TimeSpan.FromSeconds(0.3),
                BeginTime = TimeSpan.FromSeconds(0.6)
            };

            //ustawienie animacji opacity lewgo i prawgo "zielonego pasa"
            var leftRecAnimation = new DoubleAnimation()
            {
                From = 1d,
                To = 0d,
                Duration = TimeSpan.FromSeconds(0.3),
                BeginTime=TimeSpan.FromSeconds(0.3)
            };
            var rightRecAnimation = new DoubleAnimation()
            {
                From = 1d,
                To = 0d,
                Duration = TimeSpan.FromSeconds(0.3),
                BeginTime = TimeSpan.FromSeconds(0.3)
            };

            //przypisanie w/w animacji do elementów z xaml i określenie, które widłości będą animowane
            Storyboard.SetTarget(backgroundMessageAnimation, BackgroundMessage);
            Storyboard.SetTargetProperty(backgroundMessageAnimation, new PropertyPath(OpacityProperty));
            Storyboard.SetTarget(borderMessageAnimation, BorderMessage);
            Storyboard.SetTargetProperty(borderMessageAnimation, new PropertyPath(OpacityProperty));
            Storyboard.SetTarget(leftRecAnimation, LeftRec);
            Storyboard.SetTargetProperty(leftRecAnimation, new PropertyPath(OpacityProperty));
            Storyboard.SetTarget(rightRecAnimation, RightRec);
            Storyboard.SetTargetProperty(rightRecAnimation, new PropertyPath(OpacityProperty));

            //tworzenie story board
            var storyboardShow = new Storyboard();

            //przekazuje animacje do story
            storyboardShow.Children.Add(backgroundMessageAnimation);
            storyboardShow.Children.Add(borderMessageAnimation);
            storyboardShow.Children.Add(leftRecAnimation);
            storyboardShow.Children.Add(rightRecAnimation);

            //włącza powiadomienie i uruhamia story board
            MessageBoxCollapsed = false;
            storyboardShow.Begin();
        }

        /// <summary>
        /// zakończenie wyświetlania powiadomienia powoduje zajście wydarzenia odpowiedzialnego za chowanie powiadomienia
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            MessageBox_MouseUp(null, null);
        }
    }
}
