// Stand-in für die Laufzeitbibliothek Microsoft.VisualBasic (siehe Interaction.cs):
// die Hilfsklassen des VB-Compilers (Conversions, Operators, ProjectData, DesignerGenerated),
// nur mit den Mitgliedern, die oblaDor aufruft.
using System;
using System.Globalization;

namespace Microsoft.VisualBasic.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DesignerGeneratedAttribute : Attribute
    {
    }

    public sealed class Conversions
    {
        /// <summary>Wie CStr: Double mit "R", sonst ToString der aktuellen Kultur; Nothing bleibt Nothing.</summary>
        public static string ToString(object Value)
        {
            if (Value == null)
            {
                return null;
            }
            if (Value is double)
            {
                return ((double)Value).ToString("R", CultureInfo.CurrentCulture);
            }
            if (Value is bool)
            {
                return (bool)Value ? "True" : "False";
            }
            IConvertible convertible = Value as IConvertible;
            return convertible != null ? convertible.ToString(CultureInfo.CurrentCulture) : Value.ToString();
        }

        /// <summary>Wie CInt(String): nach der aktuellen Kultur gelesen, kaufmännisch auf Gerade gerundet.</summary>
        public static int ToInteger(string Value)
        {
            if (Value == null)
            {
                return 0;
            }
            double number;
            if (!double.TryParse(Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
            {
                throw new InvalidCastException("Die Konvertierung der Zeichenfolge \"" + Value + "\" in Typ Integer ist ungültig.");
            }
            return checked((int)Math.Round(number));
        }

        /// <summary>Wie CChar(String): das erste Zeichen, bei leerem Text Chr(0).</summary>
        public static char ToChar(string Value)
        {
            return string.IsNullOrEmpty(Value) ? '\0' : Value[0];
        }
    }

    public sealed class Operators
    {
        /// <summary>Vergleich wie der VB-Operator =, &lt; und &gt; bei Texten: Nothing gilt als "";
        /// binär nach Zeichencodes, sonst nach der aktuellen Kultur ohne Groß-/Kleinschreibung.</summary>
        public static int CompareString(string Left, string Right, bool TextCompare)
        {
            int result = TextCompare
                ? CultureInfo.CurrentCulture.CompareInfo.Compare(Left ?? "", Right ?? "", CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth)
                : string.CompareOrdinal(Left ?? "", Right ?? "");
            return Math.Sign(result);
        }
    }

    public sealed class ProjectData
    {
        [ThreadStatic]
        private static Exception ProjectError;

        /// <summary>Merkt den zuletzt abgefangenen Fehler (das Err-Objekt von VB).</summary>
        public static void SetProjectError(Exception ex)
        {
            ProjectError = ex;
        }

        public static void ClearProjectError()
        {
            ProjectError = null;
        }
    }
}
