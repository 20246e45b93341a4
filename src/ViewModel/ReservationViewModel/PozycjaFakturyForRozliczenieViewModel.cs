/*
 * Holds one invoice line for the settlement screen as plain values set by the parent view model,
 * plus a remove command that edits the parent's list. The parent decides at construction whether
 * the line may be removed: the stay line gets false and added lines get true. Koszt and the
 * parent's total both use gross price times quantity.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using ZarzadzanieHotelem.Model;
using ZarzadzanieHotelem.Model.Entities;
using GalaSoft.MvvmLight.Command;
namespace ZarzadzanieHotelem.ViewModel.ReservationViewModel
{
    class PozycjaFakturyForRozliczenieViewModel : ObservableObject
    {
        #region Property

        private int _id;
        private decimal _netto;
        private decimal _brutto;
        private decimal _vat;
        private RelayCommand usunCommand;
        /// <summary>
        /// Fixed at construction. When false, it protects the line that the settlement is based on.
        /// </summary>
        private bool czyMoznaUsunac;
        /// <summary>
        /// Back reference that UsunCommand uses to remove this entry from the parent's list and
        /// refresh the parent's total.
        /// </summary>
        private ReservationRozliczenieViewModel rodzic;
        private int _idStawkaVat;
        private string _PKWIU;
        private string _nazwa;
        private decimal _ilosc;
        private string _jednostkaMiary;
        private int _idJednostkaMiary;
        #endregion

        #region Interface

        public PozycjaFakturyForRozliczenieViewModel(bool czyMoznaUsunac, ReservationRozliczenieViewModel rodzic)
        {
             this.czyMoznaUsunac =czyMoznaUsunac;
            this.rodzic = rodzic;
        }
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Netto and Brutto are independent setters. The parent derives one from the other before
        /// assigning both.
        /// </summary>
        public decimal Netto
        {
            get { return _netto; }
            set { _netto = value; }
        }
        public decimal Brutto
        {
            get { return _brutto; }
            set { _brutto = value; }
        }
        public decimal Vat
        {
            get { return _vat; }
            set { _vat = value; }
        }
       public int IdStawkaVat
        {
            get { return _idStawkaVat; }
            set { _idStawkaVat = value; }
        }
       public string PKWIU
       {
           get { return _PKWIU; }
           set { _PKWIU = value; }
       }
       public string Nazwa
       {
           get { return _nazwa; }
           set { _nazwa = value; }
       }
       public decimal Ilosc
       {
           get { return _ilosc; }
           set { _ilosc = value; }
       }
       /// <summary>
       /// Read-only line cost, gross times quantity: 108 x 2 gives 216.
       /// </summary>
       public Decimal Koszt
       {
       get { return _brutto*_ilosc; }
       }
       public string JednostkaMiary
       {
           get { return _jednostkaMiary; }
           set { _jednostkaMiary = value; }
       }
       public int IdJednostkaMiary
       {
           get { return _idJednostkaMiary; }
           set { _idJednostkaMiary = value; }
       }

       public RelayCommand UsunCommand
       {
           get
           {
               // Removal is followed by WyliczAktualnaCeneCalkowita, so the parent's total drops
               // by this line's Koszt. A protected line only shows a message and stays in the
               // list.
               return usunCommand ?? (usunCommand = new RelayCommand(() =>
                                                                   {
                                                                       if (czyMoznaUsunac)
                                                                       {
                                                                           rodzic.ListaPozycjiFaktury.Remove(this);
                                                                           rodzic.WyliczAktualnaCeneCalkowita();

                                                                       }
                                                                       else
                                                                       {
                                                                           MessageBoxZH.ShowMessageBox
                                                                               ("Tego elementu nie można usunąć. Jest on podstawa rozliczenia.", TypeOfMessage.Information);


                                                                       }
                                                                   }));
           }

       }

       #endregion

    }



}
