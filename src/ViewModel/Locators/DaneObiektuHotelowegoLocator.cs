using ZarzadzanieHotelem.ViewModel.DaneObiektuViewModel;

namespace ZarzadzanieHotelem.ViewModel.Locators
{
    /// <summary>
    /// Klasa dostarczająca kontekst dla widoków operujących na danych obiektu hotelowego.
    /// </summary>
    class DaneObiektuHotelowegoLocator
    {
        public ObiektHotelowyDaneViewModel ObiektHotelowyDane
        {
            get
            {
                return new ObiektHotelowyDaneViewModel();
            }
        }
    
    }

}
