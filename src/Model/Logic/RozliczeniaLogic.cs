/*
 * Computes the gross cost of a stay. It picks the room price list valid on the booking date, or
 * the open-ended list if none is valid. It then builds a map from room standard to gross daily
 * price, sums that price over the rented rooms, and multiplies the sum by the number of days.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;

namespace ZarzadzanieHotelem.Model.Logic
{
  internal class RozliczeniaLogic
  {
    private int czasTrwaniaPobytu;
    private DateTime dataDokonaniaRezerwaji;

    /// <summary>
    /// Logika odpowiedzialna za rozliczenia pobytow
    /// </summary>
    public RozliczeniaLogic(int czasTrwaniaPobytu, DateTime dataDokonaniaRezerwaji)
    {
      this.czasTrwaniaPobytu = czasTrwaniaPobytu;
      this.dataDokonaniaRezerwaji = dataDokonaniaRezerwaji;
    }

    public decimal ObliczKosztPobytu(List<int> listaIdWynajetychPokoi)
    {
		decimal kosztDoby = 0;
      using (HotelDbContext db = new HotelDbContext())
      {
        // Only lists with an end date whose range contains the booking date qualify here, and the
        // first such list is used.
        CennikPokoje cennikWpokoje = db.CennikiPokoje.Where(c => c.DataZakonczenia != null && c.Dostepnosc && c.DataRozpoczecia <= dataDokonaniaRezerwaji && c.DataZakonczenia >= dataDokonaniaRezerwaji).FirstOrDefault();
        Dictionary<int, decimal> pozycjeCennik = new Dictionary<int, decimal>();

        if (cennikWpokoje == null)
        {
          // First throws if there is no list without an end date either.
          cennikWpokoje = db.CennikiPokoje.Where(c => c.DataZakonczenia == null).First();
        }

        foreach(var pozycja in db.PozycjeCennikaPokoje.Where(poz => poz.IdCennikPokoje == cennikWpokoje.IdCennikPokoje && poz.Dostepnosc).ToList())
        {
          // Gross price is net plus VAT percent. A net price of 200 at 23 gives 246. A second
          // entry for the same standard makes Add throw.
          pozycjeCennik.Add(pozycja.IdStandardPokoju, pozycja.CenaNetto + pozycja.CenaNetto * pozycja.StawkaVat.Wartosc / 100);
        }

        int idStandardPokoju;

        foreach (int idPokoj in listaIdWynajetychPokoi)
        {
          // A standard with no price entry throws KeyNotFoundException, and a room id listed twice
          // is counted twice.
          idStandardPokoju = db.Pokoje.Find(idPokoj).IdStandardPokoju;
          kosztDoby += pozycjeCennik[idStandardPokoju];
        }
      }

      // Rooms at 246 and 150 over 3 days give 396 × 3 = 1188. An empty room list gives 0.
      return kosztDoby * czasTrwaniaPobytu;
    }
  }
}
