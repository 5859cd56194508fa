/*
 * Reads appSettings, splits Exceptions on semicolons and drops empty entries ("a;;b" gives a and
 * b), then hands the parsed settings to init before MainWindow is built, since its constructor
 * reads AppList.Config. A missing key or unparsable value throws before any window appears.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;

namespace Startup
{
    static class Program
    {
        // Start the program with the settings of Screen Extender.exe.config
        [STAThread]
        static void Main()
        {
            var settings = ConfigurationManager.AppSettings;
            init start = new init(new List<string>(settings["Exceptions"].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)));
            start.setEnvironmentVariables(settings["Color"], int.Parse(settings["Displays"]), bool.Parse(settings["TopMost"]),
                double.Parse(settings["Left"]), double.Parse(settings["Top"]), bool.Parse(settings["Startup"]));
            Application.Run(new MainWindow());
        }
    }
}
