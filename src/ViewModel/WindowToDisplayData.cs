/*
 * Base view model for a small window that lists items of type T to choose from. Subclasses supply
 * loadMainList, removeElements, add and modyfity, which are exposed here as parameterless commands
 * next to the bindable MainList, SelectedCollection and SearchText properties. MainList is loaded
 * lazily on first read. Any object message sent through the default Messenger with a token equal
 * to the concrete class's name reloads it. The optional getData delegate is only stored for
 * subclasses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

namespace ZarzadzanieHotelem.ViewModel
{
    /// <summary>
    /// Zapewnia przygotowanie bazowego okna do wyświetlania danych do wyboru
    /// </summary>
    /// <typeparam name="T">Typ wyświetlonych w oknie danych</typeparam>
    public abstract class WindowToDisplayData<T>: SmallWindowBaseViewModel where T : class
    {
        /// <summary>
        /// Null when the constructor got no delegate; this class never calls it.
        /// </summary>
        protected Func<List<T>> getData = null;

        /// <summary>
        /// Rejestruje zdarzenia
        /// </summary>
        /// <param name="getData"></param>
        public WindowToDisplayData(Func<List<T>> getData = null)
        {
            this.getData = getData;
            
            // The token is the concrete subclass name, not WindowToDisplayData, so a message sent
            // with token "RoomsViewModel" reloads only instances of a class with that name.
            Messenger.Default.Register<object>(this, this.GetType().Name, o =>
                {
                    loadMainList();
                });
        }

        #region Metody abstrakcyjne

        /// <summary>
        /// Subclasses must assign MainList here. The getter returns the field right after this
        /// call, so if it stays null the getter returns null and reloads on every read.
        /// </summary>
        protected abstract void loadMainList();

        protected abstract void removeElements();

        protected abstract void add();

        protected abstract void modyfity();

        #endregion

        #region Pola do wiązania

        #region MainList
        public const string MainListPropertyName = "MainList";

        private List<T> _mainList = null;
        public List<T> MainList
        {
            get
            {
                // On the first read loadMainList runs; if it assigns through the setter,
                // PropertyChanged is raised from inside this getter.
                if(_mainList==null)
                    loadMainList();
                return _mainList;
            }

            set
            {
                // This compares references: adding to or removing from the same List<T> raises
                // nothing, so changes reach the view only when a new list is assigned.
                if (_mainList == value)
                {
                    return;
                }

                RaisePropertyChanging(MainListPropertyName);
                _mainList = value;
                RaisePropertyChanged(MainListPropertyName);
            }
        }
        #endregion

        #region SelectedCollection
        public const string SelectedCollectionPropertyName = "SelectedCollection";

        private ObservableCollection<T> _selectedCollection = null;
        public ObservableCollection<T> SelectedCollection
        {
            get
            {
                // Bindings never see null; assigning null makes the next read create a fresh empty
                // collection without any change notification.
                if(_selectedCollection==null)
                    _selectedCollection = new ObservableCollection<T>();
                return _selectedCollection;
            }

            set
            {
                if (_selectedCollection == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedCollectionPropertyName);
                _selectedCollection = value;
                RaisePropertyChanged(SelectedCollectionPropertyName);
            }
        }

        #endregion

        public const string SearchTextPropertyName = "SearchText";

        /// <summary>
        /// This class never reads SearchText; it only stores it and raises change events.
        /// </summary>
        private string _searchText = null;

        /// <summary>
        /// Sets and gets the SearchText property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                // String equality compares text, so setting the same text again raises no events.
                if (_searchText == value)
                {
                    return;
                }

                RaisePropertyChanging(SearchTextPropertyName);
                _searchText = value;
                RaisePropertyChanged(SearchTextPropertyName);
            }
        }

        #endregion

        #region Polecenia

        private RelayCommand _removeComamnd;

        /// <summary>
        /// Gets the RemoveComamnd.
        /// </summary>
        public RelayCommand RemoveCommand
        {
            get
            {
                // Each command is created on first read and cached. With no canExecute delegate,
                // RelayCommand reports the command as always executable.
                return _removeComamnd
                    ?? (_removeComamnd = new RelayCommand(
                                          () =>
                                          {
                                              removeElements();
                                          }));
            }
        }

        private RelayCommand _refreshCommand;
        /// <summary>
        /// Gets the RefreshCommand.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                // Unlike the lazy MainList getter, Refresh reloads even when a list is already
                // loaded.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(
                    () =>
                    {
                        loadMainList();
                    }));
            }
        }

        private RelayCommand _addCommand;

        /// <summary>
        /// Gets the AddCommand.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand
                    ?? (_addCommand = new RelayCommand(
                                          () =>
                                          {
                                              add();
                                          }));
            }
        }

        private RelayCommand _modifityCommand;

        /// <summary>
        /// Gets the ModifityCommand.
        /// </summary>
        public RelayCommand ModifityCommand
        {
            get
            {
                return _modifityCommand
                    ?? (_modifityCommand = new RelayCommand(
                                          () =>
                                          {
                                              modyfity();
                                          }));
            }
        }

        #endregion
    }
}
