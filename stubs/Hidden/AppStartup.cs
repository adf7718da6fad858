// Stand-in for the hidden runtime's start-up hook: it reproduces nothing of it.
namespace App.SharedInstances
{
    internal static class AppStartup
    {
        internal static void Initialize()
        {
        }
    }
}
