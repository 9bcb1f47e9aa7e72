// Stand-in for the handheld's hardware: battery, GPRS signal and barcode scanner (the printer
// port and the Windows CE taskbar need none here). Two text files beside the program stand for it:
//   device.txt  power and signal, read at each poll, so a person can edit it while the program
//               runs: "battery=<0-100 percent>", "ac=<1 on charger, 0 not>", "signal=<0 no link,
//               1-5 GPRS level>"; written with battery=100, ac=0, signal=5 when missing.
//   scan.txt    the scanner: each trigger press (F20) takes the first line off this file; no line
//               left, or the scanner powered off, reads nothing. A PC keyboard has no F20 that
//               Mono passes on, so F12 stands for the trigger button (TriggerKeyValue).
using System;
using System.Collections.Generic;
using System.IO;

namespace Zenbenia.Device
{
    public static class DeviceStandIn
    {
        private static bool scannerOn;
        // Last values read, kept when the file is missing a line or is being rewritten.
        private static int battery = 100;
        private static int ac = 0;
        private static int signal = 5;

        /// <summary>The PC key (F12) that stands for the scanner's trigger button.</summary>
        public const int TriggerKeyValue = 0x7B;

        /// <summary>The folder of the two files: the program's own.</summary>
        public static string Folder
        {
            get { return Path.GetDirectoryName(typeof(DeviceStandIn).Assembly.Location); }
        }

        public static string PowerFile
        {
            get { return Path.Combine(Folder, "device.txt"); }
        }

        public static string ScanFile
        {
            get { return Path.Combine(Folder, "scan.txt"); }
        }

        /// <summary>Battery charge in percent, 0 to 100.</summary>
        public static int BatteryPercent
        {
            get { return Math.Max(0, Math.Min(100, ReadValue("battery", ref battery))); }
        }

        public static bool OnAC
        {
            get { return ReadValue("ac", ref ac) != 0; }
        }

        /// <summary>GPRS signal level, 0 (no link) to 5.</summary>
        public static int SignalLevel
        {
            get { return Math.Max(0, Math.Min(5, ReadValue("signal", ref signal))); }
        }

        public static bool ScannerOn
        {
            get { return scannerOn; }
            set { scannerOn = value; }
        }

        /// <summary>One trigger press: the first line of scan.txt, taken off the file.</summary>
        public static string Scan()
        {
            if (!scannerOn || !File.Exists(ScanFile))
                return string.Empty;
            List<string> lines = new List<string>(File.ReadAllLines(ScanFile));
            while (lines.Count > 0 && lines[0].Trim().Length == 0)
                lines.RemoveAt(0);
            if (lines.Count == 0)
                return string.Empty;
            string code = lines[0].Trim();
            lines.RemoveAt(0);
            File.WriteAllLines(ScanFile, lines.ToArray());
            return code;
        }

        private static int ReadValue(string key, ref int last)
        {
            if (!File.Exists(PowerFile))
            {
                battery = 100;
                ac = 0;
                signal = 5;
                File.WriteAllLines(PowerFile, new string[] { "battery=100", "ac=0", "signal=5" });
                return last;
            }
            string[] lines;
            try
            {
                lines = File.ReadAllLines(PowerFile);
            }
            catch (IOException)
            {
                // Being written by the person editing it: the next poll reads it again.
                return last;
            }
            foreach (string line in lines)
            {
                string[] parts = line.Split('=');
                int value;
                if (parts.Length == 2 && parts[0].Trim().ToLower() == key && int.TryParse(parts[1].Trim(), out value))
                    last = value;
            }
            return last;
        }
    }
}
