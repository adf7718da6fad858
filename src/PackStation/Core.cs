namespace PackStation
{
    public static class Core
    {
        /// <summary>The program assembly's version, as the title bar shows it.</summary>
        public static string GetVersion()
        {
            return typeof(Core).Assembly.GetName().Version.ToString();
        }
    }
}
