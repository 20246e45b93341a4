/*
 * Lists available employees as flattened PracownikForView rows, with an optional search filter,
 * and handles removing, adding and modifying them. Removal never deletes rows: it clears each
 * selected employee's Dostepnosc flag, and loadMainList only shows employees whose flag is set.
 * Adding and modifying both send the NowyPracownikView type over the messenger with the "ZBH"
 * token. Modifying first stores the selected Id and a modify flag in static fields of
 * ZarzadzanieHotelemLocator, which the opened view can read.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.Model.EntitiesForView;
using GalaSoft.MvvmLight.Messaging;
using System.Data.Entity;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Pracownik;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Pracownik
{
    public class WszyscyPracownicyViewModel : WindowToDisplayData<PracownikForView>
    {
        /// <summary>
        /// Only the title is set here; the base class receives null.
        /// </summary>
        public WszyscyPracownicyViewModel(String title) : base(null)
        {
            this.Title = title;
        }
        protected override void removeElements()
        {
            try
            {
                // With nothing selected, only a tip is shown and the database is left untouched.
                if (SelectedCollection.Count > 0)
                {
                   Model.Entities.Pracownik pracownik;

                    foreach (var elementForView in SelectedCollection)
                    {
                        // This is a soft delete: the row stays in the database but is hidden by
                        // the Dostepnosc filter used in loadMainList.
                        pracownik = db.Pracownicy.Find(elementForView.Id);
                        pracownik.Dostepnosc = false;
                        db.Entry(pracownik).State = EntityState.Modified;
                    }

                    // One SaveChanges call persists the flag changes for every selected employee
                    // at once.
                    db.SaveChanges();

                    // Sends null under a token equal to this class's name, so any recipient
                    // registered on "WszyscyPracownicyViewModel" is notified after a removal.
                    Messenger.Default.Send<object>(null, typeof(WszyscyPracownicyViewModel).Name);
                    MessageBoxZH.ShowMessageBox("Elementy usunięto pomyślnie", TypeOfMessage.Information);
                }
                else
                {
                    MessageBoxZH.ShowMessageBox("Aby usunąć elementy musisz je najpierw zaznaczyć", TypeOfMessage.Tip);
                }
            }
            catch (Exception)
            {
                // Any exception from the lookup loop or from saving ends up here and is reported
                // only as a generic error message.
                MessageBoxZH.ShowMessageBox("Wystąpił nieokreślony błąd podczas procesu usuwania elementów", TypeOfMessage.Error);
            }
        }
        protected override void loadMainList()
        {
            // The old context is disposed and replaced, so each reload starts with a context that
            // tracks no entities from earlier edits.
            db.Dispose();
            db = new HotelDbContext();

            // A null or empty search text shows every available employee.
            if (String.IsNullOrEmpty(SearchText))
            {
                this.MainList = db.Pracownicy.Where(pracownik => pracownik.Dostepnosc).Select(pracownik => new PracownikForView
                {
                    Id = pracownik.IdPracownik,
                    Dodatkowe = pracownik.Adres.Dodatkowe,
                    DokumentTozsamosci = pracownik.DokumentTozsamosci.Nazwa,
                    Email = pracownik.Email,
                    Gmina = pracownik.Adres.Gmina,
                    Imie = pracownik.Imie,
                    KodPocztowy = pracownik.Adres.KodPocztowy,
                    Kraj = pracownik.Adres.Kraj,
                    Miejscowosc = pracownik.Adres.Miejscowosc,
                    Nazwisko = pracownik.Nazwisko,
                    NIP = pracownik.NIP,
                    NumerDokumentu = pracownik.NumerDokumentu,
                    NumerDomu = pracownik.Adres.NumerDomu,
                    NumerLokalu = pracownik.Adres.NumerLokalu,
                    PESEL = pracownik.PESEL,
                    DataUrodzenia = pracownik.DataUrodzenia,
                    Telefon = pracownik.Telefon,
                    Ulica = pracownik.Adres.Ulica,
                    Uprawnienie = pracownik.UprawnieniePracownika.Nazwa,
                    Wojewodztwo = pracownik.Adres.Wojewodztwo.Nazwa
                }).ToList();
            }
            else
            {
                // Matching ignores case because both sides are upper-cased. For example, the
                // search text "kow" becomes "KOW" and matches the surname "Kowalski". The text may
                // match the first name, the surname or the PESEL.
                this.MainList = db.Pracownicy.Where(pracownik => pracownik.Dostepnosc && (pracownik.Imie.ToUpper().Contains(SearchText.ToUpper()) || pracownik.Nazwisko.ToUpper().Contains(SearchText.ToUpper()) || 
                    pracownik.PESEL.ToUpper().Contains(SearchText.ToUpper()))).Select(pracownik => new PracownikForView
                {
                    Id = pracownik.IdPracownik,
                    Dodatkowe = pracownik.Adres.Dodatkowe,
                    DokumentTozsamosci = pracownik.DokumentTozsamosci.Nazwa,
                    Email = pracownik.Email,
                    Gmina = pracownik.Adres.Gmina,
                    Imie = pracownik.Imie,
                    KodPocztowy = pracownik.Adres.KodPocztowy,
                    Kraj = pracownik.Adres.Kraj,
                    Miejscowosc = pracownik.Adres.Miejscowosc,
                    Nazwisko = pracownik.Nazwisko,
                    NIP = pracownik.NIP,
                    NumerDokumentu = pracownik.NumerDokumentu,
                    NumerDomu = pracownik.Adres.NumerDomu,
                    NumerLokalu = pracownik.Adres.NumerLokalu,
                    PESEL = pracownik.PESEL,
                    DataUrodzenia = pracownik.DataUrodzenia,
                    Telefon = pracownik.Telefon,
                    Ulica = pracownik.Adres.Ulica,
                    Uprawnienie = pracownik.UprawnieniePracownika.Nazwa,
                    Wojewodztwo = pracownik.Adres.Wojewodztwo.Nazwa
                }).ToList();
            }
        }
        protected override void add()
        {
            // Requests the employee form with no modify data set in the locator.
            Messenger.Default.Send(typeof(NowyPracownikView), "ZBH");
        }
        protected override void modyfity()
        {
            // Only exactly one selected row can be modified. Zero rows or several rows both lead
            // to the two messages below.
            if (SelectedCollection.Count == 1)
            {
                // Both locator fields are set before Send, because the MVVM Light messenger calls
                // its recipients synchronously during Send, and they may read these values then.
                Locators.ZarzadzanieHotelemLocator.idModifitiedObject = SelectedCollection[0].Id;
                Locators.ZarzadzanieHotelemLocator.isModifityVersion = true;

                Messenger.Default.Send(typeof(NowyPracownikView), "ZBH");
            }
            else
            {
                MessageBoxZH.ShowMessageBox("Nie można modyfikować kilku wierszy jednocześnie", TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox("Aby dokonać operacji modyfikacji elementu zaznacz jeden "+
                         "z elementów i kliknij przycisk \"Modyfikuj\"", TypeOfMessage.Tip);
            }
        }
    }
}
