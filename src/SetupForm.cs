/*
 * Setup window: downloads the full or lite package from App.config's PackageUrl and unpacks it into
 * the install folder, logging each step; in silent mode it installs once shown, then closes.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;

namespace NortaNix
{
    internal class SetupForm : Form
    {
        /// <summary>
        /// Holds the install folder; Install reads it at each step, so an edit made before clicking
        /// takes effect.
        /// </summary>
        private readonly TextBox dir = new TextBox { Width = 280 };
        private readonly Label status = new Label { Top = 60, Width = 280 };

        public SetupForm()
        {
            Text = "NortaNix Setup";
            // A non-empty SilentDir wins; otherwise the folder is NortaNix under the user's local
            // application data.
            dir.Text = Program.SilentDir != "" ? Program.SilentDir
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NortaNix");
            var install = new Button { Text = "Install", Top = 30 };
            install.Click += (s, e) => Install();
            AcceptButton = install;
            Controls.AddRange(new Control[] { dir, install, status });
            // In silent mode the install runs once the window appears, with the status label
            // visible, and the form then closes even on failure, because Install catches its own
            // exceptions.
            if (Program.Silent) Shown += (s, e) => { Install(); Close(); };
        }

        private void Log(string line)
        {
            status.Text = line;
            // An empty LogFile turns file logging off; lines are appended, so earlier runs stay in
            // the file.
            if (Program.LogFile != "") File.AppendAllText(Program.LogFile, line + Environment.NewLine);
        }

        private void Install()
        {
            try
            {
                // The setting is joined as is, so it must end with the separator that comes before
                // the zip name.
                var url = ConfigurationManager.AppSettings["PackageUrl"] + (Program.ForceFull ? "full.zip" : "lite.zip");
                Log("Downloading " + url);
                byte[] data;
                // The whole package is held in memory before anything is written.
                using (var web = new WebClient()) data = web.DownloadData(url);
                Log("Unpacking into " + dir.Text);
                Directory.CreateDirectory(dir.Text);
                using (var zip = new ZipArchive(new MemoryStream(data)))
                    foreach (var entry in zip.Entries)
                    {
                        var path = Path.Combine(dir.Text, entry.FullName);
                        // Entry names can include nested folders, so each parent folder is created
                        // first.
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        // Entries with an empty Name are folder entries and get only their
                        // directory; files already on disk are overwritten.
                        if (entry.Name != "") entry.ExtractToFile(path, true);
                    }
                Log("Installed");
            }
            catch (Exception ex) { try { Log("Failed: " + ex.Message); } catch { } }
        }
    }
}
