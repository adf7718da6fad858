namespace App.SharedInstances
{
    internal static class SingletonHolder046
    {
        internal static void Invoke(Impinj.OctaneSdk.ImpinjReader reader, ushort port, bool state)
        {
            reader.SetGpo(port, state);
        }
    }
}
