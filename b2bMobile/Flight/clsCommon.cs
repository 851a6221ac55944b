/*
 * String extension helpers. One picks a split segment. One turns a dash-separated day-month-year
 * text into a DateTime. The rest step a numeric counter kept as text, up or down, within fixed
 * floors or a caller-given cap.
 */
using System;

namespace b2bMobile.Flight
{
    public static class clsCommon
    {
        public static string commonSplit(this string value, char splitor, int position)
        {
            // Throws when position is outside the number of segments the split produces.
            return value.Split(splitor)[position];
        }

        /// <summary>
        /// Reorders the three dash-separated parts so day-month-year text is parsed as
        /// year-month-day; fewer than three parts throws.
        /// </summary>
        public static DateTime convertDate(this string value)
        {
            string[] parts = value.Split('-');
            return DateTime.Parse(parts[2] + "-" + parts[1] + "-" + parts[0]);
        }

        public static string commonAdd(this string value)
        {
            return (int.Parse(value) + 1).ToString();
        }

        /// <summary>
        /// Never goes below 1, so "1" stays "1" and "4" becomes "3".
        /// </summary>
        public static string commonSub(this string value)
        {
            if (int.Parse(value) > 1)
            {
                return (int.Parse(value) - 1).ToString();
            }
            return value;
        }

        /// <summary>
        /// Caps at maxVal: with maxVal 3, "2" becomes "3", and "3" stays "3".
        /// </summary>
        public static string commonChildAdd(this string value, int maxVal)
        {
            if (int.Parse(value) < maxVal)
            {
                return (int.Parse(value) + 1).ToString();
            }
            return value;
        }

        /// <summary>
        /// Floor is 0 rather than the 1 used by commonSub, so "0" stays "0".
        /// </summary>
        public static string commonChildSub(this string value)
        {
            if (int.Parse(value) > 0)
            {
                return (int.Parse(value) - 1).ToString();
            }
            return value;
        }
    }
}
