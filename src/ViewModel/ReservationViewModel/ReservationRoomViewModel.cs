/*
 * Represents one room within a reservation: its id, number, capacity and the guests assigned to
 * it. Commands remove the room, open a view that creates one guest, or open a view that picks
 * several guests. Both opening commands send a "ChoiceLayerMSGOpen" message that carries this
 * room's token. The constructor registers a handler under the same token; it takes the chosen
 * guest or list of guests and adds them up to the room's capacity. All rooms share one parent
 * collection, which the delete command removes from and the multi-choice command scans for guests
 * already assigned. Cleanup removes the token registration.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Logic;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.ViewModel.Locators;
using Message = ZarzadzanieHotelem.Model.TypesForView.TokenTypeMessage;

namespace ZarzadzanieHotelem.ViewModel.ReservationViewModel
{
    class ReservationRoomViewModel : ViewModelBase
    {
        #region Fileds         
        /// <summary>
        /// The hash code of this instance serves as the messenger token, so that replies sent with
        /// it reach this room's handler and not another room's.
        /// </summary>
        private int token;
        /// <summary>
        /// This collection holds every room in the reservation and is shared by sibling rooms. It
        /// is used both for removing this room and for gathering the ids of guests already placed
        /// in any room.
        /// </summary>
        private ObservableCollection<ReservationRoomViewModel> parent;
        private RelayCommand deleteCommand;
        private RelayCommand<int> addNewGuestCommand;
        private RelayCommand<int> choiceNewGuestsCommand;
        #endregion

        #region Properties
        private int _maxNumberOfPerson;

        /// <summary>
        /// This is the room's capacity, which the registration handler compares against the guest
        /// count to cap additions. These plain setters raise no change notification, so the values
        /// are set in the constructor.
        /// </summary>
        public int MaxNumberOfPerson
        {
            get { return _maxNumberOfPerson; }
            set { _maxNumberOfPerson = value; }
        }
        private int _idRoom;

        public int IdRoom
        {
            get { return _idRoom; }
            set { _idRoom = value; }
        }
        private string _roomNumber;

        public string RoomNumber
        {
            get { return _roomNumber; }
            set { _roomNumber = value; }
        }
        /// <summary>
        /// The <see cref="HotelGuestCollection" /> property's name.
        /// </summary>
        public const string HotelGuestCollectionPropertyName = "HotelGuestCollection";

        private ObservableCollection<GuestToRoomViewModel> hotelGuestCillection = null;

        /// <summary>
        /// Sets and gets the HotelGuestCollection property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public ObservableCollection<GuestToRoomViewModel> HotelGuestCollection
        {
            get
            {
                return hotelGuestCillection;
            }

            // Assigning the same instance returns early and raises no events. Otherwise
            // PropertyChanging is raised before the field changes and PropertyChanged after it.
            set
            {
                if (hotelGuestCillection == value)
                {
                    return;
                }

                RaisePropertyChanging(HotelGuestCollectionPropertyName);
                hotelGuestCillection = value;
                RaisePropertyChanged(HotelGuestCollectionPropertyName);
            }
        }
        #endregion

        #region Commands
        public RelayCommand DeleteCommand
        {
            get
            {
                return deleteCommand ?? (deleteCommand = new RelayCommand(
                    () =>
                    {
                        // Removes this room from the shared parent, then sends on the
                        // "PrzeliczCene" token so that any listener registered for it can react to
                        // the changed set of rooms.
                        parent.Remove(this);
                        Messenger.Default.Send<int>(1, "PrzeliczCene");
                    }));
            }
        }
        public RelayCommand<int> AddNewGuestCommand
        {
            get {
                return addNewGuestCommand ?? (addNewGuestCommand = new RelayCommand<int>(
                    (p) =>
                    {
                        // Asks the view layer to open the guest creation view and tags the request
                        // with this room's token. A reply sent as object with that token reaches
                        // the handler registered in the constructor.
                        Messenger.Default.Send<Message>(new Message()
                               {
                                   Tokem = token,
                                   ViewType = typeof(View.ZarzadzanieBazaView.GoscHotelowy.GoscHotelowyToCreateAndSend)
                                   
                                   
                               }
                        , "ChoiceLayerMSGOpen");
                        
                    }));
            }
        }
       
        public RelayCommand<int> ChoiceNewGuestsCommand{
            get {
                return choiceNewGuestsCommand ?? (choiceNewGuestsCommand = new RelayCommand<int>(
                    (p) =>
                    {
                        // Sets a static locator flag before the view opens. Because it is static,
                        // it is shared by every room and by every other user of the locator.
                        ZarzadzanieHotelemLocator.isHotelGuestsChoiceVersion = true;
                        List<int> listaIdGoscii = new List<int>();
                        // Gathers guest ids from every room in the reservation, this one included,
                        // and publishes them through a static list on HotelGuestsLogic before the
                        // chooser opens. For example, rooms holding guests 4 and 7, and 9, give
                        // [4, 7, 9].
                        foreach (ReservationRoomViewModel item in parent)
                        {
                            foreach (GuestToRoomViewModel guest in item.HotelGuestCollection)
                            {
                                listaIdGoscii.Add(guest.IdGuest);
                            }
                        }
                        HotelGuestsLogic.ListaIdGosciJuzZaznaczonych = listaIdGoscii;
                        Messenger.Default.Send<Message>(new Message()
                               {
                                   Tokem = token,
                                   ViewType = typeof(View.ZarzadzanieBazaView.GoscHotelowy.GoscHotelowyToMultiChoiceView)
                                 
                               }
                        , "ChoiceLayerMSGOpen");
                    }));
            }
        }
        #endregion Commands 

        #region Metods
        public ReservationRoomViewModel(int maxSize, int idRoom, string roomNumber,ObservableCollection<ReservationRoomViewModel> parent)
        {
            token = this.GetHashCode();
            IdRoom = idRoom;
            this.parent = parent;
            RoomNumber = roomNumber;
            MaxNumberOfPerson = maxSize;
            HotelGuestCollection = new ObservableCollection<GuestToRoomViewModel>();
            // Handles messages sent as object under this room's token. It accepts either a single
            // KeyAndValue or a List<KeyAndValue>, using Key as the guest id and Value as the
            // display text. Any other payload adds nothing.
            Messenger.Default.Register<object>(this, token, (p) =>
                                                {
                                                    // A full room rejects the whole message with an
                                                    // error and a tip, even when the message is an empty
                                                    // list.
                                                    if (HotelGuestCollection.Count == MaxNumberOfPerson)
                                                    {
                                                        MessageBoxZH.ShowMessageBox("Nie można dodać do pokoju więcej osób niż pojemność pokoju", TypeOfMessage.Error);
                                                        MessageBoxZH.ShowMessageBox("Aby dokonać zmiań usuń gości i dodaj nowych", TypeOfMessage.Tip);
                                                        return;
                                                    }
                                                    if (p is KeyAndValue) {
                                                        var guest = p as  KeyAndValue;
                                                        // Each new guest gets this room's guest collection
                                                        // as its parent, so its own delete command removes
                                                        // it from this room.
                                                        HotelGuestCollection.Add(new GuestToRoomViewModel (HotelGuestCollection)
                                                                                 { 
                                                                                   IdGuest = guest.Key,
                                                                                   GuestData = guest.Value
                                                                                 });
                                                    }
                                                    else if (p is List<KeyAndValue>) { 
                                                        var list = p as List<KeyAndValue>;
                                                        // Counts the free places left. For example, capacity
                                                        // 3 with 1 guest gives 2. A list of 4 then adds only
                                                        // list[0] and list[1] and shows an information
                                                        // message, while a list of 2 or fewer is added
                                                        // whole.
                                                        int wolneMiejsca = MaxNumberOfPerson - HotelGuestCollection.Count;
                                                        if (list.Count > wolneMiejsca)//Warunek logiczny sprawdzający czy nie wybrano więcej osób niż zostało wolnych miejsc w pokoju.
                                                        {
                                                            for (int i = 0; i < wolneMiejsca; i++)
                                                            {
                                                                HotelGuestCollection.Add(new GuestToRoomViewModel (HotelGuestCollection)
                                                                             {
                                                                                 IdGuest = list[i].Key,
                                                                                 GuestData = list[i].Value
                                                                             });
                                                            }
                                                            MessageBoxZH.ShowMessageBox("Nie można dodac więcej niż " + MaxNumberOfPerson + " osoby", TypeOfMessage.Information);
                                                        }
                                                        else { 
                                                            foreach (var item in list)
                                                            {
                                                                HotelGuestCollection.Add(new GuestToRoomViewModel(HotelGuestCollection)
                                                                              {
                                                                                  IdGuest = item.Key,
                                                                                  GuestData = item.Value
                                                                              });
                                                            }
                                                        }
                                                    }
                                                    
                                                });
        }

        public override void Cleanup()
        {
            // Removes only the object-typed registration made under this token in the constructor.
            // Once it has run, later messages sent with the token no longer reach this room.
            Messenger.Default.Unregister<object>(this, token);
            base.Cleanup();
        }
        #endregion Metods
    }
}
