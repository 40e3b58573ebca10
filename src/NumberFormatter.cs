using System;

public class NumberFormatter {

    /// <summary>
    /// Suffixes: 1e12 and up gives T, 1e9 gives B, 1e6 gives M. A number that would round up to
    /// 1,000 of one unit takes the next (999,999,999 gives "1 B"). Otherwise the full number is
    /// grouped. With a period as the decimal separator, 2000000 gives "2 M", 2500000000 gives "2.50
    /// B", 1500 gives "1,500".
    /// </summary>
    public static string format(long number) {
        if (number >= 999994500001L) {
            var d = number/1000000000000.0;
            d = Math.Round(d, 3);

            string s = String.Format("{0:n}", d);

            return clean(s) + " T";
        }
        else if (number >= 999994501L) {
            var d = number/1000000000.0;
            d = Math.Round(d, 3);

            string s = String.Format("{0:n}", d);

            return clean(s) + " B";
        }
        else if (number >= 1000000L) {
            var d = number / 1000000.0;
            d = Math.Round(d, 3);

            string s = String.Format ("{0:n}", d);

            return clean(s) + " M";
        }
        else {
            string s = String.Format ("{0:n}", number);

            return clean(s) + string.Empty;
        }
    }

    /// <summary>
    /// Strips a trailing ".00" only where the current culture uses a period for decimals.
    /// </summary>
    public static string clean(string s) {
        if (s.EndsWith(".00")) {
            return s.Substring(0, s.Length - 3);
        }
        else if (s.EndsWith(".000")) {
            return s.Substring(0, s.Length - 4);
        }
        else {
            return s;
        }
    }
}
