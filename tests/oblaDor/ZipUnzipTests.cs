using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using oblaDor;
using Xunit;

namespace Tests.OblaDor
{
    /// <summary>ZipUnzip mit Dateien, Streams und der Passwortabfrage.</summary>
    public class ZipUnzipTests : OblaDorTest
    {
        private string Write(string name, string text)
        {
            string file = Path.Combine(Dir, name);
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void ZipDeletesSourcesAndUnzipRestoresThem()
        {
            string zip = Path.Combine(Dir, "Archiv.zip");
            ZipUnzip.Zip(zip, new[] { Write("a.txt", "Anton"), Write("b.txt", "Berta") });
            Assert.False(File.Exists(Path.Combine(Dir, "a.txt")));
            Assert.True(ZipUnzip.IsZipfile(zip));
            Assert.False(ZipUnzip.IsZipfile(Write("kein.zip", "Text")));

            Assert.Equal(new[] { Dir + @"\a.txt", Dir + @"\b.txt" }, ZipUnzip.Unzip(zip));
            Assert.Equal("Berta", File.ReadAllText(Path.Combine(Dir, "b.txt")));

            File.WriteAllText(Path.Combine(Dir, "a.txt"), "neu");
            string[] kept = ZipUnzip.Unzip(zip, "", false); // vorhandene Dateien bleiben, das Entpackte bekommt eine Nummer
            Assert.Equal(Dir + @"\a_2.txt", kept[0]);
            Assert.Equal("neu", File.ReadAllText(Path.Combine(Dir, "a.txt")));
            Assert.Equal("Anton", File.ReadAllText(Path.Combine(Dir, "a_2.txt")));
        }

        [Fact]
        public void Streams()
        {
            var zipped = new MemoryStream();
            ZipUnzip.Zip(new MemoryStream(Encoding.UTF8.GetBytes("Inhalt")), zipped);
            zipped.Position = 0;
            var unzipped = new MemoryStream();
            ZipUnzip.Unzip(zipped, unzipped);
            Assert.Equal("Inhalt", Encoding.UTF8.GetString(unzipped.ToArray()));
        }

        [Fact]
        public void EncryptedZipAsksForThePassword()
        {
            string zip = Path.Combine(Dir, "Geheim.zip");
            using (var stream = new ZipOutputStream(File.Create(zip)) { Password = "geheim" })
            {
                stream.PutNextEntry(new ZipEntry("c.txt"));
                byte[] text = Encoding.UTF8.GetBytes("Cäsar");
                stream.Write(text, 0, text.Length);
            }
            using (Answer(f => f is dlgGetPassword, f => Type(f, "txtPassword", "geheim", "btnOK")))
            {
                Assert.Equal(new[] { Dir + @"\c.txt" }, ZipUnzip.Unzip(zip));
            }
            Assert.Equal("Cäsar", File.ReadAllText(Path.Combine(Dir, "c.txt")));

            File.Delete(Path.Combine(Dir, "c.txt"));
            using (Answer(f => f is dlgGetPassword, f => Type(f, "txtPassword", "geheim", "btnCancel")))
            {
                Assert.Null(ZipUnzip.Unzip(zip));
            }
            Assert.False(File.Exists(Path.Combine(Dir, "c.txt")));
        }
    }
}
