/*
 * Guest row for lists, with the identity document given by its display name (for example
 * "Paszport") instead of its key.
 */
namespace ZarzadzanieHotelem.Model.EntitiesForView
{
    public class GoscHotelowyForView
    {
        public int Id { get; set; }
        public string Imie { get; set; }
        public string Nazwisko { get; set; }
        public string DaneDokumentTozsamosci { get; set; }
        public string NumerDokumentu { get; set; }
        public string Telefon { get; set; }
        public string Email { get; set; }
        public GoscHotelowyForView() { }
    }
}
