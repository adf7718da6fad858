// Stand-in for the RFID reader device and its SDK. Connect refuses an empty address and
// otherwise only marks the reader connected; Disconnect clears it; settings, sequences and
// outputs are kept as given. No reader answers it, so it reports no tags and no tag operations.
using System;
using System.Collections.Generic;

namespace Impinj.OctaneSdk
{
    public class ImpinjReader
    {
        public delegate void GpiChangedHandler(ImpinjReader sender, GpiEvent e);
        public delegate void TagOpCompleteHandler(ImpinjReader reader, TagOpReport results);
        public delegate void TagsReportedHandler(ImpinjReader reader, TagReport report);

#pragma warning disable 0067 // raised only by a real reader
        public event GpiChangedHandler GpiChanged;
        public event TagOpCompleteHandler TagOpComplete;
        public event TagsReportedHandler TagsReported;
#pragma warning restore 0067

        private Settings appliedSettings = new Settings();
        private readonly List<TagOpSequence> sequences = new List<TagOpSequence>();
        private readonly Dictionary<ushort, bool> outputs = new Dictionary<ushort, bool>();

        public bool IsConnected { get; private set; }

        public void Connect(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                throw new ArgumentException("No reader address is given.", "address");
            }
            IsConnected = true;
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void SetFactoryDefault()
        {
            appliedSettings = new Settings();
            sequences.Clear();
        }

        public Settings QueryDefaultSettings()
        {
            return new Settings();
        }

        public void ApplySettings(Settings settings)
        {
            appliedSettings = settings;
        }

        public void AddTagOpSequence(TagOpSequence sequence)
        {
            sequences.Add(sequence);
        }

        public void SetGpo(ushort port, bool state)
        {
            outputs[port] = state;
        }
    }
}
