/*
 * Enables visual styles, sets the text rendering default, then runs the task manager form until it
 * is closed.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace ProDeletorGUI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ProDeletorGUI());
        }
    }

}
