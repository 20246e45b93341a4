/*
 * Builds one floor's building plan for today through HotelPlanViewModel and checks which rooms
 * show as occupied or to be settled, and what a room's EditCommand reports. Rezerwuj writes stays
 * straight to the database through TestDatabase.Rezerwuj and then sets each one to status 4. The
 * database is recreated once per class through a static flag. Komunikaty captures only the
 * messages that one action sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using Xunit;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.ViewModel.PlanHotelViewModel;

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>Job 27: the building plan of today, floor by floor, and who stays in a clicked room.</summary>
    public class PlanHoteluTests
    {
        static bool utworzona;
        static readonly DateTime dzis = DateTime.Today;

        public PlanHoteluTests()
        {
            if (utworzona) return;
            TestDatabase.Recreate();
            utworzona = true;
        }

        // The commands of ReservationMakeReservationViewModel and ReservationChangeStanOfReservationViewModel cannot
        // run under Mono (they use ReservationToDrawInCalendar, which holds a WPF Visual), so the rows are stored as
        // their CreateReservationCommand and AcceptObject store them: operation (status 1), rooms, check-ins, status 4.
        static void Rezerwuj(DateTime od, int dni, int idRezerwujacy, int idZameldowany, params string[] kody)
        {
            using (var db = new HotelDbContext())
            {
                // Rooms are named by plan codes such as "P05_1"; Single throws if a code is
                // missing or appears twice.
                int[] pokoje = kody.Select(kod => db.Pokoje.Single(p => p.KodPlan == kod).IdPokoj).ToArray();
                // The stay is stored with cost 0 and the second guest checked in; Find loads it
                // into this context so that SaveChanges stores the status change.
                db.OperacjeHotelowe.Find(TestDatabase.Rezerwuj(idRezerwujacy, od, dni, 0, idZameldowany, pokoje)).IdStatusOperacjiHotelowej = 4;
                db.SaveChanges();
            }
        }

        static List<string> Komunikaty(Action akcja)
        {
            var teksty = new List<string>();
            // A new object as recipient keeps this capture apart from other registrations, and
            // finally unregisters it even when the action throws.
            object odbiorca = new object();
            Messenger.Default.Register<Message>(odbiorca, m => teksty.Add(m.Text));
            try { akcja(); }
            finally { Messenger.Default.Unregister<Message>(odbiorca); }
            return teksty;
        }

        [Fact]
        public void StartedStayMarksItsRoomOnItsFloorAndEditTellsWhoStays()
        {
            Rezerwuj(dzis, 2, 1, 2, "P05_1");

            var plan = new HotelPlanViewModel(1);

            // Floor 1 holds 70 rooms, all keyed with the "_1" suffix; the one booked room is to be
            // settled and every other room is empty.
            Assert.Equal(70, plan.Count);
            Assert.All(plan.Keys, k => Assert.EndsWith("_1", k));
            Assert.Equal(PokojPlanViewModel.DO_PODLICZENIA, plan["P05_1"].Stan);
            Assert.All(plan.Values.Where(p => p.KodPlan != "P05_1"), p => Assert.Equal(PokojPlanViewModel.PUSTY, p.Stan));

            string rezerwujacy, zameldowany;
            using (var db = new HotelDbContext())
            {
                var g1 = db.GoscieHotelowi.Find(1); var g2 = db.GoscieHotelowi.Find(2);
                rezerwujacy = g1.Imie + " " + g1.Nazwisko; zameldowany = g2.Imie + " " + g2.Nazwisko;
            }
            string tekst = Komunikaty(() => plan["P05_1"].EditCommand.Execute(null)).Single();
            // The text names the booking guest first and ends with the checked-in guest, with
            // newlines between the parts.
            Assert.StartsWith("Rezerwacji dokonał: " + rezerwujacy + "\n", tekst);
            Assert.EndsWith("W pokoju znajdują się: \n" + zameldowany, tekst);

            Assert.Equal(new[] { "Pokój jest aktualnie wolny" }, Komunikaty(() => plan["P06_1"].EditCommand.Execute(null)));
        }

        [Fact]
        public void BothEndsOfAStayCountAndEveryFifthOccupiedRoomIsToSettle()
        {
            // The three stays bracket today: one ended the day before, one ends today, and one
            // starts today across six rooms.
            Rezerwuj(dzis.AddDays(-2), 2, 3, 3, "P01_2");                                   // ended yesterday
            Rezerwuj(dzis.AddDays(-1), 2, 3, 3, "P02_2");                                   // ends today
            Rezerwuj(dzis, 3, 3, 3, "P03_2", "P04_2", "P05_2", "P06_2", "P07_2", "P08_2");  // starts today

            var plan = new HotelPlanViewModel(2);

            Assert.Equal(PokojPlanViewModel.PUSTY, plan["P01_2"].Stan);
            // Seven rooms are occupied: the stay ending today still counts and the one that ended
            // yesterday does not; two of those seven are to be settled.
            Assert.Equal(7, plan.Values.Count(p => p.Stan != PokojPlanViewModel.PUSTY));
            Assert.Equal(2, plan.Values.Count(p => p.Stan == PokojPlanViewModel.DO_PODLICZENIA));
        }
    }
}
