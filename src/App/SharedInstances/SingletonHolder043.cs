namespace App.SharedInstances
{
    internal static class SingletonHolder043
    {
        internal static System.Collections.IEnumerator GetTagEnumerator(Impinj.OctaneSdk.TagOpReport report)
        {
            return report.Results.GetEnumerator();
        }
    }
}
