/*
 * Lists hotel guests and drives the actions on that list: soft delete, opening the add/edit form,
 * and returning the selection to a choice window. Rows come either from the database, projected
 * into `GoscHotelowyForView`, or from an injected `getData` function that replaces the query. The
 * edit form and the delete action both send a message under this class's name, so other components
 * can ask for a reload. Editing works through static fields on `ZarzadzanieHotelemLocator` plus a
 * "ZBH" message carrying the view type, not through a direct call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.GoscHotelowy;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.ViewModel.Locators;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.EntitiesForView;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.GoscHotelowy
{
    public class WszyscyGoscieHotelowiViewModel : WindowToDisplayData<GoscHotelowyForView>
    {
        #region KonstruktorKlasy
        /// <summary>
        /// A non-null `getData` takes the place of the database query in `loadMainList`. The base
        /// class receives it.
        /// </summary>
        public WszyscyGoscieHotelowiViewModel(
            string title,
            Func<List<GoscHotelowyForView>> getData = null
            ) : base(getData)
        {
            this.Title = title;
        }
        #endregion KonstruktorKlasy

        #region MetodyKlasy

        /// <summary>
        /// Deletion is soft: each selected guest is reloaded by Id and its `Dostepnosc` is set to
        /// false. One `SaveChanges` then writes them all, so on an exception none are saved and a
        /// generic error is shown.
        /// </summary>
        protected override void removeElements()
        {
            if (SelectedCollection.Count > 0)
            {
                try
                {
                    Model.Entities.GoscHotelowy goscHotelowy;
                    foreach (GoscHotelowyForView gosc in SelectedCollection)
                    {
                        goscHotelowy = db.GoscieHotelowi.Find(gosc.Id);
                        goscHotelowy.Dostepnosc = false;
                        db.Entry(goscHotelowy).State = System.Data.Entity.EntityState.Modified;
                    }
                    db.SaveChanges();
                    Messenger.Default.Send<object>(null, typeof(WszyscyGoscieHotelowiViewModel).Name);
                    MessageBoxZH.ShowMessageBox(
                        "Elementy usunięto pomyślnie",
                        TypeOfMessage.Information);
                }
                catch (Exception)
                {
                    MessageBoxZH.ShowMessageBox(
                        "Wystąpił nieokreślony błąd podczas procesu usuwania elementów",
                        TypeOfMessage.Error);
                }
            }
            else
            {
                MessageBoxZH.ShowMessageBox(
                    "Aby usunąć elementy musisz je najpierw zaznaczyć",
                    TypeOfMessage.Tip);
            }
        }

        /// <summary>
        /// A new context is created on every load, so the rows come fresh from the database and no
        /// tracked state from earlier loads or saves carries over.
        /// </summary>
        protected override void loadMainList()
        {
            db = new Model.Database.HotelDbContext();
            if (getData == null)
            {
                if (string.IsNullOrEmpty(SearchText))
                {
                    // With no search text, every available guest is shown. The document type name
                    // comes through the `DokumentTozsamosci` navigation and is flattened into
                    // `DaneDokumentTozsamosci` in the same query.
                    MainList = db.GoscieHotelowi.Where(gosc => gosc.Dostepnosc)
                                                .Select(gosc => new GoscHotelowyForView() 
                                                { 
                                                    Id = gosc.IdGoscHotelowy,
                                                    DaneDokumentTozsamosci = gosc.DokumentTozsamosci.Nazwa,
                                                    Email = gosc.Email,
                                                    Imie = gosc.Imie,
                                                    Nazwisko = gosc.Nazwisko,
                                                    NumerDokumentu = gosc.NumerDokumentu,
                                                    Telefon = gosc.Telefon
                                                }).ToList();
                }
                else 
                {
                    // The search checks first name, last name and document number only; email and
                    // phone are not searched. Unavailable guests stay hidden even when they match.
                    MainList = db.GoscieHotelowi.Where(gosc => gosc.Dostepnosc && (gosc.Imie.ToUpper().Contains(SearchText)
                                                                             || gosc.Nazwisko.ToUpper().Contains(SearchText)
                                                                             || gosc.NumerDokumentu.ToUpper().Contains(SearchText)))
                                             .Select(gosc => new GoscHotelowyForView()
                                             {
                                                 Id = gosc.IdGoscHotelowy,
                                                 DaneDokumentTozsamosci = gosc.DokumentTozsamosci.Nazwa,
                                                 Email = gosc.Email,
                                                 Imie = gosc.Imie,
                                                 Nazwisko = gosc.Nazwisko,
                                                 NumerDokumentu = gosc.NumerDokumentu,
                                                 Telefon = gosc.Telefon
                                             }).ToList();
                }
            }
            else
            {
                // The injected list is filtered in memory, with both sides uppercased, so for
                // example "abc" matches a document number containing "ABC".
                MainList = getData();
                if (!string.IsNullOrEmpty(SearchText))
                    MainList = MainList.Where(gosc => gosc.Imie.ToUpper().Contains(SearchText.ToUpper())
                                        || gosc.Nazwisko.ToUpper().Contains(SearchText.ToUpper())
                                        || gosc.NumerDokumentu.ToUpper().Contains(SearchText.ToUpper()))
                                    .ToList();
            }
        }

        /// <summary>
        /// Sends the form's view type under the "ZBH" token without setting the locator fields that
        /// `modyfity` sets.
        /// </summary>
        protected override void add()
        {
            Messenger.Default.Send(
                typeof(NowyGoscHotelowyView),
                "ZBH");
        }

        /// <summary>
        /// Exactly one row must be selected. Its Id and the edit flag are written to the static
        /// locator fields before the message is sent, so they are already in place when the message
        /// is handled.
        /// </summary>
        protected override void modyfity()
        {
            if (SelectedCollection.Count == 1)
            {
                ZarzadzanieHotelemLocator.idModifitiedObject = SelectedCollection[0].Id;
                ZarzadzanieHotelemLocator.isModifityVersion = true;
                Messenger.Default.Send(
                    typeof(NowyGoscHotelowyView),
                    "ZBH");
            }
            else
            {
                // Both messages are shown whenever the count is not one, and that includes the
                // case where nothing is selected.
                MessageBoxZH.ShowMessageBox(
                    "Nie można modyfikować kilku wierszy jednocześnie",
                    TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox(
                    "Aby dokonać operacji modyfikacji elementu zaznacz jeden z elementów i kliknij przycisk \"Modyfikuj\"",
                    TypeOfMessage.Tip);
            }
        }

        /// <summary>
        /// Each selected guest becomes a Key = Id, Value = "Imie Nazwisko" pair. With nothing
        /// selected, an empty list is still stored and the close message is still sent.
        /// </summary>
        protected override void sendData()
        {
            List<Model.TypesForView.KeyAndValue> ktoryGosc = new List<Model.TypesForView.KeyAndValue>();
            if(SelectedCollection.Count > 0)
                foreach (GoscHotelowyForView gosc in SelectedCollection)
                {
                    ktoryGosc.Add(new Model.TypesForView.KeyAndValue()
                    {
                        Key = gosc.Id,
                        Value = gosc.Imie + " " + gosc.Nazwisko
                    });
                }
            ChoiceStorage.ObjectFromChoice = ktoryGosc;

            Messenger.Default.Send<int>(1, "ChoiceLayerMSGClose");
        }
        #endregion MetodyKlasy
    }
}
