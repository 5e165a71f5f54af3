using System;
using System.Collections.Generic;
using System.Management;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace oblaDor
{
    public class WinProcesses
    {
        public struct KillProcessesResult
        {
            public int ProcessesFound;
            public int ProcessesKilled;
            public bool Complete;
        }

        public WinProcesses() { }

        public static KillProcessesResult KillProcesses(string ProcessName)
        {
            return KillProcesses(ProcessName, "");
        }

        public static KillProcessesResult KillProcesses(string ProcessName, string UserName)
        {
            ProcessName = ProcessName.ToLower();
            UserName = Strings.GetNativeWindowsUserName(UserName).ToLower();
            int KilledProcessesCount = 0;
            int FoundProcessesCount = 0;
            bool Failed = false;
            int Runde = 0;
            bool RunAgain = true;
            while (RunAgain)
            {
                RunAgain = false;
                bool Weiter = true;
                Process[] AllProcesses = Process.GetProcesses();
                if (AllProcesses == null || AllProcesses.Count() == 0)
                {
                    Failed = true;
                    Weiter = false;
                }
                List<Process> FoundProcesses = null;
                if (Weiter)
                {
                    FoundProcesses = AllProcesses.Where(e => e.ProcessName.ToLower().Contains(ProcessName)).ToList();
                    if (FoundProcesses == null || FoundProcesses.Count == 0)
                    {
                        Failed = true;
                        Weiter = false;
                    }
                }
                if (Weiter)
                {
                    bool Killed = false;
                    foreach (Process Prozess in FoundProcesses)
                    {
                        bool KillIt = true;
                        if (UserName != "" && GetProcessUser(Prozess.Id).ToLower() != UserName) { KillIt = false; }
                        if (KillIt)
                        {
                            if (Runde == 0) { FoundProcessesCount += 1; }
                            try
                            {
                                Prozess.Kill();
                                KilledProcessesCount += 1;
                                Killed = true;
                                Thread.Sleep(1000);
                            } catch (Exception ex) { }
                        }
                    }
                    if (!Killed) { Failed = true; }
                }
                if (Runde >= 9) { RunAgain = false; }
                if (!Failed) { RunAgain = true; }
                Runde += 1;
            }
            return new KillProcessesResult {ProcessesFound = FoundProcessesCount, ProcessesKilled = KilledProcessesCount, Complete = Failed};
        }

        private static string GetProcessUser(int ProcessID)
        {
            string Besitzer = "";
            ObjectQuery Q = new ObjectQuery("Select * From Win32_Process where Handle='" + ProcessID.ToString() + "'");
            ManagementObjectSearcher S = new ManagementObjectSearcher(Q);
            ManagementObjectCollection C = S.Get();
            if (C != null && C.Count > 0)
            {
                foreach (ManagementObject oMgmt in S.Get())
                {
                    String[] sArgs = new string[2]; //0=User,1=Domain
                    oMgmt.InvokeMethod("GetOwner", sArgs);
                    if (sArgs[0] != null)
                    {
                        Besitzer = sArgs[0].ToString();
                        if (Besitzer.Length > 0) { break; }
                    }
                }
            }
            return Besitzer;
        }
    }
}
