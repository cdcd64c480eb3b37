/*
 * Static logger that formats a line as [name][level]: text and passes it to
 * FenvalioLogicProxy.Log. The public debug, info and warin overloads carry Conditional("DEBUG1"),
 * so their calls, including argument evaluation, are removed unless the calling code is compiled
 * with that symbol; error has no such attribute. The level list is filled by addLevel and emptied
 * by ClearLog, but the formatting methods do not read it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System;

namespace com.elrinia.bases.debug
{
    public class Log
    {
        private static IList<int> levelList = new List<int>() { };

        private const int DEBUG = 1;
        private const int INFO = 2;
        private const int WARIN = 3;
        private const int ERROR = 4;
        private const int ALL = 5;
        private const int CLOSE = 6;

        //默认不开
        private static bool _printWay;
        public static bool printWay
        {
            get
            {
                return _printWay;
            }
            set
            {
                _printWay = value;
            }
        }

        /// <summary>
        /// Zero and negative levels are ignored; duplicates are kept.
        /// </summary>
        public static void addLevel(int level)
        {
            if (level > 0)
            {
                levelList.Add(level);
            }

        }
        public static void ClearLog()
        {
            levelList.Clear();
        }

        /// <summary>
        /// Parses a comma-separated list and keeps only integers from 1 to 5, so "1,3,x,9" adds 1
        /// and 3 and skips the text entry and 9.
        /// </summary>
        public static void addLevel(string format)
        {
            string[] ui = format.Split(',');

            int up;
            for (int i = 0; i < ui.Length; i++)
            {
                if (int.TryParse(ui[i], out up))
                {
                    if (up >= DEBUG && up <= ALL)
                    {
                        addLevel(up);
                    }
                }
            }
        }
        //低
        private static void debug(string name, string log)
        {
            format(name, "debug", log);
        }
        [Conditional("DEBUG1")]
        public static void debug(System.Object obj, string log)
        {
            // The runtime type name of obj becomes the tag, so obj must not be null.
            format(obj.GetType().Name, "debug", log);
        }

        private static void info(string name, string log)
        {
            format(name, "info", log);
        }
        [Conditional("DEBUG1")]
        public static void info(System.Object obj, string log)
        {
            format(obj.GetType().Name, "info", log);
        }

        private static void warin(string name, string log)
        {
            format(name, "warin", log);
        }
        [Conditional("DEBUG1")]
        public static void warin(System.Object obj, string log)
        {
            format(obj.GetType().Name, "warin", log);
        }

        private static void error(string name, string log)
        {
            format(name, "error", log);
        }

        public static void error(System.Object obj, string log)
        {
            format(obj.GetType().Name, "error", log);
        }

        private static void format(string name, string level, string log)
        {
            string line = "[" + name + "][" + level + "]: " + log;
            FenvalioLogicProxy.Log(line);
        }
    }
}
