using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Timers;
using Microsoft.Win32;

namespace ProDeletor
{
    /// <summary>
    /// Reads the control file that the registry names and lets the Controller check its tasks
    /// once a minute.
    /// </summary>
    class ProDeletorService : ServiceBase
    {
        private EventLogWriter eventLogWriter;
        private Controller controller;
        private Timer timer;

        public ProDeletorService()
        {
            ServiceName = "ProDeletor";
            timer = new Timer(60000);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        protected override void OnStart(string[] args)
        {
            eventLogWriter = new EventLogWriter();
            try
            {
                // The window writes the plan to this path and restarts the service, so the plan is
                // read again on every start.
                RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                    Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                RegistryKey regsoftware = localKey.OpenSubKey(@"SOFTWARE\ProDeletor");
                controller = new Controller(regsoftware.GetValue("ControlFile").ToString());
                controller.readControlFile();
                timer.Start();
            }
            catch (Exception ex)
            {
                eventLogWriter.writeLogEntry("Cannot read control file: " + ex.Message, EventLogEntryType.Error);
            }
            eventLogWriter.writeLogEntry("ProDeletor service started", EventLogEntryType.Information);
        }

        protected override void OnStop()
        {
            timer.Stop();
            eventLogWriter.writeLogEntry("ProDeletor service stopped", EventLogEntryType.Information);
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            controller.checkTasks();
        }
    }
}
