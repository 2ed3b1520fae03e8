using System;
using System.Text.RegularExpressions;

namespace Insight.PresentationLayer.Validations
{
    /// <summary>
    /// All user inputs are verifie against this class. The input validation done on form items at the client side 
    /// as well as before a user input is processed further by the system.
    /// </summary>
    public class InputValidation
    {
        /// <summary>
        /// VErifies is the input is not blank
        /// </summary>
        public static bool IsNotBlank(string strToCheck)
        {
            // A string of only whitespace counts as blank. A null input throws here instead of
            // returning false.
            return (strToCheck.Trim() != string.Empty);
        }

        /// <summary>
        /// VErifies if the input string is alphanumeric
        /// </summary>
        public static bool IsAlphaNumeric(string strToCheck)
        {
            // Underscores are accepted only when a letter or digit follows, so "ab_c" matches and
            // "ab_" does not. Letters, digits, whitespace and parentheses are allowed, and an
            // empty string fails.
            Regex objAlphaNumericPattern = new System.Text.RegularExpressions.Regex("^[a-zA-Z0-9\\s()]+([_][a-zA-Z0-9]+)*$");
            return objAlphaNumericPattern.IsMatch(strToCheck);
        }

        /// <summary>
        /// VErifies if the input string is a valid parameter
        /// </summary>
        public static bool IsValidParameterName(string strToCheck)
        {
            bool isValid = true;
            // The first character cannot be a digit, so "1a" fails. Inside a character class, \b
            // matches the backspace character.
            Regex r = new Regex(@"^[a-zA-Z_\b]+[a-zA-Z_\b\d]*$");
            isValid = r.IsMatch(strToCheck);
            return isValid;
        }

        /// <summary>
        /// VErifies if the input string is number
        /// </summary>
        public static bool IsValidNumber(string strToCheck)
        {
            bool isValid = true;
            // Because of *, an empty string matches, and no sign or separator is accepted.
            Regex r = new Regex(@"^[0-9\b]*$");
            isValid = r.IsMatch(strToCheck);
            return isValid;
        }

        /// <summary>
        /// VErifies if the input string is an Integer
        /// </summary>
        public static bool IsValidInteger(string value)
        {
            // "-5" fails because no sign is allowed, while "" passes.
            Regex r = new Regex("^[0-9]*$");
            return r.IsMatch(value);
        }

        /// <summary>
        /// VErifies if the string is a Decimal
        /// </summary>
        public static bool IsValidDecimal(string value)
        {
            // "12.5" and "12.50" pass, but "12.", ".5" and "1.234" fail.
            Regex r = new Regex(@"^\d+(\.\d{1,2})?$");
            return r.IsMatch(value);
        }

        /// <summary>
        /// VErifies if the input is a valid datetime
        /// </summary>
        public static bool IsValidDateTime(string value)
        {
            try
            {
                // Parsing uses the current culture. A null input gives DateTime.MinValue without
                // throwing, so it counts as valid.
                Convert.ToDateTime(value);
            }
            catch (FormatException)
            {
                return false;
            }

            return true;
        }
    }
}
