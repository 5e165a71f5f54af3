namespace Ixnovia.GUI.WinControls.V1
{
    /// <summary>
    /// Datumsauswahl der ixnovia-Steuerelemente (Basis von KalenderwochenBerucksichtigter_DatePicker).
    /// </summary>
    public class DKD_DatePicker : System.Windows.Forms.DateTimePicker
    {
        public DKD_DatePicker() : base()
        {
            this.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        }
    }

    public static class DKD_DateTimeExtensions
    {
        /// <summary>Die Kalenderwoche (DIN 1355 / ISO 8601) des Datums.</summary>
        public static int DKD_KW(this System.DateTime Value)
        {
            return oblaDor.DateTime.CalendarWeek(Value);
        }
    }
}
