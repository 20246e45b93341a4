/*
 * Hands out a freshly built view model for each screen on every property read, so nothing is
 * cached between reads. Screens that create or edit a record take their mode from two static
 * fields. A caller sets isModifityVersion to true and idModifitiedObject to the record's id, then
 * reads the matching property. That getter passes both values on and turns isModifityVersion back
 * to false. The room and guest lists read a similar one-shot flag that switches them to a choice
 * version, and because all these fields are static, every locator instance shares them and each
 * setting applies to whichever read comes next.
 */
using ZarzadzanieHotelem.Model.Logic;
using ZarzadzanieHotelem.Model.EntitiesForView;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Pokoj;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.GoscHotelowy;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.StandardPokoju;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Pracownik;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Cenniki;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Faktury;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.PozycjaFaktury;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Kontrahent;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Zamowienie;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.OperacjeHotelowe;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.TowarUsluga;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.KategoriaTowarUsluga;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.StawkaVAT;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.JednostkaMiary;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.DokumentTozsamosci;

namespace ZarzadzanieHotelem.ViewModel.Locators
{
    public class ZarzadzanieHotelemLocator
    {
        /// <summary>
        /// Runs once before any static member is used, so every screen starts in new-record and
        /// full-list mode and idModifitiedObject starts at -1.
        /// </summary>
        static ZarzadzanieHotelemLocator() {
            isHotelGuestsChoiceVersion = false;
            isRoomsChoiceVersion = false;
            isModifityVersion = false;
            idModifitiedObject = -1;
        }

        /// <summary>
        /// One-shot switches read by WszystkiePokoje and WszyscyGoscieHotelowi. Each getter clears
        /// its own flag as soon as it uses it, so only the first read after setting the flag gets
        /// the choice version.
        /// </summary>
        public static bool isRoomsChoiceVersion;
        public static bool isHotelGuestsChoiceVersion;

        /// <summary>
        /// Set both before reading a Nowy... property to open that form in edit mode. The getters
        /// clear only isModifityVersion, so idModifitiedObject keeps its last value and is still
        /// passed along on later reads in new-record mode.
        /// </summary>
        public static bool isModifityVersion;
        public static int idModifitiedObject;

        /// <summary>
        /// The static constructor does not set this, so it holds 0 until a caller assigns the price
        /// list to preview. PodgladCennika reads it on every access and never resets it.
        /// </summary>
        public static int idCennikaDoPodgladu;


        #region Cenniki
        public PodgladCennikaViewModel PodgladCennika
        {
            get
            {
                return new PodgladCennikaViewModel(idCennikaDoPodgladu);
            }
        }
        #endregion

        #region Zamowienie

        /// <summary>
        /// List screens take only their tab title and ignore the shared static fields, so reading
        /// them has no side effects on the locator state.
        /// </summary>
        public WszystkieZamowieniaViewModel WszystkieZamowienia
        {
            get
            {
                return new WszystkieZamowieniaViewModel("Zamówienia");
            }
        }

        #endregion

        #region OperacjeHotelowe
        public WszystkieOperacjeHoteloweViewModel WszystkieOperacjeHotelowe
        {
            get
            {
                return new WszystkieOperacjeHoteloweViewModel("Operacje hotelowe");
            }
        }
        #endregion

        #region Faktury
        public WszystkieFakturyViewModel WszystkieFaktury
        {
            get
            {
                return new WszystkieFakturyViewModel("Faktóry");
            }
        }
        #endregion

        #region TowarUsluga
        public WszystkieTowaryViewModel WszystkieTowaryUslugi
        {
            get
            {
                return new WszystkieTowaryViewModel("Towary/Usługi");
            }
        }

        public NowyTowarViewModel NowyTowarUsluga
        {
            get
            {
                // The form is built into a local first so the flag can be cleared afterwards. For
                // example, with isModifityVersion true and idModifitiedObject 7, this read passes
                // (true, 7), the next read passes (false, 7), and clearing the flag before
                // construction would pass false and open a blank form even when edit mode was
                // requested.
                NowyTowarViewModel returnWartosc = new NowyTowarViewModel(isModifityVersion,idModifitiedObject, "Nowy towar/usługa");
                isModifityVersion = false;
                return returnWartosc;
            }
        }
        #endregion

        #region KategoriaTowarUsluga
        public WszystkieKategorieTowarUslugiViewModel WszystkieKategorieTowarUsluga
        {
            get
            {
                return new WszystkieKategorieTowarUslugiViewModel("Kategorie TU");
            }
        }

        public NowaKategoriaTowarUslugaViewModel NowaKategoriaTowarUsluga
        {
            get
            {
                // This uses the same capture-then-reset order as NowyTowarUsluga, so the flag set
                // for one form is consumed by whichever Nowy... property is read first.
                NowaKategoriaTowarUslugaViewModel returnValue = new NowaKategoriaTowarUslugaViewModel(isModifityVersion, idModifitiedObject, "Nowa kategoria TU");
                isModifityVersion = false;
                return returnValue;
            }
        }
        #endregion

        #region StawkaVAT
        public WszystkieStawkiVATViewModel WszystkieStawkiVAT
        {
            get
            {
                return new WszystkieStawkiVATViewModel("Stawki VAT");
            }
        }
        public NowaStawkaVATViewModel NowaStawkaVAT
        {
            get
            {
                NowaStawkaVATViewModel returnValue = new NowaStawkaVATViewModel(isModifityVersion, idModifitiedObject, "Nowa stawka VAT");
                isModifityVersion = false;
                return returnValue;
            }
        }
        #endregion

        #region JednostkaMiary
        public WszytkieJednostkiMiaryViewModel WszystkieJednostkiMiary
        {
            get
            {
                return new WszytkieJednostkiMiaryViewModel("Jednostki miary");
            }
        }

        public NowaJednostkaMiaryViewModel NowaJednostkaMiary
        {
            get
            {
                NowaJednostkaMiaryViewModel returnValue = new NowaJednostkaMiaryViewModel(isModifityVersion, idModifitiedObject, "Nowa jed. miary");
                isModifityVersion = false;
                return returnValue;
            }
        }
        #endregion

        #region DokumentTozsamosci
        public WszystkieDokumentyTozsamosciViewModel WszystkieDokumentyTozsamosci
        {
            get
            {
                return new WszystkieDokumentyTozsamosciViewModel("Dokumenty toż.");
            }
        }

        public NowyDokumentTozsamosciViewModel NowyDokumentTozsamosci
        {
            get
            {
                NowyDokumentTozsamosciViewModel returnValue = new NowyDokumentTozsamosciViewModel(isModifityVersion, idModifitiedObject, "Nowy dok. toż.");
                isModifityVersion = false;
                return returnValue;
            }
        }
        #endregion

        #region Kontrahent
        public NowyKontrahentViewModel NowyKontrahent
        {
            get
            {
                // The contractor form also receives idModifitiedObject even when isModifityVersion
                // is false. It is left to the view model to ignore the id in that mode.
                NowyKontrahentViewModel returnValue = new NowyKontrahentViewModel(isModifityVersion, idModifitiedObject,
                    "Nowy kontrahent");
                isModifityVersion = false;
                return returnValue;
            }
        }
        public WszyscyKontrahenciViewModel WszyscyKontrahenci
        {
            get
            {
                return new WszyscyKontrahenciViewModel("Kontrahenci");
            }
        }
#endregion

        #region GoscHotelowy

        public NowyGoscHotelowyViewModel NowyGoscHotelowy
        {
            get
            {
                NowyGoscHotelowyViewModel returnValue = new NowyGoscHotelowyViewModel(isModifityVersion, idModifitiedObject, 
                    "Nowy gość hotelowy");
                isModifityVersion = false;
                return returnValue;
            }
        }

        public WszyscyGoscieHotelowiViewModel WszyscyGoscieHotelowi
        {
            get
            {
                // Choice mode clears the flag before building the view model. Opening the guest
                // list again without setting the flag anew falls back to the full list.
                if (isHotelGuestsChoiceVersion)
                {
                    isHotelGuestsChoiceVersion = false;
                    HotelGuestsLogic hgl = new HotelGuestsLogic();
                    // In choice mode the list gets hgl.PobierzNiezaznaczonychGosciHotelowych from
                    // a new HotelGuestsLogic as its second argument. The plain list gets null in
                    // that position.
                    return new WszyscyGoscieHotelowiViewModel("Goście hotelowi", hgl.PobierzNiezaznaczonychGosciHotelowych);
                }
                else
                {
                    return new WszyscyGoscieHotelowiViewModel("Goście hotelowi", null);
                }
                
            }
        }
        #endregion

        #region StandardPokoju

        public NowyStandardPokojuViewModel NowyStandardPokoju
        {
            get
            {
                NowyStandardPokojuViewModel returnValue = new NowyStandardPokojuViewModel(isModifityVersion, idModifitiedObject,
                    "Nowy standard pokoju");
                isModifityVersion = false;
                return returnValue;
            }
        }

        public WszystkieStandardyPokojuViewModel WszystkieStandardyPokoi
        {
            get
            {
                return new WszystkieStandardyPokojuViewModel("Standardy pokoi");
            }
        }
        #endregion

        #region Pokoj

        public WszystkiePokojeViewModel WszystkiePokoje
        {
            get
            {
                // This mirrors the guest list: a one-shot switch chosen by isRoomsChoiceVersion
                // and reset here, before the view model is constructed.
                if (isRoomsChoiceVersion)
                {
                    isRoomsChoiceVersion = false;
                    RoomLogic rl = new RoomLogic();
                    // rl.getFreeRoomsInDatePeroid from a new RoomLogic is handed in as the second
                    // argument. How the list applies it is decided inside
                    // WszystkiePokojeViewModel.
                    return new WszystkiePokojeViewModel("Pokoje", rl.getFreeRoomsInDatePeroid);
                }
                else 
                {
                    // Null in the second position is what distinguishes the ordinary room list
                    // from the choice version.
                    return new WszystkiePokojeViewModel("Pokoje",null);
                }
                
            }
        }

        #endregion

        #region Pracownik

        public WszyscyPracownicyViewModel WszyscyPracownicy
        {
            get
            {
                return new WszyscyPracownicyViewModel("Pracownicy");
            }
        }

        public NowyPracownikViewModel NowyPracownik
        {
            get
            {
                NowyPracownikViewModel returnWartosc = new NowyPracownikViewModel(isModifityVersion, idModifitiedObject, "Nowy pracownik");
                isModifityVersion = false;
                return returnWartosc;
            }
        }

        #endregion

        #region Cennik
        public WszystkieCennikiViewModel WszystkieCenniki
        {
            get
            {
                return new WszystkieCennikiViewModel("Cenniki pokoi");
            }
        }

        public NowyCennikViewModel NowyCennik
        {
            get
            {
                NowyCennikViewModel returnWartosc = new NowyCennikViewModel(isModifityVersion, idModifitiedObject, "Nowy cennik pokoi");
                isModifityVersion = false;
                return returnWartosc;
            }
        }
        #endregion

        #region PozycjaFaktury
        public NowaPozycjaFakturyViewModel NowaPozycjaFaktury
        {
            get
            {
                // Invoice lines follow the same capture-then-reset pattern. Setting edit mode here
                // without setting idModifitiedObject again reuses whatever id an earlier screen
                // left behind.
                NowaPozycjaFakturyViewModel returnWartosc = new NowaPozycjaFakturyViewModel(isModifityVersion, idModifitiedObject, "Nowa pozycja faktury");
                isModifityVersion = false;
                return returnWartosc;
            }
        }
        #endregion
    }
}
