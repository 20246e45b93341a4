/*
 * Edits the first DaneObiektu record through data-bound properties. The constructor takes the
 * first row from the inherited db context, or a new unsaved entity when none exists, and every
 * property reads and writes that entity directly. SaveCommand persists it. A loaded entity is
 * already in the context, so SaveChanges alone is enough. A new entity is added first, and
 * czyWersjaModyfikowana then switches later saves to the update path. The outcome of each save is
 * reported through MessageBoxZH.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using ZarzadzanieHotelem.Model;

namespace ZarzadzanieHotelem.ViewModel.DaneObiektuViewModel
{
    class ObiektHotelowyDaneViewModel : DatabaseViewModel
    {
        /// <summary>
        /// These names are passed to RaisePropertyChanging and RaisePropertyChanged, so each must
        /// match its property name exactly or bound controls will not refresh.
        /// </summary>
        public const string NazwaPropertyName = "Nazwa";
        public const string WojewodztwoPropertyName = "Wojewodztwo";
        public const string PowiatPropertyName = "Powiat";
        public const string GminaPropertyName = "Gmina";
        public const string KodPocztowyPropertyName = "KodPocztowy";
        public const string NumerMieszkaniaLokaluPropertyName = "NumerMieszkaniaLokalu";
        public const string NIPPropertyName = "NIP";
        public const string KontoBankowePropertyName = "KontoBankowe";
        public const string TelefonPropertyName = "Telefon";
        public const string MailPropertyName = "Mail";
        public const string FaxPropertyName = "Fax";
        public const string DaneWlascicielaPropertyName = "DaneWlasciciela";
        public const string OpisPropertyName = "Opis";

        /// <summary>
        /// The entity behind every property. It is set once in the constructor and never replaced,
        /// so the view always edits this one instance.
        /// </summary>
        Model.Entities.DaneObiektu daneObiektu;
        /// <summary>
        /// false means daneObiektu has not yet been added to db. SaveCommand reads this flag to
        /// choose between add-then-save and save only, and sets it true after a successful add.
        /// </summary>
        private bool czyWersjaModyfikowana = false;

        /// <summary>
        /// The context is created in DatabaseViewModel's constructor, which runs before this body,
        /// so db is ready for the query.
        /// </summary>
        public ObiektHotelowyDaneViewModel()
        {
            //W tabelce danych obiektu zawsze powinien być tylko jeden obiekt, więc pierwszy wyniki zapytania będzie naszym obeiktem.
            var daneObiektuTmp = this.db.DaneObiektu.FirstOrDefault();
            // A row returned by the query belongs to the context, so later edits through the
            // properties are picked up by SaveChanges without adding it again.
            if (daneObiektuTmp != null)
            {
                //Istniejący obiekt bierzemy do edycji
                daneObiektu = daneObiektuTmp;
                czyWersjaModyfikowana = true;
            }
            else
            {
                //Nie ma obiektu tworzymy nowy
                daneObiektu = new Model.Entities.DaneObiektu();
            }
        }

        /// <summary>
        /// Every property below follows the same pattern. The getter reads the entity field. The
        /// setter returns early on an equal value; otherwise it raises PropertyChanging, writes the
        /// entity, then raises PropertyChanged.
        /// </summary>
        public String Nazwa
        {
            get
            {
                return daneObiektu.Nazwa;
            }

            set
            {
                // String == compares content, so re-entering the same text, or setting null over
                // null, raises no notifications.
                if (daneObiektu.Nazwa == value)
                {
                    return;
                }

                // Changing is raised before the write and Changed after it, so listeners see the
                // old value first and then the new one.
                RaisePropertyChanging(NazwaPropertyName);
                daneObiektu.Nazwa = value;
                RaisePropertyChanged(NazwaPropertyName);
            }
        }

        public String Wojewodztwo
        {
            get
            {
                return daneObiektu.Wojewodztwo;
            }

            set
            {
                if (daneObiektu.Wojewodztwo == value)
                {
                    return;
                }

                RaisePropertyChanging(WojewodztwoPropertyName);
                daneObiektu.Wojewodztwo = value;
                RaisePropertyChanged(WojewodztwoPropertyName);
            }
        }

        public String Powiat
        {
            get
            {
                return daneObiektu.Powiat;
            }

            set
            {
                if (daneObiektu.Powiat == value)
                {
                    return;
                }

                RaisePropertyChanging(PowiatPropertyName);
                daneObiektu.Powiat = value;
                RaisePropertyChanged(PowiatPropertyName);
            }
        }

        public String Gmina
        {
            get
            {
                return daneObiektu.Gmina;
            }

            set
            {
                if (daneObiektu.Gmina == value)
                {
                    return;
                }

                RaisePropertyChanging(GminaPropertyName);
                daneObiektu.Gmina = value;
                RaisePropertyChanged(GminaPropertyName);
            }
        }

        public String KodPocztowy
        {
            get
            {
                return daneObiektu.KodPocztowy;
            }

            set
            {
                if (daneObiektu.KodPocztowy == value)
                {
                    return;
                }

                RaisePropertyChanging(KodPocztowyPropertyName);
                daneObiektu.KodPocztowy = value;
                RaisePropertyChanged(KodPocztowyPropertyName);
            }
        }

        public String NumerMieszkaniaLokalu
        {
            get
            {
                return daneObiektu.NumerMieszkaniaLokalu;
            }

            set
            {
                if (daneObiektu.NumerMieszkaniaLokalu == value)
                {
                    return;
                }

                RaisePropertyChanging(NumerMieszkaniaLokaluPropertyName);
                daneObiektu.NumerMieszkaniaLokalu = value;
                RaisePropertyChanged(NumerMieszkaniaLokaluPropertyName);
            }
        }


        public String NIP
        {
            get
            {
                return daneObiektu.NIP;
            }

            set
            {
                if (daneObiektu.NIP == value)
                {
                    return;
                }

                RaisePropertyChanging(NIPPropertyName);
                // The value goes straight into the entity. It reaches the database on the next
                // SaveCommand run, not at the moment it is set.
                daneObiektu.NIP = value;
                RaisePropertyChanged(NIPPropertyName);
            }
        }

        public String KontoBankowe
        {
            get
            {
                return daneObiektu.KontoBankowe;
            }

            set
            {
                if (daneObiektu.KontoBankowe == value)
                {
                    return;
                }

                RaisePropertyChanging(KontoBankowePropertyName);
                daneObiektu.KontoBankowe = value;
                RaisePropertyChanged(KontoBankowePropertyName);
            }
        }

        public String Telefon
        {
            get
            {
                return daneObiektu.Telefon;
            }

            set
            {
                if (daneObiektu.Telefon == value)
                {
                    return;
                }

                RaisePropertyChanging(TelefonPropertyName);
                daneObiektu.Telefon = value;
                RaisePropertyChanged(TelefonPropertyName);
            }
        }

        public String Mail
        {
            get
            {
                return daneObiektu.Mail;
            }

            set
            {
                if (daneObiektu.Mail == value)
                {
                    return;
                }

                RaisePropertyChanging(MailPropertyName);
                daneObiektu.Mail = value;
                RaisePropertyChanged(MailPropertyName);
            }
        }

        public String Fax
        {
            get
            {
                return daneObiektu.Fax;
            }

            set
            {
                if (daneObiektu.Fax == value)
                {
                    return;
                }

                RaisePropertyChanging(FaxPropertyName);
                daneObiektu.Fax = value;
                RaisePropertyChanged(FaxPropertyName);
            }
        }

        public String DaneWlasciciela
        {
            get
            {
                return daneObiektu.DaneWlasciciela;
            }

            set
            {
                if (daneObiektu.DaneWlasciciela == value)
                {
                    return;
                }

                RaisePropertyChanging(DaneWlascicielaPropertyName);
                daneObiektu.DaneWlasciciela = value;
                RaisePropertyChanged(DaneWlascicielaPropertyName);
            }
        }

        public String Opis
        {
            get
            {
                return daneObiektu.Opis;
            }

            set
            {
                if (daneObiektu.Opis == value)
                {
                    return;
                }

                RaisePropertyChanging(OpisPropertyName);
                daneObiektu.Opis = value;
                RaisePropertyChanged(OpisPropertyName);
            }
        }

        #region Commands
        /// <summary>
        /// Backing field for the lazily created command. The ?? below builds the RelayCommand on
        /// the first get and returns that same instance afterwards.
        /// </summary>
        RelayCommand saveCommand;
        /// <summary>
        /// Command do zapisania danych
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return saveCommand
                    ?? (saveCommand = new RelayCommand(
                    () =>
                    {
                        // Any exception from Add or SaveChanges is caught and shown as a general
                        // database error, so the command does not throw back to the view.
                        try
                        {    
                            //Wersja do edycji
                            if (czyWersjaModyfikowana)
                            {
                                // Edit path: no Add is needed, because the entity came from this
                                // context.
                                this.db.SaveChanges();
                                MessageBoxZH.ShowMessageBox("Zmodyfikowano pomyślnie", TypeOfMessage.Information);
                            }
                            else
                            {
                                //Wersja do dodania
                                this.db.DaneObiektu.Add(daneObiektu);
                                // Add must come before SaveChanges so that the new entity is
                                // inserted in this save.
                                this.db.SaveChanges();
                                // Set only after SaveChanges succeeds, so later saves update the
                                // same row instead of adding another. If SaveChanges threw, the
                                // flag stays false.
                                czyWersjaModyfikowana = true;
                                MessageBoxZH.ShowMessageBox("Zapisano pomyślnie", TypeOfMessage.Information);
                            }

                        }
                        catch (Exception)
                        {
                            // The exception details are discarded; the user sees only this message
                            // with the Error type.
                            MessageBoxZH.ShowMessageBox("Wystąpił błąd podczas wykonywania operacji na bazie danych", TypeOfMessage.Error);
                        }
                    }));
            }
        }
        #endregion        
    }
}
