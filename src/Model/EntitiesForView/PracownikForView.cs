/*
 * Holds one staff member's details as plain display values for a view. Linked items such as the
 * identity document and the permission are already reduced to text. The parameterless constructor
 * lets queries project into it with object initializers.
 */
using System;

namespace ZarzadzanieHotelem.Model.EntitiesForView
{
    public class PracownikForView
    {
        public int Id { get; set; }
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public string NIP { get; set; }
        public string PESEL { get; set; }
        /// <summary>
        /// This is non-nullable, so a record whose date was never set shows DateTime.MinValue.
        /// </summary>
        public DateTime DataUrodzenia { get; set; }
        public string NumerDokumentu { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public string DokumentTozsamosci { get; set; }
        public string Uprawnienie { get; set; }
        public string Miejscowosc { get; set; }
        public string NumerDomu { get; set; }
        public string NumerLokalu { get; set; }
        public string Ulica { get; set; }
        public string Gmina { get; set; }
        public string KodPocztowy { get; set; }
        public string Kraj { get; set; }
        public string Dodatkowe { get; set; }
        public string Wojewodztwo { get; set; }
        public PracownikForView() { }
    }
}
