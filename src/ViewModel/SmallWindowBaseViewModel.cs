/*
 * Base view model for small child windows that talks to its host only through the MVVM Light
 * messenger and identifies itself by ActiveKey. The activate, minimise, fit and close commands
 * each send ActiveKey as an int under their own token. A recipient therefore tells the actions
 * apart by token and the windows by key. The save command calls the virtual sendData, which is
 * empty here and is overridden by derived windows.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;

namespace ZarzadzanieHotelem.ViewModel
{
    public class SmallWindowBaseViewModel :DatabaseViewModel
    {
        #region ctor

        public SmallWindowBaseViewModel()
            : base()
        {
            // Fixed once at construction from GetHashCode, and every message from this window
            // carries it. It changes only if ActiveKey is set explicitly.
            ActiveKey = GetHashCode();
            // New windows start in the active state.
            IsActive = true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The <see cref="ActiveKey" /> property's name.
        /// </summary>
        public const string ActiveKeyPropertyName = "ActiveKey";

        /// <summary>
        /// The <see cref="Title" /> property's name.
        /// </summary>
        public const string TitlePropertyName = "Title";

        /// <summary>
        /// The <see cref="IsActive" /> property's name.
        /// </summary>
        public const string IsActivePropertyName = "IsActive";

        private int activeKey;
        private string title = null;
        private bool isActive;

        /// <summary>
        /// Sets and gets the ActiveKey property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public int ActiveKey
        {
            get
            {
                return activeKey;
            }

            set
            {
                if (activeKey == value)
                {
                    return;
                }

                RaisePropertyChanging(ActiveKeyPropertyName);
                activeKey = value;
                RaisePropertyChanged(ActiveKeyPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the Title property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                if (title == value)
                {
                    return;
                }

                RaisePropertyChanging(TitlePropertyName);
                title = value;
                RaisePropertyChanged(TitlePropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the IsActive property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsActive
        {
            get
            {
                return isActive;
            }

            set
            {
                if (isActive == value)
                {
                    return;
                }

                RaisePropertyChanging(IsActivePropertyName);
                isActive = value;
                RaisePropertyChanged(IsActivePropertyName);
            }
        }

        public RelayCommand FitToWorkCommand
        {
            get
            {
                // Unlike cached commands, each read builds a new RelayCommand. CanExecute always
                // returns true, so the command is never disabled.
                return new RelayCommand(
                    delegate()
                    {
                        // The token "ZBHFitToWorkWindow" selects the fit action at the recipient;
                        // the key tells it which window.
                        Messenger.Default.Send<int>(ActiveKey, "ZBHFitToWorkWindow");
                    },
                    delegate()
                    {
                        return true;
                    });
            }
        }

        /// <summary>
        /// Komenda zamykająca okno
        /// </summary>
        public RelayCommand CloseWindowCommand
        {
            get
            {
                return new RelayCommand(
                    delegate()
                    {
                        // Goes through close() so that derived classes can close the window from
                        // code with the same message.
                        close();
                    },
                    delegate()
                    {
                        return true;
                    });
            }
        }

        /// <summary>
        /// Komenda ustawiająca okno w stan aktywny
        /// </summary>
        public RelayCommand SetActiveCommand
        {
            get
            {
                return new RelayCommand(
                    delegate()
                    {
                        // Only sends the request with token "ZBHActiveWindow". IsActive is not
                        // changed here, so it only changes if something sets it.
                        Messenger.Default.Send<int>(ActiveKey, "ZBHActiveWindow");
                    },
                    delegate()
                    {
                        return true;
                    });
            }
        }

        /// <summary>
        /// Komenda minimalizacji okna
        /// </summary>
        public RelayCommand MinimalizeCommsnd
        {
            get
            {
                return new RelayCommand(
                    delegate()
                    {
                        // Sends ActiveKey with token "ZBHMinWindow". Nothing in this class changes
                        // when minimising; any effect comes from the recipient.
                        Messenger.Default.Send<int>(ActiveKey, "ZBHMinWindow");
                    },
                    delegate()
                    {
                        return true;
                    });
            }
        }

        /// <summary>
        /// Komenda zapisująca dane okna i wysyłająca komunikat do ramki głównej.
        /// </summary>
        public RelayCommand SendDataCommand
        {
            get
            {
                return new RelayCommand(
                    delegate()
                    {
                        // Delegates to the virtual sendData, so a derived window only overrides
                        // that method and keeps this binding.
                        sendData();
                    },
                    delegate()
                    {
                        return true;
                    });
            }
        }
        #endregion

        #region method

        /// <summary>
        /// Metoda zamyka okno
        /// </summary>
        protected void close()
        {            
                // Only sends ActiveKey with token "ZBH". Nothing here closes or disposes anything,
                // so the result depends on the recipient registered for that token.
                Messenger.Default.Send<int>(ActiveKey, "ZBH");
        }

        /// <summary>
        /// Metoda zapisuje dane okna.
        /// Do nadpisania w każdym z okien.
        /// </summary>
        protected virtual void sendData()
        {
        }
        #endregion
    }
}
