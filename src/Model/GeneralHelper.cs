using System;

namespace ZarzadzanieHotelem.Model
{
    internal static class GeneralHelper
    {
        /// <summary>
        /// Pobiera date tylko z dniem, miesiacem i rokiem
        /// </summary>
        /// <returns></returns>
        public static DateTime GetSimplyActualDate()
        {
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        }

        /// <summary>
        /// Pobiera date tylko z dniem, miesiacem i rokiem
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime GetSimplyActualDate(DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day);
        }
    }
}
