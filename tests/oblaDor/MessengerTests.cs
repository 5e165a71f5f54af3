using System.IO;
using System.Linq;
using Microsoft.VisualBasic;
using oblaDor;
using Tests.Common;
using Xunit;

namespace Tests.OblaDor
{
    /// <summary>der Messenger mit einer Meldungsdatei, wie das Programm sie lädt.</summary>
    public class MessengerTests : OblaDorTest
    {
        private readonly Messenger _messenger = new Messenger(StandIn.DataFile("oblaDorMessages.xml"));

        [Fact]
        public void MessageTextFillsArguments()
        {
            Message message = _messenger[1];
            Assert.Equal("Die Datei a.xml konnte nicht gelesen werden (gesperrt). Erneut versuchen?", message.Text("a.xml", "gesperrt"));
            Assert.Equal("Datenbank", message.Title);
            Assert.Equal(MsgBoxStyle.YesNo, message.Buttons);
            Assert.Equal(MsgBoxStyle.Exclamation, message.Symbol);
            Assert.Equal(MsgBoxStyle.DefaultButton2, message.DefaultButton);
            Assert.Equal(Message.MessageProtoColType.ProtError, message.ProtoColType);
            Assert.Equal(new[] { "RETRY", "SKIP" }, message.ActionTags.Select(t => t.Command));
            Assert.Equal("Datei übergehen", message.ActionTags[1].Description);
            Assert.Empty(_messenger[2].ActionTags);
            Assert.Equal(MsgBoxStyle.OkOnly, _messenger[2].Buttons);
        }

        [Fact]
        public void UnknownMessageThrows()
        {
            Assert.Equal("Message mit ID 99 nicht gefunden!", Assert.Throws<System.ArgumentException>(() => _messenger[99]).Message);
            Assert.Throws<FileNotFoundException>(() => new Messenger(Path.Combine(Dir, "fehlt.xml")));
        }

        [Fact]
        public void ShowAsksTheUser()
        {
            string title = null;
            using (Answer(f => f.Text.StartsWith("Datenbank"), f => { title = f.Text; f.DialogResult = System.Windows.Forms.DialogResult.No; }))
            {
                Assert.Equal(MsgBoxResult.No, _messenger[1].Show("a.xml", "gesperrt"));
            }
            Assert.Equal("Datenbank - Nr.:1", title);
        }
    }
}
