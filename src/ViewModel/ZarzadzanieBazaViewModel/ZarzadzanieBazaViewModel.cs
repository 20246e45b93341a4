/*
 * Drives the database-management menu: each command property, when executed, broadcasts the Type
 * of one view through MvvmLight's Messenger.Default with the token "ZBH", and whichever recipient
 * registered for Type messages under that token decides how to display it. No view is created
 * here, so the class holds no state and needs no call order. Adding a menu entry means adding
 * another property that sends a different view type. Every command's can-execute delegate returns
 * true, so all entries are always enabled.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Cenniki;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.DokumentTozsamosci;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Faktury;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.GoscHotelowy;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.JednostkaMiary;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.KategoriaTowarUsluga;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Kontrahent;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.OperacjeHotelowe;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Pokoj;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Pracownik;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.StandardPokoju;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.StawkaVAT;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.TowarUsluga;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Zamowienie;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel
{
    /// <summary>
    /// Derives from ViewModelBase for MvvmLight support, but defines no fields or change
    /// notifications; all of its members are read-only command properties.
    /// </summary>
    public class ZarzadzanieBazaViewModel : ViewModelBase
    {
        /// <summary>
        /// Each getter below builds a new RelayCommand on every read rather than caching one, so
        /// two reads of the same property return different instances; this costs little because the
        /// command captures no state.
        /// </summary>
        public RelayCommand ShowWszystkieZamowienia
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // The token must equal the one the receiver registered with; a message sent
                    // under any other token, or with no token, is not delivered to "ZBH"
                    // registrations. The generic argument Type is also part of the match, so
                    // receivers register for Type, not for the concrete view class.
                    Messenger.Default.Send<Type>(typeof(WszystkieZamowieniaView), "ZBH");
                }, () =>
                {
                    // Returning true means controls bound to this command are never disabled by
                    // it, and the same always-true delegate repeats in every property of the
                    // class.
                    return true;
                });
            }
        }

        /// <summary>
        /// Hotel operations, like orders and invoices, are reachable only through a list view from
        /// this class; no Nowy view of theirs is sent here.
        /// </summary>
        public RelayCommand ShowWszystkieOperacjeHotelowe
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkieOperacjeHoteloweView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowWszystkieFaktury
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkieFakturyView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// The property name is spelled ShowNowyTwarUsluga while the view is NowyTowarUslugaView;
        /// XAML bindings must use the property name exactly as written, because a WPF binding to an
        /// unknown name fails without an exception at run time.
        /// </summary>
        public RelayCommand ShowNowyTwarUsluga
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowyTowarUslugaView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// Sends WszystkietowaryUslugaView with a lower-case t; a receiver that compares incoming
        /// types against its own list of views must use this exact type.
        /// </summary>
        public RelayCommand ShowWszystkieTowaryUslugi
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkietowaryUslugaView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowNowaKategoriaTowarUsluga
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowaKategoriaTowarUslugaView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowWszystkieKategorieTowarUsluga
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkieKategorieTowarUslugaView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowNowaStawkaVAT
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowaStawkaVATView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowWszystkieStawkiVAT
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkieStawkiVATView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// The property says JednostkaMiary but the type it sends is NowaJednostaMiaryView; keep
        /// both names exactly as written when binding or registering.
        /// </summary>
        public RelayCommand ShowNowaJednostkaMiary
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowaJednostaMiaryView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// Property ShowWszystkieJenodstkiMiary sends WszystkieJednostkiMIaryView; the two
        /// spellings do not match, so search for both when renaming.
        /// </summary>
        public RelayCommand ShowWszystkieJenodstkiMiary
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkieJednostkiMIaryView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowNowyDokumentTozsamosci
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowyDokumentTozsamosciView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowWszystkieDokumentyTozsamosci
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkieDokumentyTozsamosciView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// Contractors get two commands, ShowNowyKontrahent and ShowWszyscyKontrahenci, which send
        /// two different view types from the Kontrahent view namespace under the same token.
        /// </summary>
        public RelayCommand ShowNowyKontrahent
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowyKontrahentView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowWszyscyKontrahenci
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszyscyKontrahenciView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowNowyGoscHotelowy
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowyGoscHotelowyView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowWszyscyGoscieHotelowi
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszyscyGoscieHotelowiView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowNowyStandardPokoju
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowyStandardPokojuView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowWszystkieStandardyPokoi
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkieStandardyPokoiView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// Rooms have only this list command; no Nowy view from the Pokoj namespace is sent
        /// anywhere in this class, while room standards just above have both.
        /// </summary>
        public RelayCommand ShowWszystkiePokoje
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkiePokojeView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// Employee commands appear list first, then new, unlike most pairs; the order of the
        /// properties has no effect on behaviour, since each command is independent.
        /// </summary>
        public RelayCommand ShowWszyscyPracownicy
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszyscyPracownicyView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowNowyPracownik
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowyPracownikView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        public RelayCommand ShowWszystkieCenniki
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(WszystkieCennikiView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }

        /// <summary>
        /// Last command in the class. A new menu entry is added by copying this property, changing
        /// only the view type, and keeping the "ZBH" token so the same receiver handles it.
        /// </summary>
        public RelayCommand ShowNowyCennik
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Messenger.Default.Send<Type>(typeof(NowyCennikView), "ZBH");
                }, () =>
                {
                    return true;
                });
            }
        }
    }
}
