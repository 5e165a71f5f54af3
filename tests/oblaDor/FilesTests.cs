using System.IO;
using oblaDor;
using Xunit;

namespace Tests.OblaDor
{
    /// <summary>oblaDor.Files (Revisionen im Dateinamen: Name_R3.ext).</summary>
    public class FilesTests : OblaDorTest
    {
        [Fact]
        public void PathAdjustAndSplitFileName()
        {
            Assert.Equal(@"C:\Daten", Files.PathAdjust(@"C:\Daten\"));
            Assert.Equal("/tmp", Files.PathAdjust("/tmp/"));
            Assert.Equal("", Files.PathAdjust(""));
            Files.SplitFileNameResult split = Files.SplitFileName(Path.Combine(Dir, "Bericht_2024_R3.pdf"));
            Assert.Equal(Dir, split.Path);
            Assert.Equal("Bericht_2024_R3", split.FileName);
            Assert.Equal("Bericht_2024", split.FileNameBody);
            Assert.Equal("pdf", split.Extension);
            Assert.Equal(3, split.Revision);
            Assert.Equal(0, Files.SplitFileName("Bericht_2024.pdf").Revision);
        }

        [Fact]
        public void NextRevisionFileName()
        {
            string report = Path.Combine(Dir, "Bericht.pdf");
            Assert.Equal(report, Files.GetNextRevisionFileName(report));
            foreach (string name in new[] { "Bericht.pdf", "Bericht_R1.pdf", "Bericht_R4.pdf", "Anderes_R9.pdf", "Bericht_R7.txt" })
            {
                File.WriteAllText(Path.Combine(Dir, name), "");
            }
            Assert.Equal(4, Files.GetFilesLastRevision(report));
            Assert.Equal(Dir + @"\Bericht_R5.pdf", Files.GetNextRevisionFileName(Path.Combine(Dir, "Bericht_R1.pdf")));
            Assert.Throws<System.ArgumentException>(() => Files.GetFilesLastRevision(""));
        }
    }
}
