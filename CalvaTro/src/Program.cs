using System;
using System.Windows.Forms;

namespace CalvaTro
{
    static class Program
    {
        /// <summary>
        /// Scanner.exe [App] [Recording]: App is a WhichAppIsRunning name (case ignored); without it DataGlobals.ThisApp's
        /// default runs. Recording is the file that NetPlayer and DataPlayer play.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            WhichAppIsRunning eApp = DataGlobals.ThisApp;
            if (args.Length > 0 && !Enum.TryParse(args[0], true, out eApp))
            {
                Console.Error.WriteLine("Unknown app '" + args[0] + "'. Apps: " + String.Join(", ", Enum.GetNames(typeof(WhichAppIsRunning))));
                return 1;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ScannerForm(eApp, (args.Length > 1) ? args[1] : null));
            return 0;
        }
    }
}
