/*
 * Flat row for a list of hotel operations: the status, and the guest, contractor and employee as
 * display text. It also carries the stage dates, each nullable, and IloscDni. In the invoice test,
 * an operation with IloscDni 2 runs from two days before today until today.
 */
using System;

namespace ZarzadzanieHotelem.Model.EntitiesForView
{
    public class OperacjaHotelowaForView
    {
        public int Id { get; set; }
        public string Status { get; set; }
        public string GoscHotelowyDane { get; set; }
        public string KontrahentDane { get; set; }
        public string PracownikDane { get; set; }
        public DateTime? DataRezerwacji { get; set; }
        public DateTime? DataPotwierdzeniaRezerwacji { get; set; }
        public DateTime? DataRozpoczeciaPobytu { get; set; }
        public DateTime? DataZakonczeniaPobytu { get; set; }
        public DateTime? DataUregulowaniaPlatnosci { get; set; }
        public int IloscDni { get; set; }
        public OperacjaHotelowaForView() { }
    }
}
