using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ZarzadzanieHotelem.ViewModel.Locators;
using ZarzadzanieHotelem.Model.Database;
using ZarzadzanieHotelem.Model.Entities;
using GalaSoft.MvvmLight.Messaging;
using ZarzadzanieHotelem.Model;

namespace ZarzadzanieHotelem.ViewModel.ZarzadzanieBazaViewModel.StawkaVAT
{
    /// <summary>
    /// Model widoku nowego obiektu StawkaVAT
    /// </summary>
    public class NowaStawkaVATViewModel : WindowToChangeDataViewModel<Model.Entities.StawkaVat>
    {
        public const string NazwaPropertyName = "Nazwa";
        public const string OpisPropertyName = "Opis";
        public const string WartoscPropertyName = "Wartosc";

        /// <summary>
        /// Inicjalizuje obiekt
        /// </summary>
        /// <param name="isModifityVersion">Określa czy jest to wersja do edycji</param>
        /// <param name="idMofyditiedObject">Id obiektu do ewentualnej edycji</param>
        /// <param name="title">Tytuł okna</param>
        public NowaStawkaVATViewModel(bool isModifityVersion, int idMofyditiedObject, string title)
        {
            Title = title;
            this.isModifityVersion = isModifityVersion;
            //Sprawdzamy czy to wersja do edycji jesli tak czytamy element z bazy
            if (isModifityVersion)//Wersja do edycji
            {

                item = db.StawkiVat.Find(idMofyditiedObject);
            }//koniec wersji do edycji
            else //nowy item
            {
                item = new Model.Entities.StawkaVat();
            }//Koniec wersji nowy obiekt
        }//Koniec metody

        #region Wlasciwości

        /// <summary>
        /// Nazwa
        /// </summary>
        public String Nazwa
        {
            get { return item.Nazwa; }
            set
            {
                if (item.Nazwa == value) return;
                RaisePropertyChanging(NazwaPropertyName);
                item.Nazwa = value;
                RaisePropertyChanged(NazwaPropertyName);
            }
        }//koniec wlasciwosci

        /// <summary>
        /// Opis
        /// </summary>
        public String Opis
        {
            get { return item.Opis; }
            set
            {
                if (item.Opis == value) return;
                RaisePropertyChanging(OpisPropertyName);
                item.Opis = value;
                RaisePropertyChanged(OpisPropertyName);
            }
        }//koniec wlasciwosci

        /// <summary>
        /// Wartosc Stawki 
        /// </summary>
        public decimal Wartosc
        {
            get { return item.Wartosc; }
            set
            {
                if (item.Wartosc == value) return;
                RaisePropertyChanging(WartoscPropertyName);
                item.Wartosc = value;
                RaisePropertyChanged(WartoscPropertyName);
            }
        }//Koniec wlasciwosci

        #endregion ///Koniec Wlasciwości

        protected override void save()
        {
            try
            {
                if (isModifityVersion)
                {
                    db.Entry(item).State = System.Data.Entity.EntityState.Modified;
                }
                else
                {
                    item.Dostepnosc = true;
                    db.Entry(item).State = System.Data.Entity.EntityState.Added;
                }
                db.SaveChanges();

                Messenger.Default.Send<object>(null, typeof(WszystkieStawkiVATViewModel).Name);
                if (isModifityVersion) MessageBoxZH.ShowMessageBox("Zmodyfikowano pomyślnie", TypeOfMessage.Information);
                else MessageBoxZH.ShowMessageBox("Zapisano pomyślnie", TypeOfMessage.Information);
                close();
            }
            catch (Exception)
            {
                MessageBoxZH.ShowMessageBox("Nie zapisano elementu z powodu nieokreslonych błędów", TypeOfMessage.Error);
            }
        }//koniec metody Zapisz rekord

        /// <summary>
        /// Sprawdza czy dane w wlasciwościach sa poprawne
        /// </summary>
        /// <param name="propertyName">Nazwa wlsciowisci</param>
        /// <returns>String komunikat o błedzie</returns>
        protected override string getError(string propertyName)
        {
            string error = "";

            switch (propertyName)
            {
                case WartoscPropertyName: error += Validation.IsPositiveNumber(Wartosc); break;
                case NazwaPropertyName: error += Validation.IsRequired(Nazwa, NazwaPropertyName); break;
                default: return null;
            }

            return error;
        }
    }//koniec klasy
}
