/*
 * Static input checks that each return null when a value passes and a Polish error message when it
 * fails, so a caller can show the result directly. Most checks let null through and leave presence
 * to IsRequired. The string formats are tested with anchored regular expressions, and NIP and
 * REGON also get a weighted sum-mod-11 check digit test. The only state shared by the class is the
 * two weight arrays used by those checksum methods.
 */
using System;
using System.Text.RegularExpressions;

namespace ZarzadzanieHotelem.Model
{
    public static class Validation
    {
        /// <summary>
        /// Builds one message for a first name (isName true) or a surname. Null or empty input
        /// gives null, because the only rules are an upper-case first letter and letters only.
        /// </summary>
        public static String IfNameOrSurname(String value, bool isName)
        {
            String name = "Nazwisko";
            if (isName)
                name = "Imię";
            String result = "";

            if (!String.IsNullOrEmpty(value))
            {
                // Char.IsUpper(value, 0) tests only the first character, so "anna" fails while
                // "AnNA" passes.
                if (!Char.IsUpper(value, 0))
                    result += name + " powinno rozpoczynać się od dużej litery.";
                foreach (char ch in value)
                {
                    // The letters-only message is appended once for each non-letter character, so
                    // "A-B-C" gets it twice.
                    if (!Char.IsLetter(ch))
                    {
                        result += name + " powinno zawierać same litery.";
                    }
                }
            }

            // An empty result means both checks passed. Returning null keeps the class's rule that
            // null means valid.
            if (String.IsNullOrEmpty(result)) return null;
            else return result;
        }

        public static String IsFirstLetterUpper(String value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                if (!Char.IsUpper(value, 0))
                    return "To pole powinno rozpoczynać się od dużej litery.";
            }
            return null;
        }

        /// <summary>
        /// Only null or empty counts as missing, so a string of spaces passes.
        /// </summary>
        public static String IsRequired(String value, String name)
        {
            if (!String.IsNullOrEmpty(value)) return null;
            else return "Pole " + name + " jest wymagane";

        }

        /// <summary>
        /// Statyczna metoda sprawdzająca czy liczba całkowita jest zerem
        /// </summary>
        /// <param name="value"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static String IsRequired(int value, String name)
        {
            // For numeric fields zero stands for "not entered". Any non-zero value passes,
            // including a negative one.
            if (value != 0) return null;
            else return "Pole " + name + " jest wymagane";

        }

        /// <summary>
        /// Statyczna metoda sprawdzająca czy numer telefonu jest w prawidłowym formacie (xxx - xxx - xxx)
        /// Znak "-" między cyframi jest opcjonalny
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String IsTelephoneNumber(String value)
        {
            if (value != null)
            {
                //Wzorzec 
                Regex reg = new Regex(@"^\d[\d-]*\d$");
                // The pattern needs a digit at both ends with only digits or hyphens between them.
                // So "123456789" and "123-456-789" match, while "7", "-123" and "" do not. A null
                // value skips the check.
                if (!reg.IsMatch(value)) return "Nieprawidłowy format numeru telefonu. Użyj formatu w stylu: (xxx-xxx-xxx)";
            }
            return null;
        }

        /// <summary>
        /// Statyczna metoda sprawdzająca czy adres email jest poprawny
        /// <para>na podstawie: http://regexlib.com/REDetails.aspx?regexp_id=735</para>
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String IsMail(String value)
        {
            if (value != null)
            {
                Regex reg = new Regex(@"^([0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$");
                if (!reg.IsMatch(value)) return "To nie jest poprawny adres email";
            }
            return null;
        }

        /// <summary>
        /// Statyczna metoda sprawdzająca czy kod pocztowy jest poprawny (xx-xxx)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String IsZipCode(String value)
        {
            if (value != null)
            {
                // Exactly two digits, a hyphen and three digits, for example "12-345"; a null
                // value skips the check.
                Regex reg = new Regex(@"^\d\d-\d\d\d$");
                if (!reg.IsMatch(value)) return "Niepoprawny format kodu pocztowego. Użyj formatu w stylu: (xx-xxx)";
            }
            return null;
        }

        public static String IsBankAccountNumber(String value)
        {
            if (value != null)
            {
                // Two digits followed by six groups of four, each group preceded by one whitespace
                // character, 26 digits in all. Any other grouping, or the number without spaces,
                // fails.
                Regex reg = new Regex(@"^\d\d(\s\d\d\d\d){6}$");
                if (!reg.IsMatch(value)) return "Niepoprawny format numeru konta bankowego.\nUżyj formatu w stylu: (xx xxxx xxxx xxxx xxxx xxxx xxxx)";
            }
            return null;
        }

        /// <summary>
        /// Statyczna metoda sprawdzająca czy napisy: numer PESEL i data urodzenia są tymi samymi danymi.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="dateOfBorn"></param>
        /// <returns></returns>
        public static String IsPESEL(String value, DateTime dateOfBorn)
        {
            // invalid records a failure at any stage, so only one message is returned. A null
            // value passes, as with the other checks.
            bool invalid = false;

            if (value != null)
            {
                // The length test runs first, and the regex runs only when the length is right.
                if (value.Length != 11) invalid = true;

                if (!invalid)
                {
                    Regex reg = new Regex(@"^\d{11}$");
                    if (!reg.IsMatch(value)) invalid = true;
                }

                //Czy data zawiera w sobie poprzez format PESELU
                if (!invalid)
                {
                    // Rebuilds the YYMMDD prefix from the birth date: the last two digits of the
                    // year, the month plus 20 for births from 2000 on, and the day, each padded to
                    // two digits. For example, 5 March 2004 gives "04", "23" and "05", so the
                    // value must start with "042305".
                    string year = dateOfBorn.Year.ToString();
                    if (year.Length > 2)
                    {
                        year = year.Substring(year.Length - 2);
                    }
                    // Padding is needed only for years below 10, whose string has a single digit.
                    if (year.Length == 1) year = "0" + year;
                    string month = (dateOfBorn.Month + (dateOfBorn.Year >= 2000 ? 20 : 0)).ToString();
                    if (month.Length == 1) month = "0" + month;
                    string day = dateOfBorn.Day.ToString();
                    if (day.Length == 1) day = "0" + day;
                    // Only the first six digits are compared with the date; the remaining five are
                    // not examined here.
                    if (!value.StartsWith(year + month + day)) invalid = true;
                }

            }
            if (invalid) return "Nieprawidłowy numer PESEL";
            return null;
        }

        /// <summary>
        /// Weights for the first nine NIP digits, in order. IsNIP multiplies each digit by the
        /// weight at the same position.
        /// </summary>
        static int[] wagiNIP = new int[9] { 6, 5, 7, 2, 3, 4, 5, 6, 7 };
        /// <summary>
        /// Statyczna metoda walidująca NIP
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String IsNIP(String value)
        {
            // Null or empty passes. Any other value must be exactly ten digits before the checksum
            // runs.
            if (!String.IsNullOrEmpty(value))
            {
                String errormessage = "Nieprawidłowy numer NIP";

                Regex reg = new Regex(@"^\d{10}$");
                if (!reg.IsMatch(value)) return errormessage;
                int sum = 0;
                // Positions 0 to 8 add digit × weight. At position 9 the sum is taken mod 11 (10
                // becomes 0) and compared with the last digit. For "1234563218" the sum is
                // 6+10+21+8+15+24+15+12+7 = 118, and 118 mod 11 = 8 matches the final 8.
                for (int i = 0; i < 10; i++)
                {
                    if (i != 9)
                    {
                        sum += int.Parse(value[i].ToString()) * wagiNIP[i];
                    }
                    else
                    {
                        sum = sum % 11;
                        if (sum == 10) sum = 0;
                        if (sum != int.Parse(value[i].ToString()))
                            return errormessage;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Weights for the first thirteen REGON digits. IsREGON applies the same sum-mod-11 scheme
        /// as IsNIP, with the fourteenth digit as the check digit.
        /// </summary>
        static int[] wagiREGON = new int[13] { 2, 4, 8, 5, 0, 9, 7, 3, 6, 1, 2, 4, 8 };
        /// <summary>
        /// Statyczna metoda walidująca REGON
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String IsREGON(String value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                String errormessage = "Nieprawidłowy numer REGON";

                // Only the 14-digit form is accepted; a value of any other length fails before the
                // checksum.
                Regex reg = new Regex(@"^\d{14}$");        
                if (!reg.IsMatch(value)) return errormessage;
                int sum = 0;
                for (int i = 0; i < 14; i++)
                {
                    if (i != 13)
                    {
                        sum += int.Parse(value[i].ToString()) * wagiREGON[i];
                    }
                    else
                    {
                        sum = sum % 11;
                        if (sum == 10) sum = 0;  
                        if (sum != int.Parse(value[i].ToString()))
                            return errormessage;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Statyczna metoda sprawdzajaca czy dana wartość jest liczbą dodatnią
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static String IsPositiveNumber(decimal value)
        {
            // Only values below zero are rejected, so zero returns null.
            if (value < 0) return "Wartość musi być liczbą większą od zera";
            else return null;
        }

    }
}
