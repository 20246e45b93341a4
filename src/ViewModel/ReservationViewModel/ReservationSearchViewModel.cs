/*
 * Searches hotel operations by guest first name, surname and stay start date, and lets a chosen
 * result send its rooms, start date and length through the MVVM Light messenger.
 * ReservationSearchViewModel holds the three criteria. Its WyszukajRezerwacjeCommand queries the
 * inherited db.OperacjeHotelowe and replaces ListaWyszukanychOperacji with
 * OperacjaDoListyViewModel rows. Each row carries only the Id, display name, start date and
 * length. A row's WyslijKomunikatCommand later reloads its operation by Id, builds the room list
 * and sends an OperacjaToMessage with the token "WWR".
 */
using System;
using System.Linq;
using System.Windows;
using ZarzadzanieHotelem.Model;
using System.Collections.Generic;
using ZarzadzanieHotelem.Model.Entities;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model.TypesForView;
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;

namespace ZarzadzanieHotelem.ViewModel.ReservationViewModel
{
    /// <summary>
    /// Holds the search criteria bound from the view. A search runs only when
    /// WyszukajRezerwacjeCommand executes, never when a criterion changes, so editing a field
    /// leaves the previous results on screen.
    /// </summary>
    class ReservationSearchViewModel : DatabaseViewModel
    {
        #region ctor
        public ReservationSearchViewModel()
            : base()
        { 
        }
        #endregion

        #region Properties
        /// <summary>
        /// The <see cref="ImieGoscia" /> property's name.
        /// </summary>
        public const string ImieGosciaPropertyName = "ImieGoscia";

        /// <summary>
        /// The <see cref="NazwiskoGoscia" /> property's name.
        /// </summary>
        public const string NazwiskoGosciaPropertyName = "NazwiskoGoscia";

        /// <summary>
        /// The <see cref="Name" /> property's name.
        /// </summary>
        public const string NamePropertyName = "Name";

        /// <summary>
        /// The <see cref="DataRozpoczeciaPobytu" /> property's name.
        /// </summary>
        public const string DataRozpoczeciaPobytuPropertyName = "DataRozpoczeciaPobytu";

        /// <summary>
        /// The <see cref="ListaWyszukanychOperacji" /> property's name.
        /// </summary>
        public const string ListaWyszukanychOperacjiPropertyName = "ListaWyszukanychOperacji";

        /// <summary>
        /// Empty by default, so the first-name filter starts switched off and a first search
        /// matches any first name.
        /// </summary>
        private string imieGoscia = "";
        /// <summary>
        /// Empty by default, so the surname filter also starts off.
        /// </summary>
        private string nazwiskoGoscia = "";
        private RelayCommand wyszukajRezerwacjeCommand;
        private string name = "Wyszukiwanie operacji";
        /// <summary>
        /// Starts at the value from GeneralHelper.GetSimplyActualDate, so unlike the names the date
        /// filter is on until the user clears it to null.
        /// </summary>
        private DateTime? dataRozpoczeciaPobytu = GeneralHelper.GetSimplyActualDate();
        /// <summary>
        /// Null until the first search. After that, each search assigns a newly built list, so the
        /// setter's reference check always sees a change and the view rebinds.
        /// </summary>
        private List<OperacjaDoListyViewModel> listaWyszukanychOperacji = null;

        /// <summary>
        /// Sets and gets the ImieGoscia property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string ImieGoscia
        {
            get
            {
                return imieGoscia;
            }

            set
            {
                if (imieGoscia == value)
                {
                    return;
                }

                RaisePropertyChanging(ImieGosciaPropertyName);
                imieGoscia = value;
                RaisePropertyChanged(ImieGosciaPropertyName);
            }
        }

        /// <summary>
        /// Sets and gets the NazwiskoGoscia property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public string NazwiskoGoscia
        {
            get
            {
                return nazwiskoGoscia;
            }

            set
            {
                if (nazwiskoGoscia == value)
                {
                    return;
                }

                RaisePropertyChanging(NazwiskoGosciaPropertyName);
                nazwiskoGoscia = value;
                RaisePropertyChanged(NazwiskoGosciaPropertyName);
            }
        }


        /// <summary>
        /// Sets and gets the Name property.
        /// Changes to that property's value raise the PropertyChanged event. 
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


        /// <summary>
        /// Sets and gets the DataRozpoczeciaPobytu property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public DateTime? DataRozpoczeciaPobytu
        {
            get
            {
                return dataRozpoczeciaPobytu;
            }

            set
            {
                // Nullable comparison: null equals null, so clearing an already cleared date
                // raises no notifications.
                if (dataRozpoczeciaPobytu == value)
                {
                    return;
                }

                RaisePropertyChanging(DataRozpoczeciaPobytuPropertyName);
                dataRozpoczeciaPobytu = value;
                RaisePropertyChanged(DataRozpoczeciaPobytuPropertyName);
            }
        }


        /// <summary>
        /// Sets and gets the ListaWyszukanychOperacji property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public List<OperacjaDoListyViewModel> ListaWyszukanychOperacji
        {
            get
            {
                return listaWyszukanychOperacji;
            }

            set
            {
                if (listaWyszukanychOperacji == value)
                {
                    return;
                }

                RaisePropertyChanging(ListaWyszukanychOperacjiPropertyName);
                listaWyszukanychOperacji = value;
                RaisePropertyChanged(ListaWyszukanychOperacjiPropertyName);
            }
        }


        /// <summary>
        /// Gets the WyszukajRezerwacjeCommand.
        /// </summary>
        public RelayCommand WyszukajRezerwacjeCommand
        {
            get
            {
                // Built on first read and then cached, so the view always binds to the same
                // command instance.
                return wyszukajRezerwacjeCommand
                    ?? (wyszukajRezerwacjeCommand = new RelayCommand(
                                          () =>
                                          {
                                              // Each criterion is optional: an empty name or a
                                              // null date makes its clause true. With all three
                                              // cleared, only the status and Dostepnosc conditions
                                              // remain, and rows with status id 3 or Dostepnosc
                                              // false are always excluded. For example, Imie "An"
                                              // with no surname and no date matches every other
                                              // operation whose guest's Imie contains "An". The
                                              // date must match exactly. The query runs when
                                              // ToList executes, and the new list replaces the old
                                              // one.
                                              ListaWyszukanychOperacji = (from operacja in db.OperacjeHotelowe
                                                                          where ((string.IsNullOrEmpty(ImieGoscia) || operacja.GoscHotelowy.Imie.Contains(ImieGoscia)) &&
                                                                          (string.IsNullOrEmpty(NazwiskoGoscia) || operacja.GoscHotelowy.Nazwisko.Contains(NazwiskoGoscia)) &&
                                                                          (DataRozpoczeciaPobytu == null || operacja.DataRozpoczeciaPobytu == dataRozpoczeciaPobytu) &&
                                                                          operacja.IdStatusOperacjiHotelowej != 3 &&
                                                                          operacja.Dostepnosc == true)
                                                                          select new OperacjaDoListyViewModel
                                                                          {
                                                                              // Only the fields needed to list and send are
                                                                              // projected. ListaPokoi stays null here and is
                                                                              // filled later by WyslijKomunikatCommand.
                                                                              Id = operacja.IdOperacjaHotelowa,
                                                                              CzasTrwania = operacja.IloscDni,
                                                                              DataRozpoczecia = operacja.DataRozpoczeciaPobytu.Value,
                                                                              NazwaWyswietlana = operacja.GoscHotelowy.Imie + " " + operacja.GoscHotelowy.Nazwisko
                                                                          }).ToList();
                                          }));
            }
        }
        #endregion

    }

    /// <summary>
    /// Zaadaptowana klasa, służąca do wyświetlania na liście oraz wysyłania komunikatu o danej operacji. Nie można używać tej klasy do wglądu szczegółów operacji.
    /// </summary>
    class OperacjaDoListyViewModel : DatabaseViewModel
    {
        #region ctor
        public OperacjaDoListyViewModel()
            : base()
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Set from IdOperacjaHotelowa by the search. WyslijKomunikatCommand uses it to reload the
        /// full operation.
        /// </summary>
        int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        string nazwaWyswietlana;

        /// <summary>
        /// Guest first name and surname joined by one space, used as the list label.
        /// </summary>
        public string NazwaWyswietlana
        {
            get { return nazwaWyswietlana; }
            set { nazwaWyswietlana = value; }
        }
        DateTime dataRozpoczecia;

        public DateTime DataRozpoczecia
        {
            get { return dataRozpoczecia; }
            set { dataRozpoczecia = value; }
        }
        int czasTrwania;

        public int CzasTrwania
        {
            get { return czasTrwania; }
            set { czasTrwania = value; }
        }
        /// <summary>
        /// Null until WyslijKomunikatCommand runs. Each run replaces it with a fresh list, so
        /// repeated sends never accumulate duplicate rooms.
        /// </summary>
        List<RoomToReservationCalendar> listaPokoi;

        public List<RoomToReservationCalendar> ListaPokoi
        {
            get { return listaPokoi; }
            set { listaPokoi = value; }
        }


        /// <summary>
        /// Gets the WyslijKomunikatCommand.
        /// </summary>
        RelayCommand wyswlijKomunikatCommand;
        public RelayCommand WyslijKomunikatCommand
        {
            get
            {
                // Created on first read and cached, like the search command.
                return wyswlijKomunikatCommand
                    ?? (wyswlijKomunikatCommand = new RelayCommand(
                                          () =>
                                          {
                                              ListaPokoi = new List<RoomToReservationCalendar>();
                                              // Reloads the entity through Find because the row
                                              // keeps only projected values, not the operation's
                                              // room links.
                                              OperacjaHotelowa operacja = db.OperacjeHotelowe.Find(Id);
                                              // Adds one entry per linked room. Capacity counts
                                              // IloscLuzek1 once and IloscLuzek2 twice; for
                                              // example, 1 and 2 give 1 + 2*2 = 5. Key is the room
                                              // id and Value is the room number.
                                              foreach (OperacjaHotelowa_Pokoj room in operacja.OperacjaHotelowa_Pokoj)
                                                  ListaPokoi.Add(new RoomToReservationCalendar()
                                                  {
                                                      Capacity = room.Pokoj.StandardPokoju.IloscLuzek1+room.Pokoj.StandardPokoju.IloscLuzek2*2,
                                                      Key = room.Pokoj.IdPokoj,
                                                      Value = room.Pokoj.NumerPokoju
                                                  });

                                              // Carries the row's CzasTrwania and DataRozpoczecia
                                              // as they were projected at search time, together
                                              // with the room list just built.
                                              OperacjaToMessage operacjaWiadomosc = new OperacjaToMessage()
                                              {
                                                  CzasTrwania = CzasTrwania,
                                                  DataRozpoczecia = DataRozpoczecia,
                                                  ListaPokoi = ListaPokoi
                                              };

                                              // Only recipients registered for OperacjaToMessage
                                              // with the token "WWR" receive this message. If none
                                              // are registered, the send has no effect.
                                              Messenger.Default.Send<OperacjaToMessage>(operacjaWiadomosc, "WWR");
                                          }));
            }
        }
        #endregion        
    }
}
