using System;
using System.Reflection;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace Insight.PresentationLayer.Common
{
    /// <summary>
    /// Class used as an attribute to allow enumerated types to have string associated with each value.
    /// </summary>
    public class StringValueAttribute : System.Attribute
    {
        #region Variables
        public string stringValue;

        #endregion

        #region Properties

        /// <summary>
        /// Holds the stringized value for the enum.
        /// </summary>
        public string StringValue
        {
            get
            {
                return this.stringValue;
            }
            protected set
            {
                this.stringValue = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor used to init a StringValue Attribute.
        /// </summary>
        /// <param name="value"></param>
        public StringValueAttribute(string value)
        {
            this.StringValue = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method returns the string value stored in the StringValue attribute associated with a particular enum.
        /// </summary>
        /// <param name="value">Enumerated Type</param>
        /// <returns>StringValue attribute's string.</returns>
        public static string GetStringValue(Enum value)
        {
            // Get the type
            Type type = value.GetType();

            // Get fieldinfo for this type
            FieldInfo fieldInfo = type.GetField(value.ToString());

            // Get the stringvalue attributes
            StringValueAttribute[] attribs = fieldInfo.GetCustomAttributes(typeof(StringValueAttribute), false) as StringValueAttribute[];

            // Return the first if there was a match.
            return attribs.Length > 0 ? attribs[0].StringValue : null;
        }

        /// <summary>
        /// This method returns an enum type when user passes StringValue which is assigned to particular attribute.
        /// </summary>
        /// <param name="type">Enumeration Type</param>
        /// <param name="value">StringValue attached to the Enumeration</param>
        /// <returns></returns>
        public static Enum GetEnumValue(Type type, string value)
        {
            // Positions follow Enum.GetValues order, which sorts by underlying value, not
            // declaration. So for enum { A = 5, B = 10 } B's numeric value here is 1, not 10.
            IList enumList = ToList(type);

            if(enumList != null && enumList.Count > 0)
            {
                foreach(KeyValuePair<Enum,string> pair in enumList)
                {
                    // The first match wins if two members share a string. Members without the
                    // attribute carry a null string, so passing null matches the first of them.
                    if(pair.Value == value)
                    {
                        return pair.Key;
                    }
                }
            }

            // Null when no member carries the given string.
            return null;
        }

        /// <summary>
        /// This method returns an int value (index of particular Enum) when user passes StringValue which is assigned to particular attribute.
        /// </summary>
        /// <param name="type">Enumeration Type</param>
        /// <param name="value">StringValue attached to the Enumeration</param>
        /// <returns></returns>
        public static int GetEnumNumericValue(Type type, string value)
        {
            IList enumList = ToList(type);

            if (enumList != null && enumList.Count > 0)
            {
                foreach (KeyValuePair<Enum, string> pair in enumList)
                {
                    if (pair.Value == value)
                    {
                        // IndexOf compares the boxed pairs by value, so this returns the position
                        // of the first equal pair.
                        return enumList.IndexOf(pair);
                    }
                }
            }

            // -1 when no member carries the given string.
            return -1;
        }

        /// <summary>
        /// This method returns an Enum StringValue when user passes its numeric Value.
        /// </summary>
        /// <param name="type">Enumeration Type</param>
        /// <param name="numericValue">Int value i.e. Index of Enumeration</param>
        /// <returns></returns>
        public static string GetEnumStringValue(Type type, int numericValue)
        {
            IList enumList = ToList(type);

            if (enumList != null && enumList.Count > 0)
            {
                foreach (KeyValuePair<Enum, string> pair in enumList)
                {
                    // Positions are those of ToList, not underlying enum values. A numericValue
                    // outside 0..Count-1 matches nothing and gives null.
                    if (enumList.IndexOf(pair) == numericValue)
                    {
                        return pair.Value;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// This method returns the array of string values of Enum.
        /// </summary>
        /// <param name="type">Enumeration Type</param>
        /// <returns>Array List of StringValues</returns>
        public static Array GetStringValues(Type type)
        {
            // Create an ArrayList to hold the string values
            ArrayList stringValues = new ArrayList();

            // Look for our string value associated with fields in this enum
            foreach (FieldInfo fi in type.GetFields())
            {
                // Check for our custom attribute
                StringValueAttribute[] attrs =
                 fi.GetCustomAttributes(typeof(StringValueAttribute),
                 false) as StringValueAttribute[];

                // Members without the attribute are skipped, so positions in this array need not
                // line up with the indices used by GetEnumNumericValue and GetEnumStringValue.
                if (attrs.Length > 0)
                    stringValues.Add(attrs[0].StringValue);
            }

            // Return the array of strings
            return stringValues.ToArray();
        }

        /// <summary>
        /// This method converts enumerated type into a list
        /// </summary>
        /// <param name="type">Enumeration Type</param>
        /// <returns>List of KeyValuePairs i.e Enum value and attached String</returns>
        public static IList ToList(Type type)
        {
            // Enum.GetValues would also reject null. Checking here names the parameter.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            ArrayList list = new ArrayList();
            Array enumValues = Enum.GetValues(type);

            // Enum.GetValues throws ArgumentException when type is not an enumeration, so every
            // lookup above requires an enum type.
            foreach (Enum value in Enum.GetValues(type))
            {
                list.Add(new KeyValuePair<Enum, string>(value, GetStringValue(value)));
            }

            return list;
        }

        #endregion
    }
}
