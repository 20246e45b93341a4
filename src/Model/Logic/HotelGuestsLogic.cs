/*
 * Builds the list of guests that can still be picked for a room. It loads every guest flagged
 * available, projects each into a view object sorted by surname, then drops those whose ids appear
 * in the shared static ListaIdGosciJuzZaznaczonych. A caller must assign that list before this
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.EntitiesForView;

namespace ZarzadzanieHotelem.Model.Logic
{
    /// <summary>
    /// Logika dotyczaca goci hotelowych
    /// </summary>
    internal class HotelGuestsLogic
    {
        /// <summary>
        /// Id gosci hotelowych juz zaznaczonych
        /// </summary>
        public static List<int> ListaIdGosciJuzZaznaczonych;

        /// <summary>
        /// Zwraca niezaznaczonych goci w formie widocznej dla uzytkownika
        /// </summary>
        /// <returns></returns>
        public List<GoscHotelowyForView> PobierzNiezaznaczonychGosciHotelowych()
        {
            // Fails fast when the shared list was never assigned; an empty list instead removes
            // nothing.
            if (ListaIdGosciJuzZaznaczonych == null)
                throw new Exception("Lista gości nie wybranych nie powinna byc nullem w momecie wyznaczania listy gości do wyboru do pokoju");

            List<GoscHotelowyForView> niezaznaczeniGosciForView;

            using (HotelDbContext hotelDbContext = new HotelDbContext())
            {
                // Filtering, projection and ordering run in the database; ToList materializes the
                // result so items can be removed below.
                niezaznaczeniGosciForView = hotelDbContext.GoscieHotelowi.Where(gosc => 
                    gosc.Dostepnosc).Select(gosc => new GoscHotelowyForView()
                {
                    Id = gosc.IdGoscHotelowy,
                    DaneDokumentTozsamosci = gosc.DokumentTozsamosci.Nazwa,
                    Email = gosc.Email,
                    Imie = gosc.Imie,
                    Nazwisko = gosc.Nazwisko,
                    NumerDokumentu = gosc.NumerDokumentu,
                    Telefon = gosc.Telefon
                }).OrderBy(gosc => gosc.Nazwisko).ToList();    

                // Ids with no matching guest, such as unavailable ones, are skipped; a repeated id
                // removes nothing more.
                foreach (int goscId in ListaIdGosciJuzZaznaczonych)
                {
                    GoscHotelowyForView wybranyGosc = niezaznaczeniGosciForView.FirstOrDefault(gosc => gosc.Id == goscId);
                    if (wybranyGosc != null)
                    {
                        niezaznaczeniGosciForView.Remove(wybranyGosc);
                    }
                }
            }
            return niezaznaczeniGosciForView;
        }
    }
}
