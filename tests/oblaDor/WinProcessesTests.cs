using System;
using System.Diagnostics;
using System.IO;
using oblaDor;
using Xunit;

namespace Tests.OblaDor
{
    /// <summary>KillProcesses beendet nur Prozesse, deren Name den gesuchten enthält.</summary>
    public class WinProcessesTests : OblaDorTest
    {
        private Process StartSleep(string name)
        {
            string program = Path.Combine(Dir, name);
            File.Copy("/bin/sleep", program);
            return Process.Start(program, "60");
        }

        [Fact]
        public void KillProcesses_EndsOnlyTheNamedProcess()
        {
            string id = Guid.NewGuid().ToString("N");
            Process victim = StartSleep("obladorkill" + id);
            Process other = StartSleep("obladorkeep" + id);
            try
            {
                WinProcesses.KillProcessesResult result = WinProcesses.KillProcesses("OblaDorKill" + id);
                Assert.Equal(1, result.ProcessesFound);
                Assert.Equal(1, result.ProcessesKilled);
                Assert.True(victim.WaitForExit(5000));
                Assert.False(other.HasExited);
                Assert.Equal(0, WinProcesses.KillProcesses("obladorkill" + id).ProcessesFound);
            }
            finally
            {
                if (!other.HasExited) other.Kill();
                if (!victim.HasExited) victim.Kill();
                other.WaitForExit(5000);
            }
        }
    }
}
