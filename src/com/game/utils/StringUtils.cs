using System;
using System.Collections.Generic;

namespace com.game.utils
{
    /// <summary>
    /// Reads the list fields of the config tables, written as "[1,2]" or "[[1,2],[3,4]]", and
    /// formats numbers for labels. StringUtils_100 is the ten-thousand unit, StringUtils_200 the
    /// price format.
    /// </summary>
    public static class StringUtils
    {
        public static bool isEmpty(string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static bool isEqualsExcFree(string a, string b)
        {
            return a != null && b != null && a.Trim() == b.Trim();
        }

        /// <summary>
        /// Every number in the text, at any depth: "[[1,2],[3]]" gives 1,2,3.
        /// </summary>
        public static int[] GetStringToInt(string str)
        {
            List<int> list = new List<int>();
            if (str == null)
            {
                return list.ToArray();
            }
            foreach (string item in str.Split(new char[] { '[', ']', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (item.Trim().Length > 0)
                {
                    list.Add(int.Parse(item.Trim()));
                }
            }
            return list.ToArray();
        }

        public static int[] GetArrayStringToInt(this string str)
        {
            return GetStringToInt(str);
        }

        /// <summary>
        /// One row per element of the outer list: "[[1,2],[3,4]]" gives {1,2},{3,4}.
        /// </summary>
        public static int[][] GetArrayStringToInt2(string str)
        {
            string[] items = GetValueListFromString3(str);
            int[][] result = new int[items.Length][];
            for (int i = 0; i < items.Length; i++)
            {
                result[i] = GetStringToInt(items[i]);
            }
            return result;
        }

        public static int[][] GetArrayStringToInt4(string str)
        {
            return GetArrayStringToInt2(str);
        }

        /// <summary>
        /// The text without its brackets, split at the separator.
        /// </summary>
        public static string[] GetValueListFromString(string str, char separator)
        {
            return GetValueString(str).Split(separator);
        }

        /// <summary>
        /// The elements of the outer list without their brackets: "[[1,2,3],[4]]" gives "1,2,3","4".
        /// </summary>
        public static string[] GetValueListFromString1(string str)
        {
            string[] items = GetValueListFromString3(str);
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = GetValueString(items[i]);
            }
            return items;
        }

        public static string[] GetValueListFromString2(string str)
        {
            return GetValueListFromString3(str);
        }

        /// <summary>
        /// The elements of the outer list as written: "[[[1,2]],[[3,4]]]" gives "[[1,2]]","[[3,4]]".
        /// </summary>
        public static string[] GetValueListFromString3(string str)
        {
            List<string> list = new List<string>();
            if (string.IsNullOrEmpty(str))
            {
                return list.ToArray();
            }
            str = str.Trim();
            if (str.StartsWith("[") && str.EndsWith("]"))
            {
                str = str.Substring(1, str.Length - 2);
            }
            int depth = 0;
            int start = 0;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c == '[')
                {
                    depth++;
                }
                else if (c == ']')
                {
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    list.Add(str.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            if (str.Trim().Length > 0)
            {
                list.Add(str.Substring(start).Trim());
            }
            return list.ToArray();
        }

        public static string GetValueString(string str)
        {
            return str == null ? string.Empty : str.Replace("[", string.Empty).Replace("]", string.Empty);
        }

        /// <summary>
        /// Removes the text between the first start mark and the next end mark, keeping both marks.
        /// </summary>
        public static string removeMiddleString(string str, char start, char end)
        {
            int from = str.IndexOf(start);
            if (from < 0)
            {
                return str;
            }
            int to = str.IndexOf(end, from + 1);
            if (to < 0)
            {
                return str;
            }
            return str.Substring(0, from + 1) + str.Substring(to);
        }

        /// <summary>
        /// From 100000 up the amount is shown in ten-thousands: 1500000 gives "150" + StringUtils_100.
        /// </summary>
        public static string formatCurrency(double value)
        {
            if (value >= 100000)
            {
                return Math.Floor(value / 10000) + LanguageManager.GetWord("StringUtils_100");
            }
            return value.ToString();
        }

        public static string formatFight(double value)
        {
            return formatCurrency(value);
        }

        public static string ShowMoney(int value)
        {
            return formatCurrency(value);
        }

        public static string showRMB(int value)
        {
            return string.Format(LanguageManager.GetWord("StringUtils_200"), value);
        }
    }
}
