/*
 * Sets process-wide TLS options, parses install switches into static fields, then runs the setup
 * window, fully transparent in silent mode.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace NortaNix
{
    internal static class Program
    {
        // ============ silent install flags ============
        internal static bool ForceFull = true;
        internal static bool Silent = false;
        /// <summary>
        /// Stays empty when no /dir= switch is given.
        /// </summary>
        internal static string SilentDir = "";
        internal static string LogFile = "";

        [STAThread]
        private static void Main(string[] args)
        {
            // If the runtime rejects the combined flags, the catch falls back to TLS 1.2 alone.
            try { ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13; }  // TLS 1.2/1.3, modern IIS rejects old
            catch { ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12; }
            ServicePointManager.Expect100Continue = false;

            // parse args
            foreach (var a in args)
            {
                // Matching ignores case, unknown switches are skipped, and a repeated /dir= or
                // /log= keeps its last value after the five-character prefix and surrounding
                // quotes are removed.
                if (a.Equals("/silent", StringComparison.OrdinalIgnoreCase) || a.Equals("/s", StringComparison.OrdinalIgnoreCase)) Silent = true;
                else if (a.Equals("/lite", StringComparison.OrdinalIgnoreCase) || a.Equals("/cpu", StringComparison.OrdinalIgnoreCase)) ForceFull = false;
                else if (a.StartsWith("/dir=", StringComparison.OrdinalIgnoreCase)) SilentDir = a.Substring(5).Trim('"');
                else if (a.StartsWith("/log=", StringComparison.OrdinalIgnoreCase)) LogFile = a.Substring(5).Trim('"');
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var form = new SetupForm();
            // Zero opacity keeps the form and its message loop running while nothing shows on
            // screen.
            if (Silent) form.Opacity = 0;
            Application.Run(form);
        }
    }
}
