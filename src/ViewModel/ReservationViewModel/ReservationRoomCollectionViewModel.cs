using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ReservationViewModel
{
    /// <summary>
    /// Klasa model widoku klasy RoomCollectionView wywołanej z widoku ReservationMakeReservationViewModel
    /// </summary>
    internal class ReservationRoomCollectionViewModel : DatabaseViewModel
    {
        #region Public Fields
        //nazwy stworzone dla bindowania z View(XAML)
        public const string SelectedRoomsPropertyName = "SelectedRooms";
        private ObservableCollection<KeyValueSelectedViewModel<int, string, int, int>> selectedRooms = null;

        /// <summary>
        /// Wybrane pokoje (wcześniej przekazane)
        /// </summary>
        public ObservableCollection<KeyValueSelectedViewModel<int, string, int, int>> SelectedRooms
        {
            get
            {
                return selectedRooms;
            }

            set
            {
                if (selectedRooms == value)
                {
                    return;
                }

                RaisePropertyChanging(SelectedRoomsPropertyName);
                selectedRooms = value;
                RaisePropertyChanged(SelectedRoomsPropertyName);
            }
        }

        //nazwy stworzone dla bindowania z View(XAML)
        public const string NamePropertyName = "Name";
        private string name = "Ustawienia osi pokoi";
        /// <summary>
        /// Nazwa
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
                {
                    return;
                }

                RaisePropertyChanging(NamePropertyName);
                name = value;
                RaisePropertyChanged(NamePropertyName);
            }
        }


        //nazwy stworzone dla bindowania z View(XAML)
        private RelayCommand setRoomsCommand;

        /// <summary>
        /// Gets the SetRoomsCommand.
        /// </summary>
        public RelayCommand SetRoomsCommand
        {
            get
            {
                return setRoomsCommand
                    ?? (setRoomsCommand = new RelayCommand(
                    () =>
                    {
                        List<RoomToReservationCalendar> chosenRooms = new List<RoomToReservationCalendar>();
                        foreach (KeyValueSelectedViewModel<int, string, int, int> room in SelectedRooms)
                        {
                            if (room.IsSelected)
                            {
                                chosenRooms.Add(new RoomToReservationCalendar()
                                {
                                    Key = room.Key,
                                    Value = room.Value,
                                    Capacity = room.AdditionalData2
                                });
                            }
                        }
                        ReservationLocator.GetActualReservationViewModel().SelectedRooms = chosenRooms;
                    }));
            }
        }


        //nazwy stworzone dla bindowania z View(XAML)
        public const string StartDatePropertyName = "StartDate";
        private DateTime startDate = DateTime.Now;
        /// <summary>
        /// Data początkowa zaznaczenia
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                if (startDate == value)
                {
                    return;
                }

                RaisePropertyChanging(StartDatePropertyName);
                startDate = value;
                RaisePropertyChanged(StartDatePropertyName);
            }
        }

        //nazwy stworzone dla bindowania z View(XAML)
        public const string EndDatePropertyName = "EndDate";
        private DateTime endDate = DateTime.Now;
        /// <summary>
        /// Data końcowa zaznaczenia
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                if (endDate == value)
                {
                    return;
                }

                RaisePropertyChanging(EndDatePropertyName);
                endDate = value;
                RaisePropertyChanged(EndDatePropertyName);
            }
        }

        //nazwy stworzone dla bindowania z View(XAML)
        public const string NumbersNamePropertyName = "NumbersName";
        private string numbersName = null;

        /// <summary>
        /// Gets the NumbersName.
        /// </summary>
        public string NumbersName
        {
            get
            {
                return numbersName;
            }
            set
            {
                if (numbersName == value)
                {
                    return;
                }

                RaisePropertyChanging(NumbersNamePropertyName);
                numbersName = value;
                RaisePropertyChanged(NumbersNamePropertyName);
            }
        }
        //nazwy stworzone dla bindowania z View(XAML)
        public const string IdStandardPokojuName = "IdStandardPokoju";
        private int? idStandardPokoju = null;

        /// <summary>
        /// Id standardu pokoju
        /// </summary>
        public int? IdStandardPokoju
        {
            get
            {
                return idStandardPokoju;
            }
            set
            {
                if (idStandardPokoju == value)
                {
                    return;
                }

                RaisePropertyChanging(IdStandardPokojuName);
                idStandardPokoju = value;
                RaisePropertyChanged(IdStandardPokojuName);
            }
        }


        //nazwy stworzone dla bindowania z View(XAML)
        public List<KeyAndValue> StandardyPokoi
        {
            get
            {
                return db.StandardyPokoi.AsNoTracking()
                    .Where(standardPokoju => standardPokoju.Dostepnosc)
                    .Select(standardPokoju => new KeyAndValue()
                    {
                        Key = standardPokoju.IdStandardPokoju,
                        Value = standardPokoju.Nazwa
                    })
                     .ToList();
            }
        }


        private RelayCommand setAllCommand;
        /// <summary>
        /// Polecenie zaznaczające lub odznaczające wszystkie elementy
        /// </summary>
        public RelayCommand SetAllCommand
        {
            get
            {
                return setAllCommand
                    ?? (setAllCommand = new RelayCommand(
                    () =>
                    {
                        //Liczba wszystkich elementów jakie są w kontenerze
                        int allCount = SelectedRooms.Count;
                        //Liczba wszystkich zaznaczonych elementów jakie są w kontenerze
                        int selectedAmount = SelectedRooms.Count(r => r.IsSelected);
                        //zdefiniowanie i nadanie wartości zmiennej okreslającej czy zaznaczać czy odznaczać wszystkie elementy
                        //porównanie jest ze względu na fakt że wszystkie można zaznaczyć lub wybrać pojedynczy element lub cała "połowa" listy(połowa - efekt określony dla lepszej ergonomi)
                        bool isSelected =
                            (allCount == selectedAmount)
                            ? false : selectedAmount == 0
                            ? true : selectedAmount > (allCount / 2);
                        //działanie związane z ustawieniaem określonej wcześniej selekcji dla wszystkich elementów "zaznacz/odznacz"
                        foreach (KeyValueSelectedViewModel<int, string, int, int> room in SelectedRooms)
                        {
                            if (room.IsSelected == isSelected)
                                continue;
                            room.IsSelected = isSelected;
                        }
                    }));
            }
        }

        //nazwy stworzone dla bindowania z View(XAML)
        private RelayCommand setFromToDate;
        public RelayCommand SetFromToDate
        {
            get
            {
                return setFromToDate
                    ?? (setFromToDate = new RelayCommand(
                    () =>
                    {

                    }));
            }
        }

        //nazwy stworzone dla bindowania z View(XAML)
        private RelayCommand setStandardCommand;

        /// <summary>
        /// Polecenie ustawiające pokoje według standardu
        /// </summary>
        public RelayCommand SetStandardCommand
        {
            get
            {
                return setStandardCommand
                    ?? (setStandardCommand = new RelayCommand(
                    () =>
                    {
                        if(idStandardPokoju.HasValue)
                        {
                            foreach (KeyValueSelectedViewModel<int, string, int, int> room in SelectedRooms)
                            {
                                if (room.AdditionalData == idStandardPokoju)
                                    room.IsSelected = true;
                            }
                        }
                    }));
            }
        }

        private RelayCommand setSpecificRooms;
        /// <summary>
        /// Polecenie ustawiające pokoje według wprowadzonej listy numerów pokoi
        /// </summary>
        public RelayCommand SetSpecyficRooms
        {
            get
            {
                return setSpecificRooms
                     ?? (setSpecificRooms = new RelayCommand(
                    () =>
                    {
                        //sprawdzanie czy jest jakikolwiek tekst wprowadzony
                        if (!String.IsNullOrEmpty(NumbersName))
                        {
                            //stworzenie tablicy stringów dla elementów rozdzielonych przeciwanmi, spacjami lub przecinkami
                            string[] roomNumbers = NumbersName.Split(new char[] { ',', ' ', '-' });
                            //Sprawdzanie czy wpisane wartości są pokojami(po numerach)
                            //oraz czy wybrane są dostępne
                            //jeśli tak to zaznaczanie
                            foreach (string roomNumber in roomNumbers)
                            {
                                KeyValueSelectedViewModel<int, string, int, int> room = SelectedRooms.FirstOrDefault(r => r.Value == roomNumber);
                                if (room != null)
                                {
                                    room.IsSelected = true;
                                }
                            }
                        }
                    }));
            }
        }

        #endregion
        /// <summary>
        /// Konstruktor tej klasy
        /// </summary>
        /// <param name="roomsFromResViewModel">Obiekt przekazywany z poprzedniej klasy(kontrolki) ReservationMakeReservationView</param>
        public ReservationRoomCollectionViewModel(List<RoomToReservationCalendar> roomsFromResViewModel)
        {
            List<Pokoj> rooms =
                db.Pokoje.Where(room => room.Dostepnosc)
                        .OrderBy(room => room.NumerPokoju)
                        .ToList();
            //treć ma na celu zassać wszystkie pokoje tworząc kolekcję widoków tych pokoi przez które można wybierać lub odznaczać poszczególne pokoje
            //Jednoczsenie ma na celu by w przypaku panelu rezerwcji gdzie przekazywana jest istniejąca już lista pokoji uprzednio wybranych
            //pokazane te o ile znajdują się problemie(zaznaczone)
            IEnumerable<int> selectedRoomIds = roomsFromResViewModel.Select(room => room.Key);
            SelectedRooms = new ObservableCollection<KeyValueSelectedViewModel<int, string, int, int>>();
            foreach (Pokoj room in rooms)
            {
                SelectedRooms
                    .Add(new KeyValueSelectedViewModel<int, string, int, int>()
                    {
                        Key = room.IdPokoj,
                        Value = room.NumerPokoju,
                        IsSelected = selectedRoomIds.Contains(room.IdPokoj),
                        AdditionalData = room.IdStandardPokoju,
                        AdditionalData2 = room.StandardPokoju.IloscLuzek1 + (room.StandardPokoju.IloscLuzek2 * 2)
                    });
            }
        }
    }
}
