namespace App.SharedInstances
{
    internal static class ReaderModeApplier
    {
        internal static void Invoke(Impinj.OctaneSdk.Settings settings, ushort session)
        {
            settings.Session = session;
        }
    }
}
