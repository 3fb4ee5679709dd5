// Stand-in for the Windows service control manager, which Mono does not implement on Linux (its
// ServiceController throws NotImplementedException). Only the members that ProDeletorGUI.cs calls.
// It controls the service as mono-service runs it: the service is Running while the lock file
// /tmp/<name>.lock names a live process; Start runs mono-service on <name>.exe beside the running
// program, and Stop sends that process SIGTERM.
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public class ServiceController
    {
        private string serviceName;
        private ServiceControllerStatus status;

        public ServiceController(string name)
        {
            serviceName = name;
            Refresh();
        }

        /// <summary>
        /// Like the real one, the value holds until Refresh.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get { return status; }
        }

        private string LockFile
        {
            get { return "/tmp/" + serviceName + ".lock"; }
        }

        public void Refresh()
        {
            status = processId() > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
        }

        public void Start()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, serviceName + ".exe");
            if (!File.Exists(exe))
            {
                throw new InvalidOperationException("Cannot start service " + serviceName + ": " + exe + " not found.");
            }
            // mono-service won't start while the lock file exists, even one that a service which
            // failed or was killed left behind.
            if (processId() == 0)
            {
                File.Delete(LockFile);
            }
            // mono-service sends the service to the background and returns at once.
            Process.Start(new ProcessStartInfo("mono-service", "-l:" + LockFile + " " + exe) { UseShellExecute = false }).WaitForExit();
        }

        public void Stop()
        {
            int id = processId();
            if (id == 0)
            {
                throw new InvalidOperationException("Service " + serviceName + " is not running.");
            }
            Process.Start(new ProcessStartInfo("kill", "-TERM " + id) { UseShellExecute = false }).WaitForExit();
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.Now + timeout;
            Refresh();
            while (status != desiredStatus)
            {
                if (DateTime.Now > end)
                {
                    throw new System.ServiceProcess.TimeoutException("Service " + serviceName + " did not reach " + desiredStatus + ".");
                }
                Thread.Sleep(250);
                Refresh();
            }
        }

        /// <summary>
        /// The process id that the lock file names, or 0 when there is no lock file or no such
        /// process.
        /// </summary>
        private int processId()
        {
            try
            {
                int id = int.Parse(File.ReadAllText(LockFile).Trim());
                return Process.GetProcessById(id).HasExited ? 0 : id;
            }
            catch
            {
                return 0;
            }
        }
    }
}
