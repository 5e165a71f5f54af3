using System;
using System.Globalization;
using System.Threading;
using oblaDor.Validators;

namespace oblaDorExample
{
    /// <summary>
    /// Beispiel: prüft IBAN und USt-ID, ergänzt Datumseingaben und nennt Kalenderwochen mit oblaDor.
    /// Aufruf: oblaDorExample.exe [IBAN] [USt-ID]   (unter Mono mit MONO_IOMAP=all)
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // oblaDor rechnet mit deutschen Datums- und Zahlenformaten
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            string iban = args.Length > 0 ? args[0] : "DE89370400440532013000";
            string ustID = args.Length > 1 ? args[1] : "DE123456789";

            var ibanValidator = new IBANValidator("IBAN") { GeneralMessage = "IBAN ungültig" };
            Console.WriteLine("IBAN " + iban + ": " + (ibanValidator.Validate(iban) ? "gültig" : "ungültig (" + ibanValidator.ErrorText + ")"));
            var ustIDValidator = new UstIDValidator("UStID") { GeneralMessage = "USt-ID ungültig" };
            Console.WriteLine("USt-ID " + ustID + ": " + (ustIDValidator.Validate(ustID) ? "gültig" : "ungültig (" + ustIDValidator.ErrorText + ")"));

            foreach (string entry in new[] { "5", "1503", "150324" })
            {
                Console.WriteLine("Datumseingabe " + entry + " -> " + oblaDor.Strings.NormalizeDate(entry, 3, 2024));
            }
            foreach (DateTime day in new[] { new DateTime(2020, 12, 31), new DateTime(2021, 1, 4), DateTime.Today })
            {
                Console.WriteLine(day.ToString("dd.MM.yyyy") + ": Kalenderwoche " + oblaDor.DateTime.CalendarWeek(day) + ", " + oblaDor.DateTime.GetMonthName(day.Month));
            }
            return 0;
        }
    }
}
