namespace ixnoviaSplashScreen
{
    /// <summary>
    /// Angaben eines Programms für sein Info-Fenster (Splash)
    /// </summary>
    public interface IdekodiSplashScreen
    {
        string ProductName { get; }
        string SerialNo { get; }
        ixnoviaVersionInfo ProgramVersion { get; }
        ixnoviaVersionInfo DataBaseVersion { get; }
        string LicenceInfo { get; }
        string ReleaseInfo { get; }
    }

    /// <summary>
    /// Versionsnummer Major.Minor.Build
    /// </summary>
    public class ixnoviaVersionInfo
    {
        private readonly int _major;
        private readonly int _minor;
        private readonly int _build;

        public ixnoviaVersionInfo(int major, int minor, int build)
        {
            this._major = major;
            this._minor = minor;
            this._build = build;
        }

        public string VersionString()
        {
            return this._major.ToString() + "." + this._minor.ToString() + "." + this._build.ToString();
        }
    }

    /// <summary>
    /// Zeigt das Info-Fenster (oblaDor.SplashScreen) mit den Angaben des Programms, bis es angeklickt wird.
    /// </summary>
    public class ixnoviaSplashScreen
    {
        public ixnoviaSplashScreen(IdekodiSplashScreen program)
        {
            using (oblaDor.SplashScreen splashScreen = new oblaDor.SplashScreen(program.ProductName, program.SerialNo,
                                                                                program.ProgramVersion.VersionString(),
                                                                                program.DataBaseVersion.VersionString(),
                                                                                program.ReleaseInfo, program.LicenceInfo, 0))
            {
                splashScreen.ShowDialog();
            }
        }
    }
}
