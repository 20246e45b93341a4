/*
 * Flat invoice row for the invoice list; the tests read KontrahentDane as surname then first name,
 * and PracownikDane as first name then surname.
 */
using System;

namespace ZarzadzanieHotelem.Model.EntitiesForView
{
    public class FakturaForView
    {
        public int Id { get; set; }
        public string NumerFaktury { get; set; }
        public DateTime DataWystawienia { get; set; }
        public decimal KwotaRazem { get; set; }
        public string FormaZaplaty { get; set; }
        public string KontrahentDane { get; set; }
        public string PracownikDane { get; set; }
        public FakturaForView() { }
    }
}
