/*
 * Turns a birth date into an eleven-character string made of the two-digit year, the month plus 20
 * for years from 2000 on, the two-digit day and a fixed five-digit tail.
 */
namespace ZarzadzanieHotelem.Model.Database
{
    using System;
    using System.Globalization;

    public class DataUrodzeniaPesel
    {
        private readonly string pesel;

        private DateTime dataUrodzenia;
        public DataUrodzeniaPesel(DateTime dataUrodzenia)
        {
            DataUrodzenia = dataUrodzenia;

            string date = dataUrodzenia.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

            // The pesel field is still null here, so the concatenation starts empty. For
            // 2005-03-07 this gives "05" + "23" + "07" + "12898" = "05230712898"; for 1990-11-25
            // the month stays "11".
            this.pesel = pesel + date.Substring(2, 2) + (dataUrodzenia.Month + (dataUrodzenia.Year >= 2000 ? 20 : 0)).ToString("00") + date.Substring(8, 2);
            this.pesel += "12898";
         

        }

        public DateTime DataUrodzenia
        {
            get { return dataUrodzenia; }
            set { dataUrodzenia = value; }
        }


        public string Pesel
        {
            get
            {
                return this.pesel;
            }

        }

    }
}
