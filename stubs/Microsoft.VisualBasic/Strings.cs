// Stand-in für die Laufzeitbibliothek Microsoft.VisualBasic (siehe Interaction.cs):
// Strings, Conversion, VBMath, Information und DateAndTime, nur mit den Mitgliedern, die oblaDor aufruft.
using System;
using System.Globalization;
using System.Text;

namespace Microsoft.VisualBasic
{
    public sealed class Strings
    {
        /// <summary>Formatiert wie VB: der Stil geht an IFormattable (z.B. "0000", "yyyy-MM-dd", "t").</summary>
        public static string Format(object Expression, string Style = "")
        {
            if (Expression == null)
            {
                return "";
            }
            IFormattable formattable = Expression as IFormattable;
            if (string.IsNullOrEmpty(Style) || formattable == null)
            {
                return Expression.ToString();
            }
            return formattable.ToString(Style, CultureInfo.CurrentCulture);
        }

        public static string Left(string str, int Length)
        {
            if (Length < 0)
            {
                throw new ArgumentException("Das Argument 'Length' muss größer oder gleich 0 sein.");
            }
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            return Length >= str.Length ? str : str.Substring(0, Length);
        }

        public static string Right(string str, int Length)
        {
            if (Length < 0)
            {
                throw new ArgumentException("Das Argument 'Length' muss größer oder gleich 0 sein.");
            }
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            return Length >= str.Length ? str : str.Substring(str.Length - Length);
        }

        public static int Len(string Expression)
        {
            return Expression == null ? 0 : Expression.Length;
        }

        /// <summary>Wie VB: liefert den Text ab Start, darin Find höchstens Count-mal (-1 = alle) ersetzt.</summary>
        public static string Replace(string Expression, string Find, string Replacement, int Start = 1, int Count = -1, CompareMethod Compare = CompareMethod.Binary)
        {
            if (Count < -1)
            {
                throw new ArgumentException("Das Argument 'Count' muss größer oder gleich -1 sein.");
            }
            if (Start <= 0)
            {
                throw new ArgumentException("Das Argument 'Start' muss größer als 0 sein.");
            }
            if (Expression == null || Start > Expression.Length)
            {
                return null;
            }
            string text = Expression.Substring(Start - 1);
            if (string.IsNullOrEmpty(Find) || Count == 0)
            {
                return text;
            }
            StringComparison comparison = Compare == CompareMethod.Text ? StringComparison.CurrentCultureIgnoreCase : StringComparison.Ordinal;
            StringBuilder result = new StringBuilder();
            int position = 0;
            int replaced = 0;
            while (Count == -1 || replaced < Count)
            {
                int found = text.IndexOf(Find, position, comparison);
                if (found < 0)
                {
                    break;
                }
                result.Append(text, position, found - position).Append(Replacement);
                position = found + Find.Length;
                replaced++;
            }
            return result.Append(text, position, text.Length - position).ToString();
        }

        /// <summary>Zeichen zum Code; 128 bis 255 nach der ANSI-Codepage der aktuellen Kultur (wie VB).</summary>
        public static char Chr(int CharCode)
        {
            if (CharCode < -32768 || CharCode > 65535)
            {
                throw new ArgumentException("Das Argument 'CharCode' muss zwischen -32768 und 65535 liegen.");
            }
            if (CharCode >= 0 && CharCode <= 127)
            {
                return (char)CharCode;
            }
            Encoding ansi = AnsiEncoding();
            if (CharCode >= 0 && CharCode <= 255)
            {
                return ansi.GetChars(new byte[] { (byte)CharCode })[0];
            }
            if (ansi.IsSingleByte)
            {
                throw new ArgumentException("Das Argument 'CharCode' muss zwischen 0 und 255 liegen.");
            }
            return ansi.GetChars(new byte[] { (byte)((CharCode >> 8) & 0xFF), (byte)(CharCode & 0xFF) })[0];
        }

        /// <summary>Code des Zeichens in der ANSI-Codepage der aktuellen Kultur (wie VB).</summary>
        public static int Asc(char String)
        {
            if (String < 128)
            {
                return String;
            }
            byte[] bytes = AnsiEncoding().GetBytes(new char[] { String });
            if (bytes.Length == 1)
            {
                return bytes[0];
            }
            return (short)((bytes[0] << 8) | bytes[1]);
        }

        private static Encoding AnsiEncoding()
        {
            return Encoding.GetEncoding(CultureInfo.CurrentCulture.TextInfo.ANSICodePage);
        }
    }

    public sealed class Conversion
    {
        /// <summary>Wie VB: liest die Zahl am Anfang des Texts (Punkt als Dezimaltrenner, Leerzeichen,
        /// Tabs und Zeilenumbrüche werden übergangen) bis zum ersten fremden Zeichen; sonst 0.</summary>
        public static double Val(string InputStr)
        {
            StringBuilder number = new StringBuilder();
            bool point = false;
            bool exponent = false;
            bool digits = false;
            foreach (char c in InputStr ?? "")
            {
                char character = c;
                if (c == ' ' || c == '\t' || c == '\n' || c == '\r')
                {
                    continue;
                }
                if (c >= '0' && c <= '9')
                {
                    digits = true;
                }
                else if (c == '+' || c == '-')
                {
                    if (number.Length > 0 && number[number.Length - 1] != 'E')
                    {
                        break;
                    }
                }
                else if (c == '.' && !point && !exponent)
                {
                    point = true;
                }
                else if ("eEdD".IndexOf(c) >= 0 && digits && !exponent)
                {
                    exponent = true;
                    character = 'E';
                }
                else
                {
                    break;
                }
                number.Append(character);
            }
            string text = number.ToString().TrimEnd('E', '+', '-');
            double result;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>Wie VB: Zahlen werden übernommen, Texte und Zeichen wie Val(string) gelesen.</summary>
        public static double Val(object Expression)
        {
            if (Expression == null || Expression is string || Expression is char)
            {
                return Val(Convert.ToString(Expression));
            }
            return Convert.ToDouble(Expression, CultureInfo.InvariantCulture);
        }

        public static double Int(double Number)
        {
            return Math.Floor(Number);
        }
    }

    public sealed class VBMath
    {
        private static int RndSeed = 0x50000;
        private static readonly object RndLock = new object();

        /// <summary>Der Zufallsgenerator von VB (lineare Kongruenz auf 24 Bit, Startwert &amp;H50000).</summary>
        public static float Rnd()
        {
            lock (RndLock)
            {
                RndSeed = (int)((RndSeed * 0x43FD43FDL + 0xC39EC3L) & 0xFFFFFFL);
                return RndSeed / 16777216f;
            }
        }
    }

    public sealed class Information
    {
        /// <summary>Wie VB: Datumswerte und nach der aktuellen Kultur lesbare Datumstexte.</summary>
        public static bool IsDate(object Expression)
        {
            if (Expression is DateTime)
            {
                return true;
            }
            string text = Expression as string;
            DateTime value;
            return text != null && DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.NoCurrentDateDefault, out value);
        }
    }

    public sealed class DateAndTime
    {
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }
    }
}
