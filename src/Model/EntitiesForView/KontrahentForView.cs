/*
 * Flat contractor row that joins the person or company fields with the address and the identity
 * document. Lookups arrive as names, not keys: in the tests, document key 1 shows as "Dowód
 * osobisty" and IdWojewodztwo 13 as "Mazowieckie".
 */
using System;

namespace ZarzadzanieHotelem.Model.EntitiesForView
{
    public class KontrahentForView
    {
        /// <summary>
        /// Holds the contractor's IdKontrahent; the tests pass it to Find on the Kontrahenci set.
        /// </summary>
        public int Id { get; set; }
        public bool CzyFizyczna { get; set; }
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public string Nazwa { get; set; }
        public string NIP { get; set; }
        public string PESEL { get; set; }
        public string REGON { get; set; }
        public DateTime? DataUrodzenia { get; set; }
        public string DokumentTozsamosci { get; set; }
        public string NumerKonta { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public string Miejscowosc { get; set; }
        public string NumerDomu { get; set; }
        public string NumerLokalu { get; set; }
        public string Ulica { get; set; }
        public string Gmina { get; set; }
        public string KodPocztowy { get; set; }
        public string Kraj { get; set; }
        public string Dodatkowe { get; set; }
        public string Wojewodztwo { get; set; }
        public KontrahentForView() { }
    }
}
