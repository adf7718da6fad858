/*
 * Entry point: it runs AppStartup.Initialize before any Windows Forms setup, sets the
 * text-rendering default from the value at offset 4664, then runs MainWindowForm.
 */
using System;
using System.Windows.Forms;
using PackStation;

namespace App.SharedInstances
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            AppStartup.Initialize();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(EmbeddedData.ReadInt32(4664) != 0);
            Application.Run(new MainWindowForm());
        }
    }
}
