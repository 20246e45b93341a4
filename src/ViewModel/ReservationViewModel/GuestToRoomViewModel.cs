/*
 * Represents one guest placed in a reservation room. It holds the guest's id and display text,
 * plus a command that removes this item from the collection passed to its constructor.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;

namespace ZarzadzanieHotelem.ViewModel.ReservationViewModel
{
    class GuestToRoomViewModel : ObservableObject
    {
        #region Fileds
        /// <summary>
        /// This is the collection that owns this item. The delete command removes the item from it,
        /// so it must be the collection that actually holds this instance.
        /// </summary>
        private ObservableCollection<GuestToRoomViewModel> parent;
        #endregion
        #region Propeties
        private int _idGuest;

        public int IdGuest
        {
            get { return _idGuest; }
            set { _idGuest = value; }
        }
        private string _guestData;

        public string GuestData
        {
            get { return _guestData; }
            set { _guestData = value; }
        }
        #endregion

        #region Commands
        private RelayCommand deleteGuestCommand;

        public RelayCommand DeleteGuestCommand
        {
            get {
                return deleteGuestCommand ?? (deleteGuestCommand = new RelayCommand(
                    () =>
                    {
                        // Removal is by reference, so a collection that does not contain this
                        // instance is left as it was.
                        parent.Remove(this);
                    }));
            }
        }
        #endregion

        public GuestToRoomViewModel(ObservableCollection<GuestToRoomViewModel> parent)
        {
            this.parent = parent;
        }
    }
}
