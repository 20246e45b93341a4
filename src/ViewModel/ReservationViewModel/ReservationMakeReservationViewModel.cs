using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.Logic;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.GoscHotelowy;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Pokoj;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ReservationViewModel
{
    internal class ReservationMakeReservationViewModel : DatabaseViewModel
    {
        public TimePeroid ReservationData { get; set; }
        //token instancji tej klasy
        int token;
        RozliczeniaLogic rozliczeniaLogic;
        #region Public Fields
        //nazwy stworzone dla bindowania z View(XAML)
        public const string IdGoscHotelowyPropertyName = "IdGoscHotelowy";
        private int idGoscHotelowy = -1;
        /// <summary>
        /// Wybrany gość hotelowy
        /// </summary>
        public int IdGoscHotelowy
        {
            get
            {
                return idGoscHotelowy;
            }
            set
            {
                if (idGoscHotelowy == value)
                { return; }
                RaisePropertyChanging(IdGoscHotelowyPropertyName);
                idGoscHotelowy = value;
                RaisePropertyChanged(IdGoscHotelowyPropertyName);
            }
        }
        //nazwy stworzone dla bindowania z View(XAML)
        public const string DaneGoscHotelowyPropertyName = "DaneGoscHotelowy";
        private string daneGoscHotelowy = "Nie wybrano klienta";
        /// <summary>
        /// Wybrany gość hotelowy
        /// </summary>
        public string DaneGoscHotelowy
        {
            get
            {
                return daneGoscHotelowy;
            }
            set
            {
                if (daneGoscHotelowy == value)
                { return; }
                RaisePropertyChanging(DaneGoscHotelowyPropertyName);
                daneGoscHotelowy = value;
                RaisePropertyChanged(DaneGoscHotelowyPropertyName);
            }
        }
        //nazwy stworzone dla bindowania z View(XAML)
        public const string NamePropertyName = "Name";
        private string name = "Tworzenie rezerwacji";
        /// <summary>
        /// Tytuł okna
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                if (name == value)
                { return; }
                RaisePropertyChanging(NamePropertyName);
                name = value;
                RaisePropertyChanged(NamePropertyName);
            }
        }
        //nazwy stworzone dla bindowania z View(XAML)
        public const string PricePropertyName = "Price";
        private decimal price;
        /// <summary>
        /// Wartość za pobyt(rozliczenie)
        /// </summary>
        public decimal Price
        {
            get
            {
                return price;
            }
            set
            {
                if (price == value)
                { return; }
                RaisePropertyChanging(PricePropertyName);
                price = value;
                RaisePropertyChanged(PricePropertyName);
            }
        }
        //nazwy stworzone dla bindowania z View(XAML)
        public const string ReserveRoomsCollectionsPropertyName = "ReserveRoomsCollections";
        private ObservableCollection<ReservationRoomViewModel> reserveRoomsCollection = null;

        public ObservableCollection<ReservationRoomViewModel> ReserveRoomsCollections
        {
            get
            {
                return reserveRoomsCollection;
            }
            set
            {
                if (reserveRoomsCollection == value)
                {
                    return;
                }

                RaisePropertyChanging(ReserveRoomsCollectionsPropertyName);
                reserveRoomsCollection = value;
                RaisePropertyChanged(ReserveRoomsCollectionsPropertyName);
            }
        }
        #endregion
        #region Commands

        //nazwy stworzone dla bindowania z View(XAML)
        private RelayCommand<int> addNewClientCommand;
        /// <summary>
        /// Polecenie odpowiedzialne za odwołanie się do widoku wyboru klienta z możliwością dodania nowego klienta do bazy
        /// </summary>
        public RelayCommand<int> AddNewClientCommand
        {
            get
            {
                return addNewClientCommand
                    ?? (addNewClientCommand = new RelayCommand<int>(
                    (p) =>
                    {
                        //token jest przekazany po to by po powodotwanym zwróceniu obiektu by wiadomośc trafiła do tej instancji VM
                        Messenger.Default.Send<TokenTypeMessage>(new TokenTypeMessage()
                        {
                            Tokem = token,
                            ViewType = typeof(GoscHotelowyToCreateAndSend)
                        }, "ChoiceLayerMSGOpen");
                    }));
            }
        }

        //nazwy stworzone dla bindowania z View(XAML)
        private RelayCommand<int> choiceNewClientCommand;
        /// <summary>
        /// Polecenie odpowiedzialne za wywołanie panelu do wyboru klienta tylko z listy
        /// </summary>
        public RelayCommand<int> ChoiceNewClientCommand
        {
            get
            {
                return choiceNewClientCommand
                    ?? (choiceNewClientCommand = new RelayCommand<int>(
                    (p) =>
                    {
                        //token jest przekazany po to by po powodotwanym zwróceniu obiektu by wiadomośc trafiła do tej instancji VM
                        Messenger.Default.Send<TokenTypeMessage>(new TokenTypeMessage()
                        {
                            Tokem = token,
                            ViewType = typeof(GoscHotelowyToMultiChoiceView)
                        }, "ChoiceLayerMSGOpen");
                    }));
            }
        }

        //nazwy stworzone dla bindowania z View(XAML)
        private RelayCommand<int> choiceNewRoomsCommand;

        /// <summary>
        /// Polecenie odpowiedzialne za otwarcie widoku wyboru pokoi
        /// </summary>
        public RelayCommand<int> ChoiceNewRoomsCommand
        {
            get
            {
                return choiceNewRoomsCommand
                    ?? (choiceNewRoomsCommand = new RelayCommand<int>(
                    (p) =>
                    {
                        //zmiana statycznej zmiennej logiki PokojLogic by powiadomic by zachowanie okna 
                        //będzie inne (zmiana DataContext dla tej samej instancji klasy PokojeToChoiceView)
                        ZarzadzanieHotelemLocator.isRoomsChoiceVersion = true;
                        //będzie potrzebna lista wczesniej wybranych pokoi by wiedzieć jakie pokoje domyślnie wybrac(powiadomienie)
                        RoomLogic.ListaIdPokojowJuzZaznaczonych = ReserveRoomsCollections.Select(room => room.IdRoom).ToList();
                        //token jest przekazany po to by po powodotwanym zwróceniu obiektu by wiadomośc trafiła do tej instancji VM
                        Messenger.Default.Send<TokenTypeMessage>(new TokenTypeMessage()
                        {
                            Tokem = token,
                            ViewType = typeof(WszystkiePokojeToChoiceView)
                        }, "ChoiceLayerMSGOpen");
                    }));
            }
        }

            //nazwy stworzone dla bindowania z View(XAML)
        private RelayCommand createReservationCommand;
        /// <summary>
        /// Polecenie tworzące rezerwacje i łączące tabelę logiczną z odwołaniem do gui
        /// </summary>
        public RelayCommand CreateReservationCommand
        {
            get
            {
                return createReservationCommand
                    ?? (createReservationCommand = new RelayCommand(
                    () =>
                    {
                        string errorMessage = "";
                        if (IdGoscHotelowy < 0)
                        {
                            errorMessage += "Aby dokonać rezeracji należy wybrać klienta do którego będzie ona przypisana.";
                        }
                        if (ReserveRoomsCollections.Count == 0)
                        {
                            errorMessage += "Nie można wykonać rezerwacji bez wybranych pokoi.";
                        }

                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            MessageBoxZH.ShowMessageBox(errorMessage, TypeOfMessage.Error);
                        }
                        else
                        {
                            //Tworzenie pojedynczej operacji hotelowej (może zawierać wiele pokoi,zatem strukturę wiele-do-wielu)
                            OperacjaHotelowa reservation = new OperacjaHotelowa();
                            {
                                reservation.Wycena = Price;
                                reservation.Dostepnosc = true;
                                reservation.DataRezerwacji = DateTime.Now;
                                reservation.DataRozpoczeciaPobytu = GeneralHelper.GetSimplyActualDate(ReservationData.StartDate);
                                reservation.DataZakonczeniaPobytu = GeneralHelper.GetSimplyActualDate(ReservationData.EndDate);
                                reservation.IdGoscHotelowy = IdGoscHotelowy;
                                reservation.IloscDni = ReservationData.Days;
                                reservation.IdStatusOperacjiHotelowej = 1;//domyślnie przy tworzeniu rezerwacji jest ona w trybie 'utworzona'
                                reservation.CzyUregulowanoPlatnosc = false;
                                //dodatnie pojedynczej operacji do kontekstu i zapis w bazie danych
                                db.OperacjeHotelowe.Add(reservation);
                                db.SaveChanges();
                            }
                            //Tworzenie wpisów o pokojach związanych z wcześniej utworzoną nową rezerwację OperacjaHotelowa
                            foreach (ReservationRoomViewModel room in ReserveRoomsCollections)
                            {
                                OperacjaHotelowa_Pokoj operationRoom = new OperacjaHotelowa_Pokoj();
                                {
                                    operationRoom.Dostepnosc = true;
                                    operationRoom.IdPokoj = room.IdRoom;
                                    operationRoom.IdOperacjaHotelowa = reservation.IdOperacjaHotelowa;
                                    db.OperacjeHotelowe_Pokoje.Add(operationRoom);
                                    //dodatnie pojedynczej opearcji(związku pokoju z operacją) do kontekstu w oczekiwaniu
                                    //na identyfikator rezerwacji - sam związek
                                    if (room.HotelGuestCollection.Any())
                                    {
                                        db.SaveChanges();
                                        //Tworzenie wpisów o zameldowaniach gdy wybrano gści(wypisani w liście bucheloweskiej IsChecked=true)
                                        foreach (GuestToRoomViewModel guest in room.HotelGuestCollection)
                                        {
                                            Zameldowanie checkIn = new Zameldowanie();
                                            {
                                                checkIn.Dostepnosc = true;
                                                checkIn.IdGoscHotelowy = guest.IdGuest;
                                                checkIn.IdOperacjaHotelowa_Pokoj = operationRoom.IdOperacjaHotelowa_Pokoj;
                                                //dodatnie pojedynczego zameldowania(związku klienta z operacją rezerwcji)
                                                //do kontekstu uwcześniej wykonania db.SaveChanges()
                                                db.Zameldowanie.Add(checkIn);
                                            }
                                        }
                                    }
                                }
                            }
                            //Załączenie wszystkiej kolejki tworzeń operacji do kontekstu
                            db.SaveChanges();

                            ReservationToDrawInCalendar reservationToDraw = new ReservationToDrawInCalendar()
                            {
                                GuestData = db.GoscieHotelowi.Find(reservation.IdGoscHotelowy).Imie + " " + db.GoscieHotelowi.Find(reservation.IdGoscHotelowy).Nazwisko,
                                Days = reservation.IloscDni,
                                Id = reservation.IdOperacjaHotelowa,
                                ListIdRooms = reservation.OperacjaHotelowa_Pokoj.Select(p => p.IdPokoj).ToList(),
                                StartTime = reservation.DataRozpoczeciaPobytu.Value,
                                Status = 1
                            };
                            Messenger.Default.Send<ReservationToDrawInCalendar>(reservationToDraw, "RRR");
                        }
                    }));
            }
        }

        /// <summary>
        /// Cleans up variables and command assignments.
        /// </summary>
        /// <remarks>Unregisters from Messenger Messenger.Default.Unregister(this);
        /// </remarks>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<object>(this, token);
            Messenger.Default.Unregister<int>(this, "PrzeliczCene");
            base.Cleanup();
        }
        #endregion
        public ReservationMakeReservationViewModel(TimePeroid reservationData)
        {
            token = this.GetHashCode();
            rozliczeniaLogic = new RozliczeniaLogic(reservationData.Days, GeneralHelper.GetSimplyActualDate());
            //wstepna wycena pobytu dla domyslnie wybranego pokoju
            price = rozliczeniaLogic.ObliczKosztPobytu(new List<int>() { reservationData.Id });
            //Przeliczanie ceny za pobyt poprzez na wciśnięcie przycisku Ok w widoku wyboru gości RoomToAddGuestsView
            Messenger.Default.Register<int>(this, "PrzeliczCene", p =>
            {
                Price = rozliczeniaLogic.ObliczKosztPobytu(ReserveRoomsCollections.Select(room => room.IdRoom).ToList());
            });

            Messenger.Default.Register<object>(this, token, p =>
            {
                if (p is KeyAndValue)
                {
                    KeyAndValue newGuest = (KeyAndValue)p;
                    IdGoscHotelowy = newGuest.Key;
                    DaneGoscHotelowy = newGuest.Value;
                }
                else if ((p as List<KeyAndValue>) != null)
                {
                    //jeśli dla przypadku gdy przyleciał ktoś nowy co odpowiada liście z jednym elementem
                    List<KeyAndValue> selectedGuest = (p as List<KeyAndValue>);
                    if (selectedGuest.Count > 0)
                    {
                        IdGoscHotelowy = selectedGuest[0].Key;
                        DaneGoscHotelowy = selectedGuest[0].Value;
                    }
                }
                else if ((p as List<RoomToReservationCalendar>) != null)
                {
                    List<RoomToReservationCalendar> selectedRooms = (List<RoomToReservationCalendar>)p;
                    foreach (RoomToReservationCalendar room in selectedRooms)
                    {
                        ReserveRoomsCollections.Add(new ReservationRoomViewModel(room.Capacity, room.Key, room.Value, ReserveRoomsCollections));
                    }
                    Price = rozliczeniaLogic.ObliczKosztPobytu(ReserveRoomsCollections.Select(room => room.IdRoom).ToList());
                }
            });

            ReservationData = reservationData;
            ReserveRoomsCollections = new ObservableCollection<ReservationRoomViewModel>();
            //Add default room
            ReserveRoomsCollections.Add(new ReservationRoomViewModel(reservationData.Capacity, reservationData.Id, reservationData.Name, ReserveRoomsCollections));
        }
    }
}
