/*
 * Starts the update window: enables visual styles and runs frmUpdate with the command-line
 * arguments, returning once it closes.
 */
using System;
using System.Windows.Forms;
using InsideBankC.App.Updater;
namespace ValnoTro
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmUpdate(args));
        }
    }
}
