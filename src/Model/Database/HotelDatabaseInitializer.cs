/*
 * Fills a newly created hotel database through Entity Framework's CreateDatabaseIfNotExists, which
 * runs Seed only right after it creates the database, so an existing database keeps its data. Seed
 * first adds lookup rows with fixed ids: documents, roles, provinces, goods types, room standards,
 * statuses, VAT rates, units and payment forms. It then adds bulk rows that point at those ids:
 * 140 rooms over two floors, 50 employees, 1000 guests, 100 contractors and one room price list.
 * One Generator supplies names, addresses, tax numbers and company names, and DataUrodzeniaPesel
 * turns generated birth dates into PESEL strings.
 */
using ZarzadzanieHotelem.Model.Entities;
using System.Data.Entity;

namespace ZarzadzanieHotelem.Model.Database
{
    public class HotelDatabaseInitializer : CreateDatabaseIfNotExists<HotelDbContext>
    {
        /// <summary>
        /// Entities are only added to the context here; the base initializer calls SaveChanges
        /// after Seed returns. Bulk rows refer to lookups by numeric foreign keys such as
        /// IdStandardPokoju, IdStawkaVat and IdDokumentTozsamosci, which must match the ids set on
        /// the lookup rows, so renumbering a lookup means changing every reference below.
        /// </summary>
        protected override void Seed(HotelDbContext context)
        {
            // One Generator serves every loop. Its Imiona and Nazwiska arrays are indexed modulo
            // their length, so any offset stays in range.
            Generator gen = new Generator();

            //wypelnianie tabel podstawowych
            context.DokumentyTozsamosci.Add(new DokumentTozsamosci { IdDokumentTozsamosci = 1, Nazwa = "Dowód osobisty", Dostepnosc = true });
            context.DokumentyTozsamosci.Add(new DokumentTozsamosci { IdDokumentTozsamosci = 2, Nazwa = "Paszport", Dostepnosc = true });

            // The employee loop alternates between these two ids.
            context.UprawnieniaPracownika.Add(new UprawnieniePracownika { IdUprawnieniePracownika = 1, Nazwa = "Administrator", Dostepnosc = true });
            context.UprawnieniaPracownika.Add(new UprawnieniePracownika { IdUprawnieniePracownika = 2, Nazwa = "Pracownik", Dostepnosc = true });

            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 1, Nazwa = "Dolnośląskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 2, Nazwa = "Kujawsko-pomorskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 3, Nazwa = "Lubelskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 4, Nazwa = "Podlaskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 5, Nazwa = "Wielkopolskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 6, Nazwa = "Zachodniopomorskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 7, Nazwa = "Warmińsko-mazurskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 8, Nazwa = "Świętokrzyskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 9, Nazwa = "Śląskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 10, Nazwa = "Pomorskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 11, Nazwa = "Podkarpackie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 12, Nazwa = "Opolskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 13, Nazwa = "Mazowieckie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 14, Nazwa = "Małopolskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 15, Nazwa = "Lubuskie", Dostepnosc = true });
            context.Wojewodztwa.Add(new Wojewodztwo { IdWojewodztwo = 16, Nazwa = "Łódzkie", Dostepnosc = true });

            // The base call sits between the lookup inserts; rows added before and after it go
            // into the same context and are saved together.
            base.Seed(context);

            context.TypTowaruUslugi.Add(new TypTowaruUslugi { IdTypTowaruUslugi = 1, Nazwa = "Towar", Dostepnosc = true });
            context.TypTowaruUslugi.Add(new TypTowaruUslugi { IdTypTowaruUslugi = 2, Nazwa = "Usluga", Dostepnosc = true });

            //dodawanie exemplarycznych pokoi hotelowych
            //standardy pokoi hotelowych
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 1, Dostepnosc = true, IloscDostawek = 0, IloscLuzek1 = 1, IloscLuzek2 = 0, Nazwa = "Standard single", Opis = "Opis standard single" });
            // There are twelve standards in all: ids 7 to 12 repeat the bed and extra-bed counts
            // of ids 1 to 6 as LUX variants. Ids 1 to 12 are exactly the range the room and
            // price-list loops below compute.
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 2, Dostepnosc = true, IloscDostawek = 2, IloscLuzek1 = 1, IloscLuzek2 = 0, Nazwa = "Standard single D", Opis = "Opis standard single d1" });
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 3, Dostepnosc = true, IloscDostawek = 0, IloscLuzek1 = 0, IloscLuzek2 = 1, Nazwa = "Standard twice", Opis = "Opis standard multi" });
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 4, Dostepnosc = true, IloscDostawek = 2, IloscLuzek1 = 0, IloscLuzek2 = 1, Nazwa = "Standard twice D", Opis = "Opis standard multi d1" });
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 5, Dostepnosc = true, IloscDostawek = 0, IloscLuzek1 = 1, IloscLuzek2 = 1, Nazwa = "Standard family", Opis = "Opis standard family" });
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 6, Dostepnosc = true, IloscDostawek = 0, IloscLuzek1 = 3, IloscLuzek2 = 0, Nazwa = "Standard trio", Opis = "Opis standard trio" });

            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 7, Dostepnosc = true, IloscDostawek = 0, IloscLuzek1 = 1, IloscLuzek2 = 0, Nazwa = "Standard single LUX", Opis = "Opis standard single LUX" });
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 8, Dostepnosc = true, IloscDostawek = 2, IloscLuzek1 = 1, IloscLuzek2 = 0, Nazwa = "Standard single D LUX", Opis = "Opis standard single D LUX" });
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 9, Dostepnosc = true, IloscDostawek = 0, IloscLuzek1 = 0, IloscLuzek2 = 1, Nazwa = "Standard twice LUX", Opis = "Opis standard multi LUX" });
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 10, Dostepnosc = true, IloscDostawek = 2, IloscLuzek1 = 0, IloscLuzek2 = 1, Nazwa = "Standard twice D LUX", Opis = "Opis standard multi D LUX" });
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 11, Dostepnosc = true, IloscDostawek = 0, IloscLuzek1 = 1, IloscLuzek2 = 1, Nazwa = "Standard family LUX", Opis = "Opis standard family LUX" });
            context.StandardyPokoi.Add(new StandardPokoju { IdStandardPokoju = 12, Dostepnosc = true, IloscDostawek = 0, IloscLuzek1 = 3, IloscLuzek2 = 0, Nazwa = "Standard trio LUX", Opis = "Opis standard trio LUX" });

            //Pokoje hotelowe
            for (int i = 1; i <= 70; i++)
            {
                // Pads the number to two digits: i = 7 gives "07", so the room number is "P107"
                // and the plan code "P07_1", while i = 70 stays "70" and gives "P170".
                string numerNaPietrze = i.ToString();
                if (numerNaPietrze.Length == 1)
                    numerNaPietrze = "0" + numerNaPietrze;

                // Flags follow i. Every 10th room is dirty, which is 7 rooms, and every 3rd is
                // occupied, which is 23 rooms. The standard id (i % 12) + 1 cycles through 2 to 12
                // and then 1: i = 11 gives 12 and i = 12 gives 1, so it never leaves the twelve
                // seeded standards.
                context.Pokoje.Add
                (
                    new Pokoj
                        {
                            CzyBrudny = (i % 10 == 0) ? true : false,
                            CzyZajety = (i % 3 == 0) ? true : false,
                            Dostepnosc = true,
                            IdPokoj = i,
                            IdStandardPokoju = (i % 12) + 1,
                            KodPlan = "P" + numerNaPietrze + "_1",
                            NumerPokoju = "P1" + numerNaPietrze,
                            NumerTelefonu = "555-000-101",
                            Pietro = 1
                        }
                );

            }//for

            // Repeats the first-floor loop with floor 2 codes such as "P207" and "P07_2". Every
            // 7th room is dirty (10 rooms) and every 5th is occupied (14 rooms). IdPokoj again
            // runs from 1 to 70.
            for (int i = 1; i <= 70; i++)
            {
                string numerNaPietrze = i.ToString();
                if (numerNaPietrze.Length == 1)
                    numerNaPietrze = "0" + numerNaPietrze;

                context.Pokoje.Add
                    (
                    new Pokoj
                    {
                        CzyBrudny = (i % 7 == 0) ? true : false,
                        CzyZajety = (i % 5 == 0) ? true : false,
                        Dostepnosc = true,
                        IdPokoj = i,
                        IdStandardPokoju = (i % 12) + 1,
                        KodPlan = "P" + numerNaPietrze + "_2",
                        NumerPokoju = "P2" + numerNaPietrze,
                        NumerTelefonu = "555-000-202",
                        Pietro = 2
                    }
                    );
            }//for

            // Five operation statuses with ids 1 to 5, covering unconfirmed and confirmed
            // reservations, cancellation, and a stay started and finished.
            context.StatusyOperacjiHotelowej.Add(new StatusOperacjiHotelowej { Dostepnosc = true, IdStatusOperacjiHotelowej = 1, Nazwa = "Rezerwacja niepotwierdzona" });
            context.StatusyOperacjiHotelowej.Add(new StatusOperacjiHotelowej { Dostepnosc = true, IdStatusOperacjiHotelowej = 2, Nazwa = "Rezerwacja potwierdzona" });
            context.StatusyOperacjiHotelowej.Add(new StatusOperacjiHotelowej { Dostepnosc = true, IdStatusOperacjiHotelowej = 3, Nazwa = "Operacja anulowana" });
            context.StatusyOperacjiHotelowej.Add(new StatusOperacjiHotelowej { Dostepnosc = true, IdStatusOperacjiHotelowej = 4, Nazwa = "Pobyt rozpoczęty" });
            context.StatusyOperacjiHotelowej.Add(new StatusOperacjiHotelowej { Dostepnosc = true, IdStatusOperacjiHotelowej = 5, Nazwa = "Pobyt zakończony" });

            // A single row with Id 1 holding the hotel's own name, address, tax, bank and contact
            // fields.
            context.DaneObiektu.Add(new DaneObiektu
            {
                DaneWlasciciela = "Jan Przykładowy",
                Fax = "(0-00) 00 00 001",
                Gmina = "Wielogłowy",
                Id = 1,
                KodPocztowy = "33-300",
                KontoBankowe = "00 0000 0000 0000 0000 0000 0000",
                Mail = "administracja@hotel.example",
                Nazwa = "Hotel DeLux",
                NIP = "0000000000",
                NumerMieszkaniaLokalu = "109",
                Opis = "",
                Powiat = "nowosądecki",
                Telefon = "(000) 00 00 002",
                Wojewodztwo = "małopolskie"
            });

            // Three of the seven rates have Wartosc 0 and differ only by Nazwa and Opis, so the
            // value alone does not identify a rate. Id 1, with value 23, is the rate the
            // price-list positions use.
            context.StawkiVat.Add(new StawkaVat { Nazwa = "A", Opis = "Stawka podstawowa", Wartosc = 23, IdStawkaVat = 1, Dostepnosc = true });
            context.StawkiVat.Add(new StawkaVat { Nazwa = "B", Opis = "Stawka obniżona 8%", Wartosc = 8, IdStawkaVat = 2, Dostepnosc = true });
            context.StawkiVat.Add(new StawkaVat { Nazwa = "C", Opis = "Stawka 0%", Wartosc = 0, IdStawkaVat = 3, Dostepnosc = true });
            context.StawkiVat.Add(new StawkaVat { Nazwa = "D", Opis = "Stawka 5%", Wartosc = 5, IdStawkaVat = 4, Dostepnosc = true });
            context.StawkiVat.Add(new StawkaVat { Nazwa = "E", Opis = "Stawka 12%", Wartosc = 12, IdStawkaVat = 5, Dostepnosc = true });
            context.StawkiVat.Add(new StawkaVat { Nazwa = "Z", Opis = "Zwolnione z VAT", Wartosc = 0, IdStawkaVat = 6, Dostepnosc = true });
            context.StawkiVat.Add(new StawkaVat { Nazwa = "X", Opis = "Stawka VAT eksportowa 0%", Wartosc = 0, IdStawkaVat = 7, Dostepnosc = true });

            context.JednostkiMiary.Add(new JednostkaMiary { Dostepnosc = true, IdJednostkaMiary = 1, Nazwa = "Sztuka", Skrot = "szt" });
            context.JednostkiMiary.Add(new JednostkaMiary { Dostepnosc = true, IdJednostkaMiary = 2, Nazwa = "Kilogram", Skrot = "kg" });
            context.JednostkiMiary.Add(new JednostkaMiary { Dostepnosc = true, IdJednostkaMiary = 3, Nazwa = "Litr", Skrot = "l" });
            context.JednostkiMiary.Add(new JednostkaMiary { Dostepnosc = true, IdJednostkaMiary = 4, Nazwa = "Metr", Skrot = "m" });

            context.FormyZaplaty.Add(new FormaZaplaty { Dostepnosc = true, IdFormaZaplaty = 1, Nazwa = "gotówka" });
            context.FormyZaplaty.Add(new FormaZaplaty { Dostepnosc = true, IdFormaZaplaty = 2, Nazwa = "przelew" });


            //Pracownicy
            for (int i = 0; i < 50; i++)
            {
                // Fifty employees with i from 0 to 49; their ids start at 0, while the lookup ids
                // start at 1.
                Pracownik pracownik = new Pracownik();
                pracownik.Dostepnosc = true;
                pracownik.IdPracownik = i;
                pracownik.Adres = gen.GetAdres();
                pracownik.IdDokumentTozsamosci = 1;
                // Even i gets role 1 (Administrator) and odd i gets role 2, so the two roles split
                // 25/25.
                pracownik.IdUprawnieniePracownika = (i % 2) + 1;
                // The offset of 51 only shifts the starting name; the modulo wraps past the end of
                // each array.
                pracownik.Imie = gen.Imiona[(i + 51) % gen.Imiona.Length];
                pracownik.Nazwisko = gen.Nazwiska[(i + 51) % gen.Nazwiska.Length];
                pracownik.NIP = gen.GetNIP();
                pracownik.NumerDokumentu = "APV3564";
                // The birth date is now minus i years, i months and i days: i = 0 is today, and i
                // = 10 is 10 years, 10 months and 10 days back. The resulting year decides whether
                // the PESEL month carries the +20.
                System.DateTime date = System.DateTime.Now;
                date = date.AddYears(-i);
                date = date.AddMonths(-i);
                date = date.AddDays(-i);
                // PESEL and DataUrodzenia are both read from the same object, so they describe the
                // same date.
                DataUrodzeniaPesel dataUrodzeniaPesel = new DataUrodzeniaPesel(date);
                pracownik.PESEL = dataUrodzeniaPesel.Pesel;
                pracownik.DataUrodzenia = dataUrodzeniaPesel.DataUrodzenia;
                pracownik.Email = "gg@mail.example";
                pracownik.Telefon = "55-00-001";

                context.Pracownicy.Add(pracownik);
            }//for


            //Gosci hotelowi
            for (int i = 0; i < 1000; i++)
            {
                // A thousand guests with ids 0 to 999 share email, phone and document values. Only
                // the names vary, and no address or PESEL is set.
                GoscHotelowy goscHotelowy = new GoscHotelowy();
                goscHotelowy.Dostepnosc = true;
                goscHotelowy.Email = "goscHotelowy@mail.example";
                goscHotelowy.IdDokumentTozsamosci = 1;
                goscHotelowy.IdGoscHotelowy = i;
                goscHotelowy.NumerDokumentu = "APV4576";
                goscHotelowy.Telefon = "55-00-002";
                // With an offset of 1 and the modulo, names repeat once i passes the array length.
                goscHotelowy.Imie = gen.Imiona[(i + 1) % gen.Imiona.Length];
                goscHotelowy.Nazwisko = gen.Nazwiska[(i + 1) % gen.Nazwiska.Length];

                context.GoscieHotelowi.Add(goscHotelowy);
            }//for
            
            //Kontrahenci

            for (int i = 0; i < 100; i++)
            {
                Kontrahent kon = new Kontrahent();
                // Even i gives a natural person with a birth date, names, NIP and PESEL. Odd i
                // gives a company with only Nazwa and REGON, so each kind gets 50 rows.
                if (i % 2 == 0)
                {
                    kon.CzyFizyczna = true;
                    System.DateTime date = System.DateTime.Now;
                    date = date.AddYears(-i);
                    date = date.AddMonths(-i);
                    date = date.AddDays(-i);
                    kon.DataUrodzenia = date;
                    kon.IdDokumentTozsamosci = 1;
                    kon.Imie = gen.Imiona[(i + 60) % gen.Imiona.Length];
                    kon.Nazwisko = gen.Nazwiska[(i + 60) % gen.Nazwiska.Length];
                    kon.NIP = gen.GetNIP();
                    // DataUrodzenia is nullable and was set a few lines above, so .Value holds
                    // that date. The PESEL follows the same date rule as for employees.
                    kon.PESEL = new DataUrodzeniaPesel(kon.DataUrodzenia.Value).Pesel;
                }
                else
                {
                    kon.CzyFizyczna = false;
                    kon.Nazwa = gen.GetNazwa();
                    kon.REGON = gen.GetRegon();
                }
                // These fields are shared by both kinds. Unlike the other loops, this one sets no
                // id.
                kon.Dostepnosc = true;
                kon.Adres = gen.GetAdres();
                kon.Email = "kon@mail.example";
                kon.NumerKonta = "00000000000000000000000000";
                kon.Telefon = "5550003";

                context.Kontrahenci.Add(kon);
            }//for


           // Cenniki pokoi
                context.CennikiPokoje.Add(new CennikPokoje
                {
                    DataRozpoczecia = new System.DateTime(1990, 1, 1),
                    DataZakonczenia = null,
                    Dostepnosc = true,
                    Nazwa = "Cennik podstawowy",
                    IdCennikPokoje=1
                });

                // The price list added above has id 1, starts on 1990-01-01 and has a null end
                // date. This loop adds one position per standard, i = 1 to 12, each with a net
                // price of 100 under VAT id 1.
                for (int i = 1; i <= 12; i++)
                {
                    // IdPozycjaCennikaPokoje and IdStandardPokoju both equal i, so position n
                    // prices standard n.
                    context.PozycjeCennikaPokoje.Add(new PozycjaCennikaPokoje
                    {
                        CenaNetto = 100,
                        Dostepnosc = true,
                        IdCennikPokoje = 1,
                        IdPozycjaCennikaPokoje = i,
                        IdStandardPokoju = i,
                        IdStawkaVat = 1
                    });

                }




        }//Seed

    }//klasa



}
