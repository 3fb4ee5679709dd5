using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using ProDeletor;
using Xunit;

// The window's tests share one display and the service's lock file, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProDeletorTests
{
    /// <summary>
    /// The service's jobs, through its classes as ProDeletorService joins them. A test calls
    /// checkTasks itself rather than wait for the timer.
    /// </summary>
    public class ServiceTests : IDisposable
    {
        internal readonly string dir = Path.Combine(Path.GetTempPath(), "ProDeletorTests", Guid.NewGuid().ToString("N"));

        public ServiceTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Also removes the folder with a backslash in its name, which Mono cannot reach.
            Process.Start("rm", "-rf \"" + dir + "\"").WaitForExit();
        }

        /// <summary>
        /// Makes a file whose access, write and creation times lie the given minutes back.
        /// </summary>
        internal static string oldFile(string path, int minutes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, path);
            DateTime time = DateTime.Now.AddMinutes(-minutes);
            File.SetCreationTime(path, time);
            File.SetLastWriteTime(path, time);
            File.SetLastAccessTime(path, time);
            return path;
        }

        /// <summary>
        /// Waits out the last seconds of a minute, and the minute at midnight, which every
        /// interval divides, so that checkTasks sees the minute that the test planned for.
        /// </summary>
        private static DateTime thisMinute()
        {
            DateTime now = DateTime.Now;
            if (now.Second > 57 || (now.Hour == 0 && now.Minute == 0))
            {
                Thread.Sleep((61 - now.Second) * 1000);
            }
            return DateTime.Now;
        }

        internal static object field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Waits for a file under folder that fits pattern to hold text, and returns that file's
        /// text.
        /// </summary>
        internal static string waitFor(string folder, string pattern, string text)
        {
            for (int i = 0; i < 300; i++)
            {
                foreach (string file in Directory.GetFiles(folder, pattern, SearchOption.AllDirectories))
                {
                    if (File.ReadAllText(file).Contains(text))
                    {
                        return File.ReadAllText(file);
                    }
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("No " + pattern + " under " + folder + " says " + text);
        }

        /// <summary>
        /// Waits for a task's run to write that it is done to its log file, and returns the log.
        /// </summary>
        private string waitForRun(string name)
        {
            return waitFor(dir, name + ".txt", "check is done");
        }

        /// <summary>
        /// One folder of a plan: masks *.log and *.tmp, recursion, empty folders removed, a keep
        /// time of 1 day 1 hour 30 minutes by last write time, repeated every minute. Elements in
        /// more come last and so override these.
        /// </summary>
        private string folder(string name, string more)
        {
            return "<folder path=\"" + Path.Combine(dir, name) + "\">"
                + "<filemask value=\"*.log,*.tmp\"/><recursion value=\"true\"/><emptyfolders value=\"true\"/>"
                + "<keepdays value=\"1\"/><keephours value=\"1\"/><keepminutes value=\"30\"/>"
                + "<uselog value=\"true\"/><logpath value=\"" + Path.Combine(dir, name + ".txt") + "\"/>"
                + "<mode value=\"1\"/><triggermode value=\"1\"/><triggertime value=\"0:1\"/>"
                + "<testmode value=\"false\"/><archive value=\"false\"/>" + more + "</folder>";
        }

        private string writePlan(params string[] folders)
        {
            string plan = Path.Combine(dir, "plan.xml");
            File.WriteAllText(plan, "<servicecontrol>" + string.Concat(folders) + "</servicecontrol>");
            return plan;
        }

        private Controller readPlan(params string[] folders)
        {
            Controller controller = new Controller(writePlan(folders));
            controller.readControlFile();
            return controller;
        }

        [Fact]
        public void StartReadsThePlanThatTheRegistryNamesAndItsRunDeletesOldMatchingFiles()
        {
            // Keep days with no keep minutes after them.
            string plan = writePlan(folder("data", ""), "<folder path=\"" + Path.Combine(dir, "days") + "\"><filemask value=\"*.log\"/>"
                + "<keepdays value=\"1\"/><logpath value=\"" + Path.Combine(dir, "days.txt") + "\"/><triggermode value=\"1\"/><triggertime value=\"0:1\"/></folder>");
            string old = oldFile(Path.Combine(dir, "data", "old.log"), 1600);
            string young = oldFile(Path.Combine(dir, "data", "young.log"), 1500);
            string unmatched = oldFile(Path.Combine(dir, "data", "old.txt"), 1600);
            string nested = oldFile(Path.Combine(dir, "data", "sub", "deeper", "old.tmp"), 1600);
            string kept = oldFile(Path.Combine(dir, "data", "kept", "young.tmp"), 10);
            string daysOld = oldFile(Path.Combine(dir, "days", "old.log"), 1600);
            string daysYoung = oldFile(Path.Combine(dir, "days", "young.log"), 10);
            // A subfolder that cannot be read: none is denied to root, but MONO_IOMAP turns this
            // name into a path that does not exist.
            Process.Start("mkdir", "\"" + Path.Combine(dir, "data", "x\\y") + "\"").WaitForExit();

            const string key = @"HKEY_LOCAL_MACHINE\SOFTWARE\ProDeletor";
            object before = Registry.GetValue(key, "ControlFile", null);
            Registry.SetValue(key, "ControlFile", plan);
            ProDeletorService service = new ProDeletorService();
            try
            {
                typeof(ProDeletorService).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            }
            finally
            {
                Registry.SetValue(key, "ControlFile", before ?? "");
            }
            ((Controller)field(service, "controller")).checkTasks();
            string log = waitForRun("data");
            waitForRun("days");
            typeof(ProDeletorService).GetMethod("OnStop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);

            Assert.False(File.Exists(old));
            Assert.False(File.Exists(nested));
            Assert.False(Directory.Exists(Path.Combine(dir, "data", "sub")));
            Assert.True(File.Exists(young));
            Assert.True(File.Exists(unmatched));
            Assert.True(File.Exists(kept));
            Assert.False(File.Exists(daysOld));
            Assert.True(File.Exists(daysYoung));
            Assert.Contains("Deleting file " + old, log);
            Assert.Contains("2 file(s) and 2 folder(s) deleted", log);
        }

        [Fact]
        public void DailyTaskRunsAtItsMinuteOnItsWeekdaysOnly()
        {
            DateTime now = thisMinute();
            int today = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek;
            string daily = "<triggermode value=\"0\"/><triggertime value=\"" + now.Hour + ":" + now.Minute + "\"/>";
            Controller controller = readPlan(
                folder("today", daily + "<weekdays value=\"" + today + "\"/>"),
                folder("tomorrow", daily + "<weekdays value=\"" + (today % 7 + 1) + "\"/>"),
                folder("later", "<triggermode value=\"0\"/><triggertime value=\"" + (now.Hour + 1) % 24 + ":" + now.Minute + "\"/><weekdays value=\"" + today + "\"/>"));
            string runs = oldFile(Path.Combine(dir, "today", "old.log"), 1600);
            string notToday = oldFile(Path.Combine(dir, "tomorrow", "old.log"), 1600);
            string notNow = oldFile(Path.Combine(dir, "later", "old.log"), 1600);

            controller.checkTasks();
            waitForRun("today");

            Assert.False(File.Exists(runs));
            Assert.True(File.Exists(notToday));
            Assert.True(File.Exists(notNow));
            Assert.False(File.Exists(Path.Combine(dir, "tomorrow.txt")));
        }

        [Fact]
        public void RepeatTaskRunsWhenItsIntervalDividesTheMinutesSinceMidnight()
        {
            DateTime now = thisMinute();
            int minutes = now.Hour * 60 + now.Minute;
            // An interval longer than the minutes since midnight does not divide them.
            int other = minutes + 1;
            string every = "<triggertime value=\"" + minutes / 60 + ":" + minutes % 60 + "\"/>";
            Controller controller = readPlan(
                folder("busy", every),
                folder("every", every),
                folder("other", "<triggertime value=\"" + other / 60 + ":" + other % 60 + "\"/>"));
            // A run of busy is still going, so it is not started again.
            typeof(ProDeletor.Task).GetField("running", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(((List<ProDeletor.Task>)field(controller, "taskList"))[0], true);
            string busy = oldFile(Path.Combine(dir, "busy", "old.log"), 1600);
            string runs = oldFile(Path.Combine(dir, "every", "old.log"), 1600);
            string waits = oldFile(Path.Combine(dir, "other", "old.log"), 1600);

            controller.checkTasks();
            waitForRun("every");

            Assert.False(File.Exists(runs));
            Assert.True(File.Exists(waits));
            Assert.True(File.Exists(busy));
        }

        [Fact]
        public void ArchiveCopiesAFileUnderAFreeNameBeforeDeletingIt()
        {
            string archive = Path.Combine(dir, "archive");
            Directory.CreateDirectory(archive);
            File.WriteAllText(Path.Combine(archive, "a.b.log"), "first");
            File.WriteAllText(Path.Combine(archive, "a(1).b.log"), "second");
            Controller controller = readPlan(folder("data", "<archive value=\"true\"/><archivefolder value=\"" + archive + "\"/>"));
            string old = oldFile(Path.Combine(dir, "data", "a.b.log"), 1600);

            controller.checkTasks();
            waitForRun("data");

            Assert.False(File.Exists(old));
            Assert.Equal(old, File.ReadAllText(Path.Combine(archive, "a(2).b.log")));
            Assert.Equal("first", File.ReadAllText(Path.Combine(archive, "a.b.log")));
        }

        [Fact]
        public void TestModeLogsAndDeletesNothing()
        {
            Controller controller = readPlan(folder("data", "<testmode value=\"true\"/>"));
            string old = oldFile(Path.Combine(dir, "data", "sub", "old.log"), 1600);

            controller.checkTasks();
            string log = waitForRun("data");

            Assert.True(File.Exists(old));
            Assert.Contains("Deleting file " + old, log);
            Assert.Contains("0 file(s) and 0 folder(s) deleted", log);
        }
    }
}
