/*
 * Maps a bound value to true when it is a TimePeroid, and to false otherwise, including for null.
 */
using System;
using System.Windows.Data;
using ZarzadzanieHotelem.Model.TypesForView;
using System.Globalization;

namespace ZarzadzanieHotelem.Converters
{
    class TimePeroidSelectedConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TimePeroid time = value as TimePeroid;

            if (time != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns null for any input, so a two-way binding would write null back to its source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
