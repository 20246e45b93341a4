/*
 * Builds the settlement of one hotel operation. The constructor seeds the invoice line list with
 * the stay, priced from the operation, and then listens on the messenger under a per-instance
 * token. Over that channel it receives the chosen billing party and any extra invoice lines sent
 * back by the views that the three open commands request. Every change to the list is followed by
 * WyliczAktualnaCeneCalkowita, which keeps CenaCalkowita equal to the sum of gross price times
 * quantity. RozliczCommand must run first: it writes the invoice, links it to the operation,
 * stores one line per list entry and enables printing. DrukujCommand then reads that stored
 * invoice back and lays it out as an A4 PDF.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using iTextSharp.text;
using iTextSharp.text.pdf;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Kontrahent;

namespace ZarzadzanieHotelem.ViewModel.ReservationViewModel
{//Rozliczenie
    /// <summary>
    /// Serves one settlement of one operation id. Once czyRozliczono is true, the instance never
    /// settles again.
    /// </summary>
    class ReservationRozliczenieViewModel : DatabaseViewModel
    {
        #region PropertyChange

        /// <summary>
        /// Names passed to RaisePropertyChanging and RaisePropertyChanged. Each must match its
        /// property name exactly, or bound controls will not refresh.
        /// </summary>
        public const string NamePropertyName = "Name";
        public const string IdKontrahentPropertyName = "IdKontrahent";
        public const string DaneKontrahentPropertyName = "DaneKontrahent";
        public const string CzyMoznaDrukowacPropertyName = "CzyMoznaDrukowac";
        public const string ListaPozycjiFakturyPropertyName = "ListaPozycjiFaktury";
        public const string CenaCalkowitaPropertyName = "CenaCalkowita";

        #endregion

        #region Field

        /// <summary>
        /// Set from GetHashCode in the constructor. It is sent with every open-layer request and
        /// used both to register and to unregister the message handler, so replies tagged with it
        /// reach only this instance.
        /// </summary>
        private int token;
        /// <summary>
        /// Set only after both saves in RozliczCommand succeed. It blocks a second run, which would
        /// write a duplicate invoice and duplicate lines.
        /// </summary>
        private bool czyRozliczono = false;
        private string name = "Rozliczenie operacji";
        /// <summary>
        /// The value -1 means no party is chosen yet. RozliczCommand proceeds only when the value
        /// is above zero.
        /// </summary>
        private int idKontrahent = -1;
        private string daneKontrahent = "Wybierz kontrahnta";
        /// <summary>
        /// Bound flag that turns on only after the invoice is stored, because drukujDoPDF reads the
        /// invoice through the operation's link to it.
        /// </summary>
        private bool czyMoznaDrukowac = false;
        private int idOperacji;
        private ObservableCollection<PozycjaFakturyForRozliczenieViewModel> listaPozycjiFaktury = null;
        /// <summary>
        /// Gross total kept by WyliczAktualnaCeneCalkowita and saved as the invoice's KwotaRazem.
        /// </summary>
        private Decimal cenaCalkowita;
        private RelayCommand addNewKontrahentCommand;
        private RelayCommand choiceNewKontrahentCommand;
        private RelayCommand addNewPozycjaFakturyCommand;
        private RelayCommand rozliczCommand;
        private RelayCommand drukujCommand;
        #endregion

        #region Interface
        /// <summary>
        /// Expects idOperacji to exist. If it does not, Find returns null and reading Wycena below
        /// throws.
        /// </summary>
        public ReservationRozliczenieViewModel(int idOperacji)
        {
            this.idOperacji = idOperacji;
            token = this.GetHashCode();
            ListaPozycjiFaktury = new ObservableCollection<PozycjaFakturyForRozliczenieViewModel>();
            var operacja = db.OperacjeHotelowe.Find(idOperacji);
            // The stay line is created with czyMoznaUsunac false so the user cannot remove it.
            // Wycena is treated as the gross price and the net price is backed out at 23 percent:
            // a Wycena of 123 gives Netto 123 / 1.23 = 100.
            ListaPozycjiFaktury.Add(new PozycjaFakturyForRozliczenieViewModel(false,this) {     IdStawkaVat = 1,
                                                                                                Vat = 23,
                                                                                                PKWIU = "55.10",
                                                                                                Nazwa = "Pobyt hotelowy",
                                                                                                IdJednostkaMiary = 1,
                                                                                                JednostkaMiary = "sztuka",
                                                                                                Ilosc = 1,
                                                                                                Brutto = operacja.Wycena,
                                                                                                Netto = operacja.Wycena / 1.23m});
            // With quantity 1, the starting total equals the stay's gross price.
            WyliczAktualnaCeneCalkowita();

            // One handler serves every reply and tells the replies apart by runtime type. A single
            // KeyAndValue, or the first entry of a non-empty list, sets the billing party. A
            // PozycjaFaktury becomes a new removable line. Anything else is ignored.
            Messenger.Default.Register<object>(this, token, p =>
                                       {
                                           var message = p as KeyAndValue;
                                           if (message != null)
                                           {
                                               IdKontrahent = message.Key;
                                               DaneKontrahent = message.Value;
                                           }
                                           else
                                           {
                                               var messeges = p as List<KeyAndValue>;
                                               // A multi-choice view may return several parties,
                                               // but only the first is used. An empty list changes
                                               // nothing.
                                               if (messeges != null && messeges.Count > 0)
                                               {
                                                   IdKontrahent = messeges[0].Key;
                                                   DaneKontrahent = messeges[0].Value;

                                               }
                                               else
                                               {
                                                   var pozycjaFaktury = p as PozycjaFaktury;
                                                   if (pozycjaFaktury != null)
                                                   {
                                                       
                                                           // Looks up the rate's percent value by id. If the id
                                                           // is missing, Find returns null and reading Wartosc
                                                           // throws.
                                                           Decimal stawkaVat = db.StawkiVat.Find( pozycjaFaktury.IdStawkaVat).Wartosc;
                                                       // Gross is derived from the incoming net price and
                                                       // the looked-up percent: a net price of 100 at rate
                                                       // 8 gives 100 + 100 * 8 / 100 = 108. The unit name
                                                       // is fetched because the incoming line carries only
                                                       // the unit's id.
                                                       ListaPozycjiFaktury.Add(new PozycjaFakturyForRozliczenieViewModel(true, this)
                                                       {
                                                           IdStawkaVat = pozycjaFaktury.IdStawkaVat,
                                                           Vat = stawkaVat,
                                                           PKWIU = pozycjaFaktury.PKWIU,
                                                           Nazwa = pozycjaFaktury.Nazwa,
                                                           IdJednostkaMiary = pozycjaFaktury.IdJednostkaMiary,
                                                           JednostkaMiary = db.JednostkiMiary.Find(pozycjaFaktury.IdJednostkaMiary).Nazwa,
                                                           Ilosc = pozycjaFaktury.Ilosc,
                                                           Brutto = pozycjaFaktury.CenaNetto + (pozycjaFaktury.CenaNetto * stawkaVat / 100),
                                                           Netto = pozycjaFaktury.CenaNetto
                                                       });
                                                       // Recomputed after each added line so that
                                                       // CenaCalkowita matches the list.
                                                       WyliczAktualnaCeneCalkowita();

                                                   }
                                               }

                                           }
                                       });
        }

        #region properties

        /// <summary>
        /// Like the setters below, this returns early on an equal value so no events fire.
        /// Otherwise it raises Changing before the field is written and Changed after.
        /// </summary>
        public String Name
        {
            get { return name; }
            set
            {
                if (name == value) return;
                RaisePropertyChanging(NamePropertyName);
                name = value;
                RaisePropertyChanged(NamePropertyName);
            }
        }
        public int IdKontrahent
        {
            get { return idKontrahent; }
            set
            {
                if (idKontrahent == value) return;
                RaisePropertyChanging(IdKontrahentPropertyName);
                idKontrahent = value;
                RaisePropertyChanged(IdKontrahentPropertyName);
            }
        }
        public string DaneKontrahent
        {
            get { return daneKontrahent; }
            set
            {
                if (daneKontrahent == value) return;
                RaisePropertyChanging(DaneKontrahentPropertyName);
                daneKontrahent = value;
                RaisePropertyChanged(DaneKontrahentPropertyName);
            }
        }
        public bool CzyMoznaDrukowac
        {
            get { return czyMoznaDrukowac; }
            set
            {
                if (czyMoznaDrukowac == value) return;
                RaisePropertyChanging(CzyMoznaDrukowacPropertyName);
                czyMoznaDrukowac = value;
                RaisePropertyChanged(CzyMoznaDrukowacPropertyName);
            }
        }
        /// <summary>
        /// Replacing the collection raises the events here. Adding or removing items is signalled
        /// by the ObservableCollection itself, but the caller must still recompute the total.
        /// </summary>
        public ObservableCollection<PozycjaFakturyForRozliczenieViewModel> ListaPozycjiFaktury
        {
            get { return listaPozycjiFaktury; }
            set
            {
                if (listaPozycjiFaktury == value) return;
                RaisePropertyChanging(ListaPozycjiFakturyPropertyName);
                listaPozycjiFaktury = value;
                RaisePropertyChanged(ListaPozycjiFakturyPropertyName);
           
            }
        }
        public Decimal CenaCalkowita
        {
            get { return cenaCalkowita; }
            set
            {
                if (cenaCalkowita == value) return;
                RaisePropertyChanging(CenaCalkowitaPropertyName);
                cenaCalkowita = value;
                RaisePropertyChanged(CenaCalkowitaPropertyName);
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Sends an open request for KontrahentToMultiChoiceView on the "ChoiceLayerMSGOpen"
        /// channel, tagged with this instance's token. The chosen party then comes back to the
        /// handler registered in the constructor.
        /// </summary>
        public RelayCommand AddNewKontrahentCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance. The commands below follow the same pattern.
                return addNewKontrahentCommand ?? (addNewKontrahentCommand = new RelayCommand(() =>
                                                                                               {
                                                                                                   Messenger.Default.Send(
                                                                                                       new TokenTypeMessage { Tokem = token, ViewType = typeof(KontrahentToMultiChoiceView) },
                                                                                                       "ChoiceLayerMSGOpen");
                                                                                                   ;

                                                                                               }));
            }

        }
        /// <summary>
        /// Same request pattern as above, but it opens KontrahentToCreateAndSend.
        /// </summary>
        public RelayCommand ChoiceNewKontrahentCommand
        {
            get
            {
                return choiceNewKontrahentCommand ?? (choiceNewKontrahentCommand = new RelayCommand(() =>
                                                                                                 {
                                                                                                     Messenger.Default.Send(
                                                                                                         new TokenTypeMessage { Tokem = token, ViewType = typeof(KontrahentToCreateAndSend) },
                                                                                                         "ChoiceLayerMSGOpen");

                                                                                                 }));
            }

        }
        /// <summary>
        /// Opens NowaPozycjaFakturyView. The PozycjaFaktury that view sends back on this token is
        /// turned into a line by the constructor's handler.
        /// </summary>
        public RelayCommand AddNewPozycjaFakturyCommand
        {
            get
            {
                return addNewPozycjaFakturyCommand ?? (addNewPozycjaFakturyCommand = new RelayCommand(() =>
                                                                                                         {
                                                                                                             Messenger.Default.Send(
                                                                                                                 new TokenTypeMessage { Tokem = token, ViewType = typeof(ZarzadzanieHotelem.View.ZarzadzanieBazaView.PozycjaFaktury.NowaPozycjaFakturyView) },
                                                                                                                 "ChoiceLayerMSGOpen");

                                                                                                         }));
            }

        }
        public RelayCommand RozliczCommand
        {
            get
            {
                return rozliczCommand ?? (rozliczCommand = new RelayCommand(() =>
                {
                    // Repeat runs only show a message, so each view model creates at most one
                    // invoice.
                    if (czyRozliczono == false)
                    {
                        // A billing party is required; the initial value -1 fails this check.
                        if (IdKontrahent > 0)
                        {
                            // IdFormaZaplaty and IdPracownik are fixed ids. KwotaRazem takes the
                            // gross total currently shown on screen.
                            Faktura faktura = new Faktura()
                                                 {
                                                     DataWystawienia = DateTime.Now,
                                                     Dostepnosc = true,
                                                     IdFormaZaplaty = 1,
                                                     IdKontrahent = IdKontrahent,
                                                     IdPracownik = 1,
                                                     KwotaRazem = CenaCalkowita,
                                                     NumerFaktury = "asdasd"

                                                 };
                            db.Faktury.Add(faktura);
                            // This save comes first so the database assigns faktura.IdFaktura,
                            // which the operation link and every line below need.
                            db.SaveChanges();
                            // Links the operation to the new invoice. drukujDoPDF later reaches
                            // the invoice, the party and the lines through this link.
                            OperacjaHotelowa operacja = db.OperacjeHotelowe.Find(idOperacji);
                            operacja.IdFaktura = faktura.IdFaktura;
                            // Each list entry becomes one stored line holding the net price, rate
                            // id and unit id. Gross is not stored; printing recomputes it from net
                            // and rate.
                            foreach (PozycjaFakturyForRozliczenieViewModel item in ListaPozycjiFaktury)
                            {
                                PozycjaFaktury pozycja = new PozycjaFaktury()
                                {
                                    CenaNetto = item.Netto,
                                    Dostepnosc = true,
                                    IdFaktura = faktura.IdFaktura,
                                    IdJednostkaMiary = item.IdJednostkaMiary,
                                    IdStawkaVat =item.IdStawkaVat,
                                    Ilosc = item.Ilosc,
                                    Nazwa = item.Nazwa,
                                    PKWIU = item.PKWIU
                                };
                                db.PozycjeFaktury.Add(pozycja);
                            }
                            // The second save writes the operation link and all lines together.
                            // The flags are set only after it returns, so a thrown exception
                            // leaves the settlement open and printing disabled.
                            db.SaveChanges();
                            czyRozliczono = true;
                            CzyMoznaDrukowac = true;
                        }
                        else
                        {
                            ZarzadzanieHotelem.Model.MessageBoxZH.ShowMessageBox("Przed dokonaniem rozliczenia należy wybrać kontrahenta", TypeOfMessage.Information);

                        }
                    }
                    else
                        ZarzadzanieHotelem.Model.MessageBoxZH.ShowMessageBox("Dokonano już rozliczenia pobytu.", TypeOfMessage.Information);
                                                                          
                                                                                               }));
            }

        }
        public RelayCommand DrukujCommand
        {
            get
            {
                return drukujCommand ?? (drukujCommand = new RelayCommand(drukujDoPDF));
            }

        }

        #endregion
 #endregion

        #region Function

        /// <summary>
        /// Rebuilds the total from zero instead of adjusting it, so it stays right after both adds
        /// and removes. Each step sets the property and raises change events. Example: a stay of
        /// 123 x 1 plus a line of 108 x 2 gives 0 + 123 + 216 = 339.
        /// </summary>
        public void WyliczAktualnaCeneCalkowita()
        {
            this.CenaCalkowita = 0m;
            foreach (PozycjaFakturyForRozliczenieViewModel item in this.ListaPozycjiFaktury)
            {
                this.CenaCalkowita+= item.Brutto * item.Ilosc;
            }
        }

        #endregion

        /// <summary>
        /// Removes the token-scoped registration so a closed settlement stops receiving party and
        /// line messages.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<object>(this, token);
            base.Cleanup();


        }

        /// <summary>
        /// Prints from the database rather than from the on-screen list, so the output shows what
        /// RozliczCommand stored. It needs operacja.Faktura to be set, which is why printing is
        /// enabled only after settling.
        /// </summary>
        private void drukujDoPDF()
        {
            PdfWriter wri = null;
            try
            {
                // A fresh context replaces db, so the operation, invoice and lines are loaded anew
                // instead of being taken from the context used during settlement.
                db = new HotelDbContext();
                OperacjaHotelowa operacja=db.OperacjeHotelowe.Find(idOperacji);
                // Seller details come from the first DaneObiektu row; First throws if the table is
                // empty.
                DaneObiektu daneObiektu = db.DaneObiektu.First();
                Document Doc = new Document(PageSize.A4, 20, 20, 20, 20);
                // The number in the name is the count of all invoices. FileMode.Create below
                // overwrites any file that already has that name in the working directory.
                string nazwapliku = "faktura" + db.Faktury.Count() + ".pdf";  // lacze stringkato i inta
                wri = PdfWriter.GetInstance(Doc, new FileStream(nazwapliku, FileMode.Create));  //zapisanie dokumentuww  miejscu ustawienie
                Doc.Open();

                BaseFont bf = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1257, true); //wybranie czcionki, i możliwości użycie obszerszego zbioru znaków
                Font font = new Font(bf); //zainicjowanie czcionki ze zdefiniowanymi parametrami bf
                Font font8 = new Font(bf, 8);
                Font font18 = new Font(bf, 18);
                Font font12 = new Font(bf, 12);
                Font font10 = new Font(bf, 10);

                // Header block: invoice number, copy label, place, and the issue date, which is
                // printed for both the issue date and the sale date.
                PdfPTable tabela = new PdfPTable(1);
                tabela.SpacingAfter = 30;
                Phrase cell1 = new Phrase("Faktura sprzedaży numer: " + operacja.Faktura.NumerFaktury, font18);
                Phrase cell2 = new Phrase("Oryginał", font18);
                Phrase cell3 = new Phrase("Miejscowość: Nowy Sącz", font);
                Phrase cell4 = new Phrase("Data wystawienia: " + operacja.Faktura.DataWystawienia, font);
                Phrase cell5 = new Phrase("Data sprzedaży: " + operacja.Faktura.DataWystawienia, font);
                tabela.TotalWidth = 200; //szerokość tabeli
                tabela.DefaultCell.Border = Rectangle.BOX; //obramowanie
                tabela.AddCell(cell1);
                tabela.AddCell(cell2); // generowanie pojedyńczej komórki
                tabela.AddCell(cell3);
                tabela.AddCell(cell4);
                tabela.AddCell(cell5);

                // Seller block built from DaneObiektu. The Border = 0 setting is replaced by BOX
                // two lines later, so the cells end up boxed.
                PdfPTable sprzedawca = new PdfPTable(1);
                sprzedawca.DefaultCell.Border = 0;
                sprzedawca.TotalWidth = 200;
                sprzedawca.DefaultCell.Border = Rectangle.BOX;
                sprzedawca.AddCell(new Phrase("Sprzedawca", font12));
                sprzedawca.AddCell(new Phrase(daneObiektu.Nazwa, font12));
                sprzedawca.AddCell(new Phrase(daneObiektu.Gmina + " " + daneObiektu.NumerMieszkaniaLokalu, font10));
                sprzedawca.AddCell(new Phrase(daneObiektu.KodPocztowy + " " + daneObiektu.Gmina, font10));
                sprzedawca.AddCell(new Phrase("NIP:" + daneObiektu.NIP, font10));
                sprzedawca.AddCell(new Phrase("Tel:" + daneObiektu.Telefon, font10));

                PdfPTable odbiorca = new PdfPTable(1);
                odbiorca.DefaultCell.Border = 0;
                odbiorca.TotalWidth = 200; //szerokość tabeli
                odbiorca.DefaultCell.Border = Rectangle.BOX; //obramowanie
                odbiorca.AddCell(new Phrase("Odbiorca", font12));
                // For natural persons, Imie and Nazwisko joined by one space; for others, only
                // Nazwa.
                odbiorca.AddCell(new Phrase(operacja.Faktura.Kontrahent.CzyFizyczna ? operacja.Faktura.Kontrahent.Imie + " " + operacja.Faktura.Kontrahent.Nazwisko : operacja.Faktura.Kontrahent.Nazwa, font12));
                odbiorca.AddCell(new Phrase(operacja.Faktura.Kontrahent.Adres.Ulica, font10));
                odbiorca.AddCell(new Phrase(operacja.Faktura.Kontrahent.Adres.Miejscowosc, font10));

                // Natural persons get a NIP line and all others get a REGON line.
                if (operacja.Faktura.Kontrahent.CzyFizyczna)
                    odbiorca.AddCell(new Phrase("NIP: " + operacja.Faktura.Kontrahent.NIP, font10));
                else
                    odbiorca.AddCell(new Phrase("REGON: " + operacja.Faktura.Kontrahent.REGON, font10));
                odbiorca.AddCell(new Phrase("Tel: " + operacja.Faktura.Kontrahent.Telefon, font10));
                // Three-column wrapper that places the seller and recipient blocks side by side
                // with an empty middle cell. LockedWidth makes the 400-point TotalWidth take
                // effect, and the zero borders and padding leave only the inner boxes visible.
                PdfPTable tabelaWiel = new PdfPTable(3);
                tabelaWiel.SpacingAfter = 40;
                tabelaWiel.TotalWidth = 400;
                tabelaWiel.DefaultCell.Border = 0;
                tabelaWiel.LockedWidth = true; // ustawienie wszystkiego na stałe
                PdfPCell cellA = new PdfPCell(sprzedawca);
                cellA.Border = 0;
                cellA.Padding = 0;
                tabelaWiel.AddCell(cellA);
                PdfPCell cellB = new PdfPCell();
                cellB.Border = 0;
                tabelaWiel.AddCell(cellB);
                PdfPCell cellC = new PdfPCell(odbiorca);
                cellC.Border = 0;
                cellC.Padding = 0;
                tabelaWiel.AddCell(cellC);

                // Seven-column item table whose header row is grey. The default background is then
                // changed per row for the body.
                PdfPTable tabelaTrzecia = new PdfPTable(7);
                tabelaTrzecia.DefaultCell.BackgroundColor = BaseColor.Gray;
                tabelaTrzecia.SpacingAfter = 20;
                tabelaTrzecia.AddCell(new Phrase("Lp", font12));
                tabelaTrzecia.AddCell(new Phrase("Nazwa", font12));
                tabelaTrzecia.AddCell(new Phrase("Ilość", font12));
                tabelaTrzecia.AddCell(new Phrase("Jm", font12));
                tabelaTrzecia.AddCell(new Phrase("Cena netto", font12));
                tabelaTrzecia.AddCell(new Phrase("Stawka VAT", font12));
                tabelaTrzecia.AddCell(new Phrase("Cena Brutto", font12));

                // The counter doubles as the Lp number and picks the stripe colour: even rows are
                // light grey and odd rows are white.
                int i = 1;
                // Prints only lines that have Dostepnosc set and belong to the operation's
                // invoice.
                var pozycjeFaktury = db.PozycjeFaktury.Where(poz => poz.Dostepnosc && poz.IdFaktura == operacja.Faktura.IdFaktura).ToList();
                decimal cenaSuma = 0;
                foreach (PozycjaFaktury item in pozycjeFaktury)
                {
                    if (i % 2 == 0)
                        tabelaTrzecia.DefaultCell.BackgroundColor = BaseColor.LightGray;
                    else
                        tabelaTrzecia.DefaultCell.BackgroundColor = BaseColor.White;

                    tabelaTrzecia.AddCell(new Phrase(i.ToString(), font8));
                    tabelaTrzecia.AddCell(new Phrase(item.Nazwa, font8));
                    tabelaTrzecia.AddCell(new Phrase((item.Ilosc).ToString(), font8));
                    tabelaTrzecia.AddCell(new Phrase(item.JednostkaMiary.Nazwa, font8));
                    tabelaTrzecia.AddCell(new Phrase((item.CenaNetto).ToString(), font8));
                    tabelaTrzecia.AddCell(new Phrase((item.StawkaVat.Nazwa).ToString(), font8));
                    tabelaTrzecia.AddCell(new Phrase((item.CenaNetto +(item.CenaNetto*item.StawkaVat.Wartosc/100)).ToString(), font8));
                    i++;
                    // The grand total is recomputed from the stored net prices, rates and
                    // quantities: net 100 at 8 percent with quantity 2 adds 108 * 2 = 216.
                    cenaSuma += (item.CenaNetto + (item.CenaNetto * item.StawkaVat.Wartosc / 100))*item.Ilosc;
                }


                PdfPTable tabelaCzwarta = new PdfPTable(1);
                tabelaCzwarta.DefaultCell.Border = 0;
                tabelaCzwarta.SpacingAfter = 100;
                // The {0:f2} format prints the total with two decimal places.
                tabelaCzwarta.AddCell(new Phrase("Razem do zapłaty: " + string.Format("{0:f2}", cenaSuma) + " zł", font12));
                tabelaCzwarta.AddCell(new Phrase("Sposób zapłaty: gotówka", font12));

                // Signature row: bottom borders draw the lines for the issuer and receiver, with
                // an empty middle cell.
                PdfPTable tabelaPiata = new PdfPTable(3);
                tabelaPiata.DefaultCell.Border = Rectangle.BOTTOM_BORDER;
                tabelaPiata.AddCell(new Phrase("wystawił", font8));
                tabelaPiata.AddCell(new Phrase());
                tabelaPiata.AddCell(new Phrase("odebrał", font8));

                // The order of the Add calls sets the top-to-bottom layout of the page.
                Doc.Add(tabela);
                Doc.Add(tabelaWiel); //dodanie tabeli do  dokumentu
                Doc.Add(tabelaTrzecia);
                Doc.Add(tabelaCzwarta);
                Doc.Add(tabelaPiata);

                // Closing the document writes the PDF content.
                Doc.Close();
                MessageBoxZH.ShowMessageBox("Faktura została zapisa w domyślnym folderze aplikacji", TypeOfMessage.Information);

            }
            finally
            {
                // The finally block closes the writer on both the normal path and the exception
                // path; the saved message is shown only on the normal path. Any exception still
                // propagates to the caller.
                if (wri != null)
                    wri.Close();
            }
        }
    }
}
