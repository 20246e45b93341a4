/*
 * Lists the room price lists whose Dostepnosc flag is set, optionally narrowed by a
 * case-insensitive name search, and lets the user open a preview or request the new price list
 * view. It builds on WindowToDisplayData and uses its db context, SearchText, MainList and
 * SelectedCollection. Both actions hand off through the MVVM Light default messenger, and the
 * preview also passes the chosen id through a static locator field.
 */
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using ZarzadzanieHotelem.Model.TypesForView;
using ZarzadzanieHotelem.View.ZarzadzanieBazaView.Cenniki;
using ZarzadzanieHotelem.ViewModel.Locators;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.Cenniki
{
    /// <summary>
    /// Klasa wszystkie cenniki
    /// </summary>
    public class WszystkieCennikiViewModel : WindowToDisplayData<CennikPokoje>
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="title"> tytuł okna</param>
        public WszystkieCennikiViewModel(string title)
            : base(null)
        {
            // The caller's string becomes the window title, and the base constructor is given
            // null.
            Title = title;
        }

        /// <summary>
        /// Komenda modyfikacji 
        /// </summary>
        public RelayCommand ModifityCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Komenda usunięcia elementu
        /// </summary>
        public RelayCommand RemoveCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Komenda pokazania podglądu
        /// </summary>
        public RelayCommand DepthSeeCommand
        {
            get
            {
                // A new RelayCommand is built on every read of this property, so each binding read
                // gets its own instance wrapping the same preview logic.
                return new RelayCommand(() =>
                    {
                        // There are three outcomes: nothing selected shows a hint to select, more
                        // than one selected shows a hint to pick one, and exactly one opens the
                        // preview.
                        if (this.SelectedCollection.Any())
                        {
                            if (this.SelectedCollection.Count != 1)
                            {
                                MessageBoxZH.ShowMessageBox("Aby zobaczyć podgląd należy wybrać jeden cennik",
                                                            TypeOfMessage.
                                                                Information);
                            }
                            else
                            {
                                // The id goes into the static locator field before the message is
                                // sent, so it is already in place when the preview view is opened.
                                ZarzadzanieHotelemLocator.idCennikaDoPodgladu = SelectedCollection[0].IdCennikPokoje;
                                // The request carries the view type and goes out under the
                                // "ChoiceLayerMSGOpen" token, so only recipients registered for
                                // that token receive it.
                                Messenger.Default.Send(new TokenTypeMessage()
                                {
                                    ViewType = typeof(PodgladCennikaView)
                                }, "ChoiceLayerMSGOpen");
                            }
                        }
                        else
                        {
                            MessageBoxZH.ShowMessageBox("Aby zobaczyć podgląd należy zaznaczyć cennik",
                                                        TypeOfMessage.Information);
                        }
                    });
            }
        }

        /// <summary>
        /// Ładowanie głównej listy
        /// </summary>
        protected override void loadMainList()
        {
            // A null or empty search text lists every available price list.
            if (string.IsNullOrEmpty(SearchText))
            {
                // Rows with Dostepnosc false never appear, so clearing that flag hides a row
                // without deleting it.
                MainList = db.CennikiPokoje.Where(cennik => cennik.Dostepnosc).ToList();
            }
            else
            {
                // Both sides are upper-cased, so the search "apart" matches the name "Apartament".
                // The filter is part of the database query, and ToList materialises the result.
                MainList =
                    db.CennikiPokoje.Where(cennik => cennik.Dostepnosc && cennik.Nazwa.ToUpper().Contains(SearchText.ToUpper())).ToList();
            }
        }

        /// <summary>
        /// Usuwanie elementów
        /// </summary>
        protected override void removeElements()
        {
        }

        /// <summary>
        /// dodawanie elementu
        /// </summary>
        protected override void add()
        {
            // Adding sends only the NowyCennikView type under the "ZBH" token. The recipient
            // decides how that view is shown.
            Messenger.Default.Send(typeof(NowyCennikView), "ZBH");
        }

        /// <summary>
        /// Modyfikacja elementu
        /// </summary>
        protected override void modyfity()
        {
        }
    }
}
