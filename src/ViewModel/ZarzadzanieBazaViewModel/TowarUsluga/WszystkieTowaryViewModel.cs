/*
 * Lists the available goods/service records and runs the remove, add and modify commands for that
 * list. loadMainList replaces the context on each load and projects rows with Dostepnosc set into
 * TowarUslugaForView, optionally filtered by SearchText. Removal is soft: it clears Dostepnosc and
 * commits, then sends the same message under this class's name that NowyTowarViewModel.save sends.
 * Add and modify both send the NowyTowarUslugaView type on the "ZBH" token; modify first stores
 * the chosen id and the edit flag in static fields of ZarzadzanieHotelemLocator.
 */
using System;
using System.Linq;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.EntitiesForView;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.TowarUsluga;
using ZarzadzanieHotelem.ViewModel.Locators;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.TowarUsluga;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.TowarUsluga
{
    public class WszystkieTowaryViewModel : WindowToDisplayData<TowarUslugaForView>
    {
        public WszystkieTowaryViewModel(string title)
            : base(null)
        {
            this.Title = title;
        }

        /// <summary>
        /// Rows are never deleted, only hidden by clearing Dostepnosc, so they stay available to
        /// anything that still references them.
        /// </summary>
        protected override void removeElements()
        {
            try
            {
                if (SelectedCollection.Count > 0)
                {
                    ZarzadzanieHotelem.Model.Entities.TowarUsluga toRemove;
                    foreach (var item in SelectedCollection)
                    {
                        toRemove = db.TowaryUslugi.Find(item.Id);
                        toRemove.Dostepnosc = false;
                        db.Entry(toRemove).State = System.Data.Entity.EntityState.Modified;
                    }
                    // One SaveChanges call commits the flag change for every selected row
                    // together.
                    db.SaveChanges();
                    Messenger.Default.Send<object>(null, typeof(WszystkieTowaryViewModel).Name);
                    MessageBoxZH.ShowMessageBox("Elementy usunięto pomyślnie",TypeOfMessage.Information);
                }
                else
                {
                    MessageBoxZH.ShowMessageBox("Aby usunąć elementy musisz je najpierw zaznaczyć", TypeOfMessage.Tip);
                }
            }
            catch (System.Exception)
            {
                MessageBoxZH.ShowMessageBox("Wystąpił nieokreślony błąd podczas procesu usuwania elementów", TypeOfMessage.Error);
            }
        }

        #region Load collections

        protected override void loadMainList()
        {
            // Swapping in a new context drops every entity tracked by earlier calls, such as those
            // loaded by Find in removeElements, so later lookups read current database values.
            db.Dispose();
            db = new HotelDbContext();
            if (String.IsNullOrEmpty(SearchText))
            {
                MainList = db.TowaryUslugi.Where(towarUsluga => towarUsluga.Dostepnosc)
                    .Select(towarUsluga => new TowarUslugaForView
                        {
                            Id = towarUsluga.IdTowarUsluga,
                            JednostkaMiary = towarUsluga.JednostkaMiary.Nazwa,
                            Kategoria = towarUsluga.KategoriaTowarUsluga.Nazwa,
                            KPWiU = towarUsluga.PKWiU,
                            Nazwa = towarUsluga.Nazwa,
                            Opis = towarUsluga.Opis,
                            Typ = towarUsluga.TypTowaruUslugi.Nazwa
                        })
                    .ToList();
            }
            else
            {
                // Case is ignored by upper-casing both sides, so SearchText "kg" matches a unit
                // named "KG". Matching covers the name, category, unit and type names but not Opis
                // or PKWiU, and unavailable rows stay excluded.
                MainList = db.TowaryUslugi.Where(towarUsluga => towarUsluga.Dostepnosc &&
                                                                (towarUsluga.Nazwa.ToUpper().Contains(SearchText.ToUpper()) ||
                                                                 towarUsluga.KategoriaTowarUsluga.Nazwa.ToUpper().Contains(SearchText.ToUpper()) ||
                                                                 towarUsluga.JednostkaMiary.Nazwa.ToUpper().Contains(SearchText.ToUpper()) ||
                                                                 towarUsluga.TypTowaruUslugi.Nazwa.ToUpper().Contains(SearchText.ToUpper())))
                    .Select(towarUsluga => new TowarUslugaForView
                    {
                        Id = towarUsluga.IdTowarUsluga,
                        JednostkaMiary = towarUsluga.JednostkaMiary.Nazwa,
                        Kategoria = towarUsluga.KategoriaTowarUsluga.Nazwa,
                        KPWiU = towarUsluga.PKWiU,
                        Nazwa = towarUsluga.Nazwa,
                        Opis = towarUsluga.Opis,
                        Typ = towarUsluga.TypTowaruUslugi.Nazwa
                    })
                    .ToList();
            }
        }

        #endregion
        #region Commands methods

        /// <summary>
        /// Sends no id and leaves the locator's static fields untouched.
        /// </summary>
        protected override void add()
        {
            Messenger.Default.Send<Type>(typeof(NowyTowarUslugaView),"ZBH");
        }

        /// <summary>
        /// Needs exactly one selected row. With zero or several selected, the else branch shows
        /// both messages.
        /// </summary>
        protected override void modyfity()
        {
            if (SelectedCollection.Count == 1)
            {
                // These static fields are set before the message is sent, so they already hold the
                // chosen row when the "ZBH" message goes out.
                ZarzadzanieHotelemLocator.idModifitiedObject = SelectedCollection[0].Id;
                ZarzadzanieHotelemLocator.isModifityVersion = true;
                Messenger.Default.Send<Type>(typeof(NowyTowarUslugaView), "ZBH");
            }
            else
            {
                MessageBoxZH.ShowMessageBox("Nie można modyfikować kilku wierszy jednocześnie", TypeOfMessage.Information);
                MessageBoxZH.ShowMessageBox("Aby dokonać operacji modyfikacji elementu zaznacz jeden z elementów i kliknij przycisk \"Modyfikuj\"", TypeOfMessage.Tip);
            }
        }

        #endregion
    }
}
