// Stand-in for Windows Script Host's WshShell.CreateShortcut: Save() writes the shortcut's fields
// to the named file as plain text, one Name=value line each.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public IWshShortcut CreateShortcut(string path)
        {
            return new IWshShortcut(path);
        }
    }

    public class IWshShortcut
    {
        private readonly string path;

        public IWshShortcut(string path)
        {
            this.path = path;
        }

        public string TargetPath { get; set; }
        public string Description { get; set; }
        public string Arguments { get; set; }
        public string Hotkey { get; set; }
        public string WorkingDirectory { get; set; }

        public void Save()
        {
            // Writes text lines; real WSH saves a binary .lnk shortcut.
            File.WriteAllLines(path, new[] { "TargetPath=" + TargetPath, "Description=" + Description,
                "Arguments=" + Arguments, "Hotkey=" + Hotkey, "WorkingDirectory=" + WorkingDirectory });
        }
    }
}
