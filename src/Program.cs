/*
 * Entry point on an STA thread: enables visual styles, keeps GDI text rendering as the default,
 * then runs the main form's message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace Match
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Pulsar2());
        }
    }
}
