using System;
using System.Net;
using System.Net.Sockets;
using Tests.Common;
using Xunit;

namespace Tests.Web
{
    /// <summary>
    /// oblaDor.DateTime.GetNISTTime gegen den Stand-in stubs/nist_daytime.py. Die NIST-Hostnamen zeigen während des
    /// Testlaufs per /etc/hosts auf 127.0.0.1 (.ci/run trägt sie ein und nimmt sie danach wieder heraus).
    /// </summary>
    public sealed class NISTTimeTests
    {
        private static readonly string[] NISTHosts = { "time-a.nist.gov", "time-b.nist.gov", "time.nist.gov", "utcnist.colorado.edu", "nist1.datum.com" };

        public NISTTimeTests()
        {
            foreach (string host in NISTHosts)
            {
                IPAddress[] addresses;
                try { addresses = Dns.GetHostAddresses(host); } catch (SocketException) { addresses = new IPAddress[0]; }
                Assert.True(Array.Exists(addresses, IPAddress.IsLoopback), host + " muss in /etc/hosts auf 127.0.0.1 zeigen (siehe .ci/run)");
            }
        }

        [Fact]
        public void GetNISTTimeReturnsTheServerTimeAsLocalTime()
        {
            using (var nist = new StandIn("nist_daytime.py"))
            {
                DateTime before = DateTime.Now.AddSeconds(-1); // der Server liefert volle Sekunden
                DateTime time = oblaDor.DateTime.GetNISTTime(nist.Port, 5000);

                Assert.InRange(time, before, DateTime.Now);
                Assert.Equal(DateTimeKind.Local, time.Kind);
            }
        }

        [Fact]
        public void GetNISTTimeThrowsWhenTheServerHealthIsNotZero()
        {
            using (var nist = new StandIn("nist_daytime.py", "1"))
            {
                var ex = Assert.Throws<ApplicationException>(() => oblaDor.DateTime.GetNISTTime(nist.Port, 5000));

                Assert.StartsWith("Zeit konnte nicht abgerufen werden.", ex.Message);
                Assert.Contains("Fehler bei Abfrage von Server: time-a.nist.gov\r\nHealthkennzeichen <> 0", ex.Message);
            }
        }
    }
}
