namespace App.SharedInstances
{
    internal static class SingletonHolder0822
    {
        internal static ushort GetAntennaPort(Impinj.OctaneSdk.Tag tag)
        {
            return tag.AntennaPortNumber;
        }
    }
}
