/*
 * Entry point: enables visual styles, turns off compatible text rendering, and runs MainForm's
 * message loop on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace OblivionMap
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
