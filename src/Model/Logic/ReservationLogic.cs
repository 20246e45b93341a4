/*
 * Loads hotel operations that overlap the visible date range from the database and draws them as
 * rounded bars on a room-by-day calendar grid, where each room row is 30 units tall and each day
 * column 100 units wide. The constructor runs the query once and caches the results in
 * listaRezerwacji, and later changes to that list come only through Dodajrezerwacje and
 * UsunRezerwacje. A bar's row is the room's index in listaIdPokoi and its column is the number of
 * days since dataOd. ZaznaczOperacje and OdznaczOperacje redraw one entry with a margin of 1 or 3,
 * and SpradzCzyRezerwacjaIZwroc finds the entry at a given date and room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.TypesForView;

namespace ZarzadzanieHotelem.Model.Logic
{
  internal class ReservationLogic
  {
    private static Pen pen = new Pen(Brushes.Silver, 0.5);

    private static Brush kolorOperacjaNiepotwierdzona = new SolidColorBrush(Color.FromRgb(152, 201, 237));
    private static Brush kolorOperacjaPotwierdzona = new SolidColorBrush(Color.FromRgb(176, 152, 237));
    private static Brush kolorOperacjaPobytRozpoczety = new SolidColorBrush(Color.FromRgb(146, 219, 117));
    private static Brush kolorOperacjaPobytZakonczony = new SolidColorBrush(Color.FromRgb(219, 204, 117));
    private static Brush kolorBlad = new SolidColorBrush(Color.FromRgb(237, 152, 152));

    private List<ReservationToDrawInCalendar> listaRezerwacji;

    private DateTime dataOd;
    private DateTime dataDo;
    private List<int> listaIdPokoi;

    /// <summary>
    /// Inclusive day count of the range, so a range from the 1st to the 7th gives 7. This is the
    /// right edge that bars are clipped to.
    /// </summary>
    private int maxIloscDni { get { return (dataDo - dataOd).Days + 1; } }

    public ReservationLogic(DateTime dataOd, DateTime dataDo, List<int> listaIdPokoi)
    {
      this.dataOd = GeneralHelper.GetSimplyActualDate(dataOd);
      this.dataDo = GeneralHelper.GetSimplyActualDate(dataDo);
      this.listaIdPokoi = listaIdPokoi;

      // The database is queried only here, so operations saved later do not appear until a new
      // instance is built.
      this.listaRezerwacji = pobierzRezerwacjeDoWizualizacji();
    }

    private List<ReservationToDrawInCalendar> pobierzRezerwacjeDoWizualizacji()
    {
      var listaRezerwacjiLocalna = new List<ReservationToDrawInCalendar>();

      using (HotelDbContext db = new HotelDbContext())
      {
        // An operation matches if its start lies in the range, its end lies in the range, or it
        // spans the whole range. For a range of the 10th to the 16th, a stay from the 5th to the
        // 20th matches only through the third clause. Rows with Dostepnosc false or status 3 are
        // dropped.
        var operacje = db.OperacjeHotelowe.Where(rezerwacja => (rezerwacja.DataRozpoczeciaPobytu <= dataDo && rezerwacja.DataRozpoczeciaPobytu >= dataOd ||
                                                 rezerwacja.DataZakonczeniaPobytu <= dataDo && rezerwacja.DataZakonczeniaPobytu >= dataOd ||
                                                 rezerwacja.DataRozpoczeciaPobytu <= dataOd && rezerwacja.DataZakonczeniaPobytu >= dataDo) &&
                              rezerwacja.Dostepnosc && rezerwacja.IdStatusOperacjiHotelowej != 3).ToList();

        foreach(var operacja in operacje)
        {
          var rezerwacjaDoNarysowania = new ReservationToDrawInCalendar();
          rezerwacjaDoNarysowania.GuestData = operacja.GoscHotelowy.Imie + " " + operacja.GoscHotelowy.Nazwisko;
          rezerwacjaDoNarysowania.Id = operacja.IdOperacjaHotelowa;
          rezerwacjaDoNarysowania.Days = operacja.IloscDni;
          // Value throws if a matched operation has no start date, for example one that matched
          // only through its end date.
          rezerwacjaDoNarysowania.StartTime = operacja.DataRozpoczeciaPobytu.Value;
          rezerwacjaDoNarysowania.Status = operacja.IdStatusOperacjiHotelowej;

          // Only rooms present in listaIdPokoi are kept. An operation with none of them is still
          // cached, but with an empty room list it draws nothing.
          foreach(var p in operacja.OperacjaHotelowa_Pokoj)
          {
            if(listaIdPokoi.Contains(p.Pokoj.IdPokoj))
            {
              rezerwacjaDoNarysowania.AddToListIdRoom(p.Pokoj.IdPokoj);
            }
          }

          listaRezerwacjiLocalna.Add(rezerwacjaDoNarysowania);
        }
      }

      return listaRezerwacjiLocalna;
    }

    public Visual NarysujOperacje(ReservationToDrawInCalendar operacja, int margin = 3)
    {
      // A status 3 entry yields null rather than a visual, so callers that collect the result can
      // receive a null.
      if (operacja.Status == 3) return null;


      int wysPolaJednegoPokoju = 30;
      int szerJednegoDnia = 100;
      List<int> idWierszVisibleInCalendar = new List<int>();
      int idWierszDoNarysowania;

      foreach (int idPokoj in operacja.ListIdRooms)
      {
        // The row comes from the room's position in listaIdPokoi. A room not in that list gives -1
        // and is skipped.
        idWierszDoNarysowania = listaIdPokoi.FindIndex(p => p == idPokoj);

        if (idWierszDoNarysowania != -1)
        {
          idWierszVisibleInCalendar.Add(idWierszDoNarysowania);
        }
      }

      // Bars are clipped to the grid. With dataOd on the 10th, StartTime on the 8th and Days 4,
      // start is -2 and end is 2, so the start becomes 0 and columns 0 to 2 are drawn.
      int pozycjaPoczatkuRezerwacjiXInCalendar = (operacja.StartTime - dataOd).Days;
      int pozycjaKoncaRezerwacjiXInCalendar = pozycjaPoczatkuRezerwacjiXInCalendar + operacja.Days;

      if (pozycjaPoczatkuRezerwacjiXInCalendar < 0)
        pozycjaPoczatkuRezerwacjiXInCalendar = 0;

      // With a 7-day range, a start of 5 with Days 4 gives an end of 9, which is cut to 7.
      if (pozycjaKoncaRezerwacjiXInCalendar > maxIloscDni)
        pozycjaKoncaRezerwacjiXInCalendar = maxIloscDni;

      DrawingVisual drawingVisual = new DrawingVisual();

      using (DrawingContext drawingContext = drawingVisual.RenderOpen())
      {
        Brush kolorOperacji;

        // Statuses 1, 2, 4 and 5 each get their own brush, and any other value falls back to
        // kolorBlad.
        switch (operacja.Status)
        {
          case 1:
            kolorOperacji = kolorOperacjaNiepotwierdzona;
            break;
          case 2:
            kolorOperacji = kolorOperacjaPotwierdzona;
            break;
          case 4:
            kolorOperacji = kolorOperacjaPobytRozpoczety;
            break;
          case 5:
            kolorOperacji = kolorOperacjaPobytZakonczony;
            break;
          default:
            kolorOperacji = kolorBlad;
            break;
        }

        foreach (int idWiersz in idWierszVisibleInCalendar)
        {
          idWierszDoNarysowania = idWiersz;
          // With margin 3, row 2 and columns 0 to 2, the rectangle starts at (3, 63) and measures
          // 194 by 24. A smaller margin gives a larger bar, which is how ZaznaczOperacje makes the
          // entry stand out.
          drawingContext.DrawRoundedRectangle(kolorOperacji, pen, new Rect(new Point(pozycjaPoczatkuRezerwacjiXInCalendar * szerJednegoDnia + margin, idWierszDoNarysowania * wysPolaJednegoPokoju + margin), new Size((pozycjaKoncaRezerwacjiXInCalendar - pozycjaPoczatkuRezerwacjiXInCalendar) * szerJednegoDnia - 2 * margin, wysPolaJednegoPokoju - 2 * margin)), 5, 5);
          // The guest name starts 5 units right of and 1 unit below the bar's corner, so it sits
          // inside the bar.
          drawingContext.DrawText(new FormattedText(operacja.GuestData, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Verdana"), 12, Brushes.Black), new Point(pozycjaPoczatkuRezerwacjiXInCalendar * szerJednegoDnia + margin + 5, idWierszDoNarysowania * wysPolaJednegoPokoju + margin + 1));
        }
      }

      // The last visual drawn is kept on the entry itself.
      operacja.DrawedReservation = drawingVisual;
      return drawingVisual;
    }

    public Visual ZaznaczOperacje(ReservationToDrawInCalendar operacja)
    {
      // The entry is removed by Id, redrawn, and the passed object is appended again, so it ends
      // up last in listaRezerwacji. If no entry had that Id, it is simply added.
      this.UsunRezerwacje(operacja.Id);
      var ksztaltOperacji = this.NarysujOperacje(operacja, 1);
      this.Dodajrezerwacje(operacja);
      return ksztaltOperacji;
    }

    public Visual OdznaczOperacje(ReservationToDrawInCalendar operacja)
    {
      this.UsunRezerwacje(operacja.Id);
      var ksztaltOperacji = this.NarysujOperacje(operacja, 3);
      this.Dodajrezerwacje(operacja);
      return ksztaltOperacji;
    }

    /// <summary>
    /// Every cached entry is drawn with the default margin of 3, in list order.
    /// </summary>
    public IEnumerable<Visual> ZwrocKsztaltyObiektowRezerwacji()
    {
      List<Visual> rueservations = new List<Visual>();    

      foreach (var rezervation in listaRezerwacji)
      {
        rueservations.Add(NarysujOperacje(rezervation, 3));
      }

      return rueservations;
    }

      public ReservationToDrawInCalendar SpradzCzyRezerwacjaIZwroc(DateTime data, int idPokoj)
      {
          // Both ends are inclusive and compared as full date-times: a start on the 10th with Days
          // 3 matches from the 10th up to the 13th at the same time of day. The first match in
          // list order wins, and null is returned when nothing matches.
          return listaRezerwacji.Where(rez => rez.ListIdRooms.Contains(idPokoj) && data >= rez.StartTime
              && data <= rez.StartTime.AddDays(rez.Days)).FirstOrDefault();
      }

      public bool SprawczCzyZawieraRezerwacje(int id)
      {
       return listaRezerwacji.FirstOrDefault(r => r.Id == id) == null ? false : true;
      }

      public void UsunRezerwacje(int id)
      {
          // Only the first entry with the given Id is removed, and a missing Id is ignored.
          ReservationToDrawInCalendar toRemove = listaRezerwacji.FirstOrDefault(r => r.Id == id);
          if(toRemove != null)
          {
              listaRezerwacji.Remove(toRemove);
          }
      }

    /// <summary>
    /// Draws a silver bar Days-long at an arbitrary point, independent of the cached list and of
    /// any room row.
    /// </summary>
    public static DrawingVisual NarysujKsztaltRezerwacji(Point pt, int dlugosc, int margin = 3)
    {
      int wysPolaJednegoPokoju = 30;
      int szerJednegoDnia = 100;

      DrawingVisual drawingVisual = new DrawingVisual();

      using (DrawingContext drawingContext = drawingVisual.RenderOpen())
      {
        drawingContext.DrawRoundedRectangle(Brushes.Silver, pen, new Rect(new Point(pt.X + margin, pt.Y + margin), new Size(dlugosc * szerJednegoDnia - 2 * margin, wysPolaJednegoPokoju - 2 * margin)), 5, 5);
      }

      return drawingVisual;
    }

      /// <summary>
      /// Appends without a duplicate check, so calling this twice leaves two entries with the same
      /// Id.
      /// </summary>
      public void Dodajrezerwacje(ReservationToDrawInCalendar nowaRezerwacja)
      {
          this.listaRezerwacji.Add(nowaRezerwacja);
      }
  }
}
