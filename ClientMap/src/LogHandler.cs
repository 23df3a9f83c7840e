using System;
using System.Text;

namespace ClientMap
{
    /// <summary>
    /// Hands log lines to the host's logger as ANSI bytes and their length. Lines logged while no
    /// logger is set are dropped.
    /// </summary>
    internal static class LogHandler
    {
        private static TExternalLogger FLogger;

        public static void SetLogger(TExternalLogger ALogger)
        {
            FLogger = ALogger;
        }

        public static void Log(string AText)
        {
            TExternalLogger Logger = FLogger;
            if (Logger == null)
                return;
            byte[] b = Encoding.Default.GetBytes(AText);
            Logger(b, b.Length);
        }
    }
}
