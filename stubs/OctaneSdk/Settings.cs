// Stand-in for the reader SDK's settings: plain values that the program sets and the reader keeps.
using System.Collections.Generic;

namespace Impinj.OctaneSdk
{
    // The program sets these from its stored numbers, so no member is named here.
    public enum ReaderMode
    {
    }

    public enum ReportMode
    {
    }

    public class Settings
    {
        public AntennaConfigGroup Antennas { get; } = new AntennaConfigGroup();
        public ReportConfig Report { get; } = new ReportConfig();
        public ushort Session { get; set; }
        public ReaderMode ReaderMode { get; set; }
    }

    public class ReportConfig
    {
        public bool IncludeAntennaPortNumber { get; set; }
        public bool IncludePeakRssi { get; set; }
        public ReportMode Mode { get; set; }
    }

    public class AntennaConfig
    {
        public bool IsEnabled { get; set; } = true;
        public double TxPowerInDbm { get; set; }
        public double RxSensitivityInDbm { get; set; }
    }

    public class AntennaConfigGroup
    {
        private readonly Dictionary<ushort, AntennaConfig> antennas = new Dictionary<ushort, AntennaConfig>();

        public void DisableAll()
        {
            foreach (AntennaConfig antenna in antennas.Values)
            {
                antenna.IsEnabled = false;
            }
        }

        /// <summary>Gives the antenna on that port, set up the first time it is asked for.</summary>
        public AntennaConfig GetAntenna(ushort port)
        {
            AntennaConfig antenna;
            if (!antennas.TryGetValue(port, out antenna))
            {
                antenna = new AntennaConfig();
                antennas[port] = antenna;
            }
            return antenna;
        }
    }
}
