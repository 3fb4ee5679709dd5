/*
 * Edits a plan of file-deletion tasks and manages the Windows service named "ProDeletor". A plan
 * is read from and written to XML through TaskList, and the task names are shown in listBox1. The
 * invariant everything depends on is that listBox1 item i is taskList.taskList[i], because the
 * list box is always rebuilt from taskList in order. Selecting a task copies its fields into the
 * single taskSettings object shown in the PropertyGrid, and every grid edit copies them back.
 * Export reads the production file path from the registry, stops the service, writes the plan and
 * starts the service again, while a timer polls the service status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Threading;
using System.Security.Permissions;


namespace ProDeletorGUI
{
    public partial class ProDeletorGUI : Form
    {
        /// <summary>
        /// One object bound to the grid and reused for every task; each selection overwrites its
        /// fields, so it never holds more than one task's values.
        /// </summary>
        private TaskSettings taskSettings;
        /// <summary>
        /// The plan being edited; its list order must match the list box order.
        /// </summary>
        private TaskList taskList;
        /// <summary>
        /// Shared by the timer, the start/stop buttons and export, so all of them see the same
        /// service.
        /// </summary>
        private ServiceController sc;
        /// <summary>
        /// Set from the registry on each export rather than chosen by the user.
        /// </summary>
        private string controlFile;

        public ProDeletorGUI()
        {
            InitializeComponent();
        }

        private void ProDeletorGUI_Load(object sender, EventArgs e)
        {
            sc = new ServiceController("ProDeletor");
            SetDisplay(sc);
            taskList = new TaskList();
            taskSettings = new TaskSettings();
            // Stays disabled until a task is selected, so nothing is edited without a row behind
            // it.
            propertyGrid1.Enabled = false;
            // Polls every 2000 ms so the status text and buttons follow changes made outside this
            // window.
            timer1.Interval = 2000;
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Enabled = true;
            timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            SetDisplay(sc);
        }

        /// <summary>
        /// Replaces the whole plan with the file's contents. Setting SelectedIndex to 0 raises
        /// SelectedIndexChanged, which loads the first task into the new taskSettings and binds it
        /// to the grid; an empty file leaves the grid disabled.
        /// </summary>
        private void openControlFile(string fileName)
        {
            // Cleared before taskList is replaced; the index change this raises is -1, so the
            // handler returns without touching the old list.
            listBox1.Items.Clear();
            taskList = new TaskList();
            taskList.readControlFile(fileName);
            taskSettings = new TaskSettings();
            foreach (Task task in taskList.taskList)
            {
                listBox1.Items.Add(task.Name);
            }
            if (listBox1.Items.Count > 0)
            {
                listBox1.SelectedIndex = 0;
                propertyGrid1.Enabled = true;
            }
            else
            {
                propertyGrid1.Enabled = false;
            }
        }

        /// <summary>
        /// Refresh is needed because ServiceController caches Status. Only Running and Stopped
        /// change the display; a pending state such as StartPending keeps the previous text and
        /// buttons until a later tick.
        /// </summary>
        private void SetDisplay(ServiceController sc)
        {
            sc.Refresh();
            if (sc.Status == ServiceControllerStatus.Running)
            {
                serviceStatus.Text = "ProDeletor service running";
                startService.Enabled = false;
                stopService.Enabled = true;
            }
            if (sc.Status == ServiceControllerStatus.Stopped)
            {
                serviceStatus.Text = "ProDeletor service is stopped";
                startService.Enabled = true;
                stopService.Enabled = false;
            }
        }


        /// <summary>
        /// Defaults mean a new task has a mode, trigger and mask before the user edits it. It is
        /// appended at the end, so index Count - 1 in the list box is its index in taskList;
        /// selecting it loads it into the grid.
        /// </summary>
        private void newTask_Click(object sender, EventArgs e)
        {
            Task task = new Task();
            task.Mode = "Last accessed";
            task.TriggerMode = "Daily";
            task.Name = "New task";
            task.FileMask = "*.*";
            taskList.taskList.Add(task);
            listBox1.Items.Add(task.Name);
            listBox1.SelectedIndex = listBox1.Items.Count - 1;
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = listBox1.SelectedIndex;
            // Clearing the list raises this with index -1, when no task is selected.
            if (i < 0) return;
            // Copied field by field; some names differ between the two types (KeepHours to
            // KeepHour, EmptyFolder to DeleteEmptyFolders), so a new field must be added here and
            // in propertyGrid1_PropertyValueChanged.
            taskSettings.Name = taskList.taskList[i].Name;
            taskSettings.Logging = taskList.taskList[i].Logging;
            taskSettings.LogPath = taskList.taskList[i].LogPath;
            taskSettings.KeepMinutes = taskList.taskList[i].KeepMinutes;
            taskSettings.KeepHour = taskList.taskList[i].KeepHours;
            taskSettings.KeepDays = taskList.taskList[i].KeepDays;
            taskSettings.Hour = taskList.taskList[i].Hour;
            taskSettings.Folder = taskList.taskList[i].Folder;
            taskSettings.FileMask = taskList.taskList[i].FileMask;
            taskSettings.Minute = taskList.taskList[i].Minute;
            taskSettings.Monday = taskList.taskList[i].Monday;
            taskSettings.Tuesday = taskList.taskList[i].Tuesday;
            taskSettings.Wednesday = taskList.taskList[i].Wednesday;
            taskSettings.Thursday = taskList.taskList[i].Thursday;
            taskSettings.Friday = taskList.taskList[i].Friday;
            taskSettings.Saturday = taskList.taskList[i].Saturday;
            taskSettings.Sunday = taskList.taskList[i].Sunday;
            taskSettings.TestMode = taskList.taskList[i].TestMode;
            taskSettings.Recursive = taskList.taskList[i].Recursive;
            taskSettings.DeleteEmptyFolders = taskList.taskList[i].EmptyFolder;
            taskSettings.Archive = taskList.taskList[i].Archive;
            taskSettings.ArchiveFolder = taskList.taskList[i].ArchiveFolder;
            taskSettings.Mode = taskList.taskList[i].Mode;
            taskSettings.TriggerMode = taskList.taskList[i].TriggerMode;
            // Re-assigning SelectedObject makes the grid show the values just copied.
            propertyGrid1.SelectedObject = taskSettings;
            propertyGrid1.Enabled = true;
        }

        /// <summary>
        /// Any single property change writes every field back to the selected Task. The list box is
        /// then rebuilt so a renamed task shows its new name; clearing raises the index -1 case,
        /// and restoring index i reloads taskSettings from the updated Task.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            int i = listBox1.SelectedIndex;
            taskList.taskList[i].Name = taskSettings.Name;
            taskList.taskList[i].EmptyFolder = taskSettings.DeleteEmptyFolders;
            taskList.taskList[i].Folder = taskSettings.Folder;
            taskList.taskList[i].FileMask = taskSettings.FileMask;
            taskList.taskList[i].Hour = taskSettings.Hour;
            taskList.taskList[i].KeepDays = taskSettings.KeepDays;
            taskList.taskList[i].KeepHours = taskSettings.KeepHour;
            taskList.taskList[i].KeepMinutes = taskSettings.KeepMinutes;
            taskList.taskList[i].Logging = taskSettings.Logging;
            taskList.taskList[i].LogPath = taskSettings.LogPath;
            taskList.taskList[i].ArchiveFolder = taskSettings.ArchiveFolder;
            taskList.taskList[i].Archive = taskSettings.Archive;
            taskList.taskList[i].Monday = taskSettings.Monday;
            taskList.taskList[i].Tuesday = taskSettings.Tuesday;
            taskList.taskList[i].Wednesday = taskSettings.Wednesday;
            taskList.taskList[i].Thursday = taskSettings.Thursday;
            taskList.taskList[i].Friday = taskSettings.Friday;
            taskList.taskList[i].Saturday = taskSettings.Saturday;
            taskList.taskList[i].Sunday = taskSettings.Sunday;
            taskList.taskList[i].Recursive = taskSettings.Recursive;
            taskList.taskList[i].TestMode = taskSettings.TestMode;
            taskList.taskList[i].Minute = taskSettings.Minute;
            taskList.taskList[i].Mode = taskSettings.Mode;
            taskList.taskList[i].TriggerMode = taskSettings.TriggerMode;
            listBox1.Items.Clear();   // refresh listbox
            foreach (Task task in taskList.taskList)
            {
                listBox1.Items.Add(task.Name);
            }
            listBox1.SelectedIndex = i;
        }

        private void removeTask_Click(object sender, EventArgs e)
        {
            //select task
            int i = listBox1.SelectedIndex;
            // With nothing selected the index is -1 and no task is removed; the list is still
            // rebuilt.
            if (i > -1)
            {
                taskList.taskList.Remove(taskList.taskList[i]); // remove selected task
            }
            listBox1.Items.Clear();                         // clear and refresh listbox
            foreach (Task task in taskList.taskList)
            {
                listBox1.Items.Add(task.Name);
            }
            // display
            if (listBox1.Items.Count > 0)
            {
                // After removal the selection moves to the first task, not to the neighbour of the
                // removed one.
                listBox1.SelectedIndex = 0;
            }
            else
            {
                // An empty plan leaves nothing to edit.
                propertyGrid1.Enabled = false;
            }
        }

        /// <summary>
        /// Refreshes the service status on demand, as the timer does.
        /// </summary>
        private void query_Click(object sender, EventArgs e)
        {
            SetDisplay(sc);
        }

        private void startService_Click(object sender, EventArgs e)
        {
            try
            {
                sc.Start();
                // WaitForStatus throws a timeout if the service is not running within 3 seconds,
                // which lands in the same error message as a failed start.
                sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(3));
            }
            catch
            {
                MessageBox.Show("Cannot start service, check your administrative privilege.", "ProDeletor Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs whether or not the start succeeded, so the buttons reflect the real state.
            SetDisplay(sc);
        }



        private void stopService_Click(object sender, EventArgs e)
        {
            try
            {
                sc.Stop();
                // Same pattern as starting: a stop that takes over 3 seconds is reported as a
                // failure.
                sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(3));
            }
            catch
            {
                MessageBox.Show("Cannot stop service, check your administrative privilege.", "ProDeletor Service", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            SetDisplay(sc);
        }

        private void savePlan_Click(object sender, EventArgs e)
        {
            saveFileDialog1.DefaultExt = ".xml";
            saveFileDialog1.FileName = "*.xml";
            saveFileDialog1.Filter = "ProDeletor XML-files(*.XML)|*.xml";
            DialogResult dr = saveFileDialog1.ShowDialog();
            // Cancelling the dialog leaves the plan unsaved and shows nothing.
            if (dr == DialogResult.OK)
            {
                string fileName = saveFileDialog1.FileName;
                try
                {
                    taskList.writeControlFile(fileName);
                }
                catch
                {
                    MessageBox.Show("Cannot save plan to " + fileName, "Save failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void openPlan_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = "*.xml";
            openFileDialog1.Filter = "ProDeletor XML-files(*.XML)|*.xml";
            DialogResult dr = openFileDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string fileName = openFileDialog1.FileName;
                // Only on OK; a cancelled dialog keeps the current plan.
                openControlFile(fileName);
            }
        }

        /// <summary>
        /// Drops all tasks; taskSettings still holds the last task's values, but the disabled grid
        /// cannot edit them.
        /// </summary>
        private void newPlan_Click(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
            taskList = new TaskList();
            propertyGrid1.Enabled = false;
        }

        /// <summary>
        /// Order matters: refuse an empty plan, validate, find the target path, stop the service,
        /// write the file, start the service.
        /// </summary>
        private void inProduction_Click(object sender, EventArgs e)
        {
            if (listBox1.Items.Count < 1) return;
            if (!validateTasks())   // check some fields
            { 
                return; 
            }
            try
            {
                // The registry view follows the OS bitness, so a 32-bit process on 64-bit Windows
                // reads the 64-bit hive. A missing key or value gives null and the resulting
                // exception is caught below.
                using (RegistryKey localKey = Microsoft.Win32.RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                    Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
                using (RegistryKey regsoftware = localKey.OpenSubKey(@"SOFTWARE\ProDeletor"))
                {
                    controlFile = regsoftware.GetValue("ControlFile").ToString();
                }
            }
            catch
            {
                MessageBox.Show(@"Cannot read registrykey 'HKLM/SOFTWARE/ProDeletor", "Registry read error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // The file is written while the service is not running; a stop that exceeds 5
                // seconds throws and the file is not written.
                if (sc.Status == ServiceControllerStatus.Running)
                {
                    sc.Stop();
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(5));
                }
                Thread.Sleep(1500);     // give some remaining processing time
                taskList.writeControlFile(controlFile);
                // Starts only from Stopped. A timeout while waiting for Running is reported as a
                // failed export, although the file has already been written by then.
                if (sc.Status == ServiceControllerStatus.Stopped)
                {
                    sc.Start();
                }
                sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(5));
                MessageBox.Show("Plan exported to production", "Export succeed", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show(@"Export to production failed, check your administrative privileges.", "Export failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // validate some fields, a simple check
        private bool validateTasks()
        {
            // Collects messages for every task so one dialog lists all problems at once.
            string errormessages = "";
            
            foreach (Task task in taskList.taskList)
            {
                // Length under 2 counts as empty: "C" fails, "C:" passes.
                if (task.Folder == null || task.Folder.Length < 2)
                {
                    errormessages = errormessages + task.Name + ": Folder not specified\n";
                }
                if (task.LogPath == null || task.LogPath.Length < 2)
                {
                    errormessages = errormessages + task.Name + ": LogPath not specified\n";
                }
                // The archive folder is only required when archiving is switched on.
                if (task.Archive)
                {
                    if (task.ArchiveFolder == null || task.ArchiveFolder.Length < 2)
                    {
                        errormessages = errormessages + task.Name + ": Archive folder not specified\n";
                    }
                }
            }
            if (errormessages.Length > 0)
            {
                MessageBox.Show("Please fill the following fields.\n\n" + errormessages,"Check fields", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            
            return true;
        }

        private void about_Click(object sender, EventArgs e)
        {
            AboutBox1 ab = new AboutBox1();
            // Modal, so the main form waits until the box is closed.
            ab.ShowDialog();
        }


    }
}
