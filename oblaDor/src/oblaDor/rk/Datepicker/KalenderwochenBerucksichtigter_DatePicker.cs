using Ixnovia.GUI.WinControls.V1;

namespace oblaDor.rk.Datepicker
{

    public class KalenderwochenBerucksichtigter_DatePicker : DKD_DatePicker
    {

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            var inRect = new System.Drawing.Rectangle(2, 0, 14, 14);
            System.Drawing.Brush brush = System.Drawing.Brushes.Blue;
            System.Drawing.Font font = new System.Drawing.Font("Arial", 8, System.Drawing.FontStyle.Italic);
            var stringFormat = new System.Drawing.StringFormat();

            stringFormat.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            e.Graphics.DrawString(System.Convert.ToString(Value.DKD_KW()), font, brush, inRect, stringFormat);
        }

        public KalenderwochenBerucksichtigter_DatePicker() : base()
        {
        }
    }
}
