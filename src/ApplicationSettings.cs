/*
 * Holds process-wide layout limits as static fields that the static constructor sets once; the
 * drag handle reads HeightOfAlarmArea and WidthOfPassiveArea to bound where panels may move, while
 * MaxCountOfPassiveElement, MinWidthIOknoElements and MinHeightIOknoElements are not set here and
 * start at 0.
 */
namespace ZarzadzanieHotelem
{
    static class ApplicationSettings
    {
        public static int MaxCountOfPassiveElement;
    
        public static int MinHeightOfPassivElement;
        public static int WidthOfPassiveArea;

        public static int HeightOfAlarmArea;

        public static double MinWidthIOknoElements;

        public static double MinHeightIOknoElements;
        static ApplicationSettings() {
            MaxCountOfActiveIOknoElements = 4;
            WidthOfPassiveArea = 100;
            HeightOfAlarmArea = 50;
            MinHeightOfPassivElement = 40;
        }

        private static int maxCountOfActiveIOknoElements;
        public static int MaxCountOfActiveIOknoElements {
            get {
                return maxCountOfActiveIOknoElements;               
            }
            // The setter clamps to the range 1 to 6: assigning 9 stores 6, assigning 0 or -3
            // stores 1, and assigning 4, as the static constructor does, stores 4.
            set {
                if (value > 6)
                {
                    maxCountOfActiveIOknoElements = 6;
                }
                else if (value < 1)
                {
                    maxCountOfActiveIOknoElements = 1;
                }
                else maxCountOfActiveIOknoElements = value;
              
            }
        }
    }
}
