/*
 * Formats a bound TimePeroid as one line of display text showing its short start date, Name and
 * Days, or a fixed message otherwise.
 */
using System;
using System.Windows.Data;

using ZarzadzanieHotelem.Model.TypesForView;
using System.Globalization;

namespace ZarzadzanieHotelem.Converters
{
    class TimePeroidConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast gives null for both a null value and a non-TimePeroid value, so either
            // case shows the fallback text.
            TimePeroid time = value as TimePeroid;

            if (time != null)
                return String.Format("Dzień rozpoczęcia {0}, pokój {1}, dni {2}", time.StartDate.ToShortDateString(), time.Name, time.Days);
            else
                return "Brak zaznaczonych rezerwacji";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
