/*
 * Exposes two bindable properties that build a new HotelPlanViewModel on every read, one
 * constructed with 1 and the other with 2. No instance is cached.
 */
using GalaSoft.MvvmLight;

namespace ZarzadzanieHotelem.ViewModel.Locators
{
    /// <summary>
    /// Klasa dostarczająca kontekst dla widoków operujących na planie hotelu.
    /// </summary>
    public class PlanHotelLocator
    {
        public PlanHotelViewModel.HotelPlanViewModel HotelPlan1
        {
            get
            {
                return new PlanHotelViewModel.HotelPlanViewModel(1);
            }
        }

        public PlanHotelViewModel.HotelPlanViewModel HotelPlan2
        {
            get
            {
                return new PlanHotelViewModel.HotelPlanViewModel(2);
            }
        }
    }
}
