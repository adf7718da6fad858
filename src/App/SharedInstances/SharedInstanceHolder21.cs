namespace App.SharedInstances
{
    internal static class SharedInstanceHolder21
    {
        internal static void Invoke(Impinj.OctaneSdk.TargetTag target, string data)
        {
            target.Data = data;
        }
    }
}
