using System;
using System.Collections.Generic;

namespace Ixnovia.Strings
{
    /// <summary>
    /// Zeichenkettenfunktionen; die Ver- und Entschlüsselung (DecryptString, DecryptStringSimple) kommt aus oblaDor.Strings.
    /// </summary>
    public class Stringfunctions : oblaDor.Strings
    {
        #region Nummernbereiche

        /// <summary>
        /// Liest Nummernbereiche "von-bis", durch Semikolon getrennt (z.B. "10000-69999;70000-79999"); "0" bedeutet: kein Bereich.
        /// </summary>
        /// <exception cref="ArgumentException">Die Angabe ist weder "0" noch eine Liste gültiger Bereiche.</exception>
        public static List<Tuple<int, int>> DetermineNumberRanges(string numberRanges)
        {
            List<Tuple<int, int>> ranges = new List<Tuple<int, int>>();
            string text = (numberRanges ?? "").Trim();

            if (text != "0")
            {
                foreach (string range in text.Split(';'))
                {
                    string[] bounds = range.Split('-');
                    int from = 0;
                    int to = 0;
                    if (bounds.Length != 2 || !int.TryParse(bounds[0].Trim(), out from) || !int.TryParse(bounds[1].Trim(), out to) || from < 1 || from > to)
                    {
                        throw new ArgumentException("Ungültiger Nummernbereich '" + range + "' in '" + text + "'. Erlaubt sind 0 oder Bereiche von-bis, getrennt durch Semikolon.");
                    }
                    ranges.Add(new Tuple<int, int>(from, to));
                }
            }

            return ranges;
        }

        #endregion
    }
}

namespace Ixnovia.Strings.V1
{
    // Neuere Fassung der Zeichenkettenfunktionen; die Einstellungen (SettingsForm) binden den Namensraum ein, nutzen aber nichts daraus.
}
