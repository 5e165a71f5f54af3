using System;

namespace oblaDor
{
    /// <summary>
    /// Versionsnummern der Produkte (Major.Minor.Build): Umwandeln und Vergleichen,
    /// z.B. für die Lizenzprüfung über die ixnovia-Webservices.
    /// </summary>
    public class Versioning
    {
        /// <summary>Kennung des Webservices für "keine Versionsgrenze".</summary>
        public const string UnlimitedVersionCode = "*";

        /// <summary>Datum des Webservices für "keine Datumsgrenze".</summary>
        public static readonly System.DateTime UnlimitedDate = new System.DateTime(9999, 12, 31);

        public struct Version
        {
            public int Major;
            public int Minor;
            public int Build;
        }

        public enum VersionCompareResult
        {
            Less = -1,
            Equal = 0,
            Greater = 1
        }

        /// <summary>Wandelt "Major.Minor.Build" (fehlende Teile gelten als 0, ein führendes V wird übergangen) in eine Version.</summary>
        public static Version ConvertStringToVersion(string VersionString)
        {
            Version Result =
                new Version();

            string[] Parts =
                (VersionString ?? "").Trim().TrimStart('V', 'v').Split('.');

            int[] Numbers =
                new int[3];

            if (Parts.Length > 3)
            {
                throw new ArgumentException("Die Version '" + VersionString + "' hat mehr als drei Teile.");
            }

            for (int Index = 0; Index <= Parts.Length - 1; Index++)
            {
                if (!int.TryParse(Parts[Index].Trim(), out Numbers[Index]) || Numbers[Index] < 0)
                {
                    throw new ArgumentException("Die Version '" + VersionString + "' ist ungültig.");
                }
            }

            Result.Major =
                Numbers[0];
            Result.Minor =
                Numbers[1];
            Result.Build =
                Numbers[2];

            return Result;
        }

        public static string ConvertVersionToString(Version Value)
        {
            return Value.Major.ToString() + "." + Value.Minor.ToString() + "." + Value.Build.ToString();
        }

        /// <summary>Vergleicht Version1 mit Version2: Less, wenn Version1 älter ist.</summary>
        public static VersionCompareResult VersionCompare(Version Version1, Version Version2)
        {
            int Result =
                Version1.Major.CompareTo(Version2.Major);

            if (Result == 0)
            {
                Result =
                    Version1.Minor.CompareTo(Version2.Minor);
            }

            if (Result == 0)
            {
                Result =
                    Version1.Build.CompareTo(Version2.Build);
            }

            return (VersionCompareResult)Math.Sign(Result);
        }
    }
}
