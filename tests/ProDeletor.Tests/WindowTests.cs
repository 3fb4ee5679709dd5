/*
 * Drives the ProDeletor window through its buttons and property grid, each test on a fresh form
 * and temporary folder, and checks what reaches TaskList, the list box and the grid. Private
 * members that have no control, such as openControlFile and the task list field, are reached by
 * reflection. Message boxes are closed by a timer while the click that opened them is still
 * running, and their captions are collected. Other tests hand a plan saved by TaskList to the
 * service's Controller, or point the registry at a plan file and use the export, start and stop
 * buttons, restoring the registry and environment afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ProDeletorGUI;
using Xunit;

namespace ProDeletorTests
{
    /// <summary>
    /// The window's jobs, through the form and TaskList as the program joins them. No test opens a
    /// modal dialog.
    /// </summary>
    public class WindowTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance; xUnit makes a new instance for each test, so tests
        /// never share files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ProDeletorTests", Guid.NewGuid().ToString("N"));
        private readonly ProDeletorGUI.ProDeletorGUI form = new ProDeletorGUI.ProDeletorGUI();

        public WindowTests()
        {
            Directory.CreateDirectory(dir);
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private T control<T>(string name) where T : Control
        {
            // Searches child controls at every depth and takes the first match; a missing name
            // throws when the empty result is indexed.
            return (T)form.Controls.Find(name, true)[0];
        }

        private void click(string name)
        {
            control<Button>(name).PerformClick();
        }

        /// <summary>
        /// Clicks a button and returns the captions of the message boxes that it shows, each closed
        /// as it opens.
        /// </summary>
        private List<string> messages(string button)
        {
            List<string> captions = new List<string>();
            // A Windows Forms timer ticks on the UI thread, and a message box's modal loop keeps
            // that thread pumping, so ticks arrive while click is still blocked inside the box.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    // Any open form besides the main window counts as a message box; the loop
                    // stops after one close because closing changes OpenForms while it is being
                    // walked.
                    if (open != form)
                    {
                        captions.Add(open.Text);
                        open.Close();
                        break;
                    }
                }
            };
            closer.Start();
            click(button);
            closer.Dispose();
            return captions;
        }

        private TaskList taskList()
        {
            return (TaskList)ServiceTests.field(form, "taskList");
        }

        [Fact]
        public void NewTaskEditInTheGridRemoveTaskAndNewPlan()
        {
            ListBox list = control<ListBox>("listBox1");
            PropertyGrid grid = control<PropertyGrid>("propertyGrid1");
            click("newTask");
            TaskSettings settings = (TaskSettings)grid.SelectedObject;
            settings.Name = "Clean logs";
            // 30 is beyond the hours of a day; the assert below expects it back as 23 through
            // KeepHours.
            settings.KeepHour = 30;
            settings.DeleteEmptyFolders = true;
            settings.TriggerMode = "Repeat";
            // What the grid raises after the user edits a value.
            typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(null, null) });

            // One click of newTask makes exactly one task, and the grid edits land on it, with
            // Mode left at Last accessed.
            ProDeletorGUI.Task task = Assert.Single(taskList().taskList);
            Assert.Equal("Clean logs", list.Items[0]);
            Assert.Equal(23, task.KeepHours);
            Assert.True(task.EmptyFolder);
            Assert.Equal("Repeat", task.TriggerMode);
            Assert.Equal("Last accessed", task.Mode);

            click("newTask");
            Assert.Equal(2, list.Items.Count);
            // The second task is the one removed: the first task object stays, with its list
            // entry.
            click("removeTask");
            Assert.Same(task, Assert.Single(taskList().taskList));
            Assert.Equal("Clean logs", Assert.Single(list.Items));

            // What Windows raises when the list is cleared with a row selected.
            list.SelectedIndex = -1;
            click("newPlan");
            Assert.Empty(list.Items);
            Assert.Empty(taskList().taskList);
            Assert.False(grid.Enabled);
        }

        [Fact]
        public void SavedPlanOpensWithTheSameTasksAndValues()
        {
            TaskList saved = new TaskList();
            // The two tasks differ in most settings, so a value carried to the wrong task shows up
            // in the comparison below.
            saved.taskList.Add(new ProDeletorGUI.Task { Name = "Logs", Folder = "/srv/logs", FileMask = "*.log,*.tmp", LogPath = "/var/log/logs.txt",
                Recursive = true, EmptyFolder = true, Logging = true, Archive = true, ArchiveFolder = "/srv/archive", TestMode = true,
                KeepDays = 2, KeepHours = 3, KeepMinutes = 15, Mode = "Created", TriggerMode = "Daily", Hour = 7, Minute = 5,
                Monday = true, Wednesday = true, Sunday = true });
            saved.taskList.Add(new ProDeletorGUI.Task { Name = "Temp", Folder = "/tmp/x", FileMask = "*.*", LogPath = "/tmp/x.txt", ArchiveFolder = "",
                Mode = "Last modified", TriggerMode = "Repeat", Hour = 1, Minute = 30, Tuesday = true, Thursday = true, Friday = true, Saturday = true });
            string plan = Path.Combine(dir, "plan.xml");
            saved.writeControlFile(plan);

            // openControlFile is private and is called directly by reflection, so no file dialog
            // is involved.
            typeof(ProDeletorGUI.ProDeletorGUI).GetMethod("openControlFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { plan });

            List<ProDeletorGUI.Task> opened = taskList().taskList;
            Assert.Equal(2, opened.Count);
            for (int i = 0; i < 2; i++)
            {
                foreach (PropertyInfo property in typeof(ProDeletorGUI.Task).GetProperties())
                {
                    // GetProperties includes the public properties inherited from TaskSettings, so
                    // each setting must survive writeControlFile and the read back.
                    Assert.Equal(property.GetValue(saved.taskList[i]), property.GetValue(opened[i]));
                }
            }
            Assert.Equal(new object[] { "Logs", "Temp" }, control<ListBox>("listBox1").Items.Cast<object>());
            Assert.Equal("/srv/logs", ((TaskSettings)control<PropertyGrid>("propertyGrid1").SelectedObject).Folder);
        }

        [Fact]
        public void PlanSavedByTheWindowIsReadAndRunByTheService()
        {
            string data = Path.Combine(dir, "data");
            string log = Path.Combine(dir, "log.txt");
            TaskList plan = new TaskList();
            plan.taskList.Add(new ProDeletorGUI.Task { Name = "Logs", Folder = data, FileMask = "*.log", LogPath = log, Logging = true,
                Recursive = true, ArchiveFolder = "", KeepHours = 1, KeepMinutes = 30, Mode = "Last modified",
                TriggerMode = "Repeat", Hour = 0, Minute = 1, Monday = true, Wednesday = true, Sunday = true });
            string file = Path.Combine(dir, "plan.xml");
            plan.writeControlFile(file);
            // Accessed just now but written long ago, so only the last write time makes it old.
            string old = ServiceTests.oldFile(Path.Combine(data, "sub", "old.log"), 100);
            File.SetLastAccessTime(old, DateTime.Now);
            // 80 minutes is under the 90 to keep, so this file stays; old.log at 100 minutes goes.
            string young = ServiceTests.oldFile(Path.Combine(data, "young.log"), 80);

            ProDeletor.Controller controller = new ProDeletor.Controller(file);
            controller.readControlFile();

            ProDeletor.Task task = Assert.Single((List<ProDeletor.Task>)ServiceTests.field(controller, "taskList"));
            // 1 hour and 30 minutes arrive in the service as 90 minutes of keep time, and Last
            // modified as mode 1.
            Assert.Equal(90, task.deleter.TimeToKeep);
            Assert.Equal(1, task.deleter.Mode);
            // The service's array starts at Sunday: Sunday, Monday and Wednesday set indices 0, 1
            // and 3.
            Assert.Equal(new[] { true, true, false, true, false, false, false }, task.scheduler.weekDaysList);
            Assert.True(task.scheduler.TriggerMode);
            // Repeat becomes a true trigger mode, and Hour 0, Minute 1 the interval text 0:1.
            Assert.Equal("0:1", task.scheduler.Trigger);

            controller.checkTasks();
            // Polls for up to 300 rounds of 100 ms, about 30 seconds, for the run's closing line.
            ServiceTests.waitFor(dir, "log.txt", "check is done");
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(young));
        }

        [Fact]
        public void ExportWritesThePlanWhereTheRegistryPointsAndRestartsTheService()
        {
            const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\ProDeletor";
            string plan = Path.Combine(dir, "plan.xml");
            string data = Path.Combine(dir, "data");
            click("newTask");
            taskList().taskList[0].Folder = data;
            taskList().taskList[0].LogPath = Path.Combine(dir, "log.txt");
            object before = Registry.GetValue(key, "ControlFile", null);
            try
            {
                Registry.SetValue(key, "ControlFile", plan);
                // Export writes the plan to the file that the registry's ControlFile value names
                // and reports with a single box.
                Assert.Equal(new[] { "Export succeed" }, messages("inProduction"));
                Assert.Contains("path=\"" + data + "\"", File.ReadAllText(plan));
                // mono-service handles SIGTERM only once OnStart has returned.
                Thread.Sleep(1000);

                // The running service is stopped, then the plan cannot be written.
                Registry.SetValue(key, "ControlFile", Path.Combine(dir, "missing", "plan.xml"));
                Assert.Equal(new[] { "Export failed" }, messages("inProduction"));

                // With no ControlFile value at all, export reports a registry read error instead.
                Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ProDeletor", true).DeleteValue("ControlFile");
                Assert.Equal(new[] { "Registry read error" }, messages("inProduction"));
            }
            finally
            {
                // Puts the earlier value back; when there was none, an empty string is left in its
                // place.
                Registry.SetValue(key, "ControlFile", before ?? "");
            }
        }

        [Fact]
        public void StartAndStopButtonsControlTheService()
        {
            TextBox status = control<TextBox>("serviceStatus");
            // No service is running when the window opens, so the status box starts at stopped.
            Assert.Equal("ProDeletor service is stopped", status.Text);
            // The service takes the window's environment, so its event log entries land in dir.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + dir);
            try
            {
                // Start runs the service beside the test program; the status text already reads
                // running when the click returns.
                click("startService");
                Assert.Equal("ProDeletor service running", status.Text);
                ServiceTests.waitFor(dir, "*.log", "ProDeletor service started");
                // mono-service handles SIGTERM only once OnStart has returned.
                Thread.Sleep(1000);
                click("stopService");
                Assert.Equal("ProDeletor service is stopped", status.Text);
                ServiceTests.waitFor(dir, "*.log", "ProDeletor service stopped");
            }
            finally
            {
                // Clears the variable so later services do not log into this test's folder, which
                // Dispose deletes.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            }
        }
    }
}
