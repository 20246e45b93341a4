/*
 * Checks that the first start creates and seeds the database and that a forced second initializer
 * run adds nothing, using exact row counts and PESEL numbers rebuilt from seeded birth dates.
 */
using System;
using System.Linq;
using Xunit;
using ZarzadzanieHotelem.Model.Database;

namespace ZarzadzanieHotelem.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCreatesAndSeedsTheDatabaseOnce()
        {
            // Drops the database and starts as the program does, so the seed runs on an empty
            // database.
            TestDatabase.Recreate();
            using (var db = new HotelDbContext())
                db.Database.Initialize(force: true); // a second start of the program runs the initializer again

            using (var db = new HotelDbContext())
            {
                // The counts are exact, so a seed repeated by the forced second start would fail
                // them.
                Assert.Equal(16, db.Wojewodztwa.Count());
                Assert.Equal("Świętokrzyskie", db.Wojewodztwa.Find(8).Nazwa);
                Assert.Equal("Łódzkie", db.Wojewodztwa.Find(16).Nazwa);
                Assert.Equal(12, db.StandardyPokoi.Count());
                Assert.Equal(70, db.Pokoje.Count(p => p.Pietro == 1));
                Assert.Equal(70, db.Pokoje.Count(p => p.Pietro == 2));
                Assert.Equal(1000, db.GoscieHotelowi.Count());
                Assert.Equal(50, db.Pracownicy.Count());
                // Natural persons must carry only a PESEL and companies only a REGON, 50 of each.
                Assert.Equal(50, db.Kontrahenci.Count(k => k.CzyFizyczna && k.PESEL != null && k.REGON == null));
                Assert.Equal(50, db.Kontrahenci.Count(k => !k.CzyFizyczna && k.REGON != null && k.PESEL == null));
                Assert.Equal(12, db.PozycjeCennikaPokoje.Count(p => p.IdCennikPokoje == 1));

                // the seed's PESEL rule (DataUrodzeniaPesel): birth date as yyMMdd, the month plus 20 from 2000 on, then a fixed tail
                var rok2000 = new DateTime(2000, 1, 1);
                var osoba = db.Kontrahenci.First(k => k.CzyFizyczna && k.DataUrodzenia < rok2000);
                Assert.Equal(osoba.DataUrodzenia.Value.ToString("yyMMdd") + "12898", osoba.PESEL);
                var mlodsza = db.Kontrahenci.First(k => k.CzyFizyczna && k.DataUrodzenia >= rok2000);
                var d = mlodsza.DataUrodzenia.Value;
                // Month plus 20 is always two digits (21 to 32), so a birth on 5 April 2003 gives
                // 03, 24, 05 and then 12898.
                Assert.Equal(d.ToString("yy") + (d.Month + 20) + d.ToString("dd") + "12898", mlodsza.PESEL);
            }
        }
    }
}
