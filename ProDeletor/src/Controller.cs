/*
 * Reads an XML control file into a list of tasks, one per folder element, and on each call to
 * checkTasks starts every task whose schedule matches the current minute, each on its own thread.
 * readControlFile must run before checkTasks, since it creates the task list. Elements that follow
 * a folder element configure the most recently created task through its deleter and scheduler, so
 * each setting belongs to the folder that precedes it in document order. The boolean fields and
 * keepminutes are shared parse state, not per-task data.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Threading;


namespace ProDeletor
{
    class Controller
    {
        private string path;
        /// <summary>
        /// These hold the last parsed value of each flag across the whole file; when an element has
        /// no value attribute, the previous value, possibly from an earlier folder, is applied to
        /// the current task.
        /// </summary>
        private bool recursion;
        private bool uselog;
        private bool archive;
        private bool testmode;
        private bool emptyfolders;
        /// <summary>
        /// Running total of the retention time in minutes for the current folder; it is reset to 0
        /// at each folder element, so keepdays, keephours and keepminutes add up only within one
        /// folder.
        /// </summary>
        private int keepminutes;

	    private string controlFile;
	    /// <summary>
	    /// The most recently created task; every setting element after a folder element is applied
	    /// to it.
	    /// </summary>
	    private Task task;
	    private List<Task> taskList;

        public Controller(string controlFile)
        {
	        this.controlFile = controlFile;
        }

        public void readControlFile()
        {
            XmlTextReader reader = new XmlTextReader(controlFile);
            // With no resolver, external resources such as DTDs referenced by the file are not
            // fetched.
            reader.XmlResolver = null;
            // Each read starts a fresh list, so calling this again replaces all tasks.
            taskList = new List<Task>();

            try
            {
		        while (reader.Read())
		        {
		           if (reader.IsStartElement())
		           {
		              // Element names are matched case-insensitively; elements not listed here are
		              // ignored.
		              switch (reader.Name.ToLower())
		              {
		              case "folder":
			            path = reader["path"];
			            // A folder element without a path attribute creates no task, so the
			            // settings after it go to the previous task.
			            if (path != null)
			            {
			              task = new Task(path);
			              taskList.Add(task);
			              keepminutes	= 0;
			            }
			            break;
		              case "filemask":
			            string fileMask = reader["value"];
			            if (fileMask != null)
			            {
			              task.deleter.FileMask = fileMask;
			            }
			            break;
		              case "logpath":
			            string logPath = reader["value"];
			            if (logPath != null)
			            {
			              task.deleter.LogPath = logPath;
			            }
			            break;
		              case "mode":
			            string mode = reader["value"];
			            if (mode != null)
			            {
			              // The number chooses which file timestamp the deleter compares; a
			              // non-numeric value makes Int32.Parse throw out of this method.
			              task.deleter.Mode = Int32.Parse(mode);
			            }
			            break;
		              case "recursion":
			            // Only the exact lowercase text "true" turns the flag on; any other value
			            // that is present turns it off.
			            if (reader["value"] != null && reader["value"].CompareTo("true") == 0)
			            {
			              recursion = true;
			            } else if (reader["value"] != null)
			            {
			              recursion = false;
			            }
			            task.deleter.UseRecursion = recursion;
			            break;
		              case "emptyfolders":
			            if (reader["value"] != null && reader["value"].CompareTo("true") == 0)
			            {
			              emptyfolders = true;
			            } else if (reader["value"] != null)
			            {
			              emptyfolders = false;
			            }
			            task.deleter.DeleteEmptyFolders = emptyfolders;
			            break;
		              case "uselog":
			            if (reader["value"] != null && reader["value"].CompareTo("true") == 0)
			            {
			              uselog = true;
			            } else if (reader["value"] != null)
			            {
			              uselog = false;
			            }
			            task.deleter.WriteLog = uselog;
			            break;
		              case "testmode":
			            if (reader["value"] != null && reader["value"].CompareTo("true") == 0)
			            {
			              testmode = true;
			            } else if (reader["value"] != null)
			            {
			              testmode = false;
			            }
			            task.deleter.TestMode = testmode;
			            break;
		              case "archive":
			            if (reader["value"] != null && reader["value"].CompareTo("true") == 0)
			            {
			              archive = true;
			            } else if (reader["value"] != null)
			            {
			              archive = false;
			            }
			            task.deleter.Archive = archive;
			            break;
		              case "archivefolder":
			            string archivePath = reader["value"];
			            if (archivePath != null)
			            {
			              task.deleter.ArchivePath = archivePath;
			            }
			            break;
		              // Example: keepdays 2 followed by keephours 3 gives 2*1440 + 3*60 = 3060
		              // minutes; each of these elements rewrites TimeToKeep with the running
		              // total.
		              case "keepdays":
			            string keep = reader["value"];
			            if (keep != null)
			            {
                            keepminutes = keepminutes + (Int32.Parse(keep) * 1440);
                        }
			            task.deleter.TimeToKeep = keepminutes;
			            break;
		              case "keephours":
			            keep = reader["value"];
			            if (keep != null)
			            {
                            keepminutes = keepminutes + (Int32.Parse(keep) * 60);
			            }
			            task.deleter.TimeToKeep = keepminutes;
			            break;
		              case "keepminutes":
                        keep = reader["value"];
			            if (keep != null)
			            {
			              keepminutes = keepminutes + Int32.Parse(keep);
			            }
			            task.deleter.TimeToKeep = keepminutes;
			            break;
		              case "triggermode":
			            string triggerMode = reader["value"];
			            if (triggerMode != null)
			            {
			              // 0 selects time-of-day triggering; any other number selects interval
			              // triggering.
			              if (Int32.Parse(triggerMode) == 0)
			              {
			                 task.scheduler.TriggerMode = false;
			              } 
			              else
			              {
			                 task.scheduler.TriggerMode = true;
			              }
			            }
			            break;
		              case "triggertime":
			            string triggerTime = reader["value"];
			            if (triggerTime != null)
			            {
			              // The text is stored as is and split on ':' in checkTasks, so it must
			              // give hours and minutes, e.g. "02:30".
			              task.scheduler.Trigger = triggerTime;
			            }
			            break;
		              case "weekdays":
			            string weekDays = reader["value"];
                        if (weekDays != null)
			            {
			              // 1 to 6 are Monday to Saturday and 7 is Sunday; other entries are
			              // ignored, and days are only ever switched on here, never off.
			              string[] days = weekDays.Split(',');
			              foreach (string day in days)
			              {
			                if (day.CompareTo("1") == 0)
			                {
			                  task.scheduler.Monday = true;
			                }
			                if (day.CompareTo("2") == 0)
			                {
			                  task.scheduler.Tuesday = true;
			                }
			                if (day.CompareTo("3") == 0)
			                {
			                  task.scheduler.Wednesday = true;
			                }
			                if (day.CompareTo("4") == 0)
			                {
			                  task.scheduler.Thursday = true;
			                }
			                if (day.CompareTo("5") == 0)
			                {
			                  task.scheduler.Friday = true;
			                }
			                if (day.CompareTo("6") == 0)
			                {
			                  task.scheduler.Saturday = true;
			                }
			                if (day.CompareTo("7") == 0)
			                {
			                  task.scheduler.Sunday = true;
			                }
			              }
			            }
			            break;
		              }
		           }
		        }
            }
            finally
            {
                // Closing in finally releases the file even when parsing throws.
                reader.Close();
            }
        }

        public void checkTasks() 
        {
            // Read once, so every task in this pass is compared against the same minute.
            DateTime dt = DateTime.Now;

            int triggerTime;
            int now;

            foreach (Task currentTask in taskList)
            {
                if (!currentTask.scheduler.TriggerMode)     // timetrigger Mode
                {
                    // Matches only during the minute whose hour and minute equal the trigger, e.g.
                    // "02:30" matches from 02:30:00 to 02:30:59.
                    if (dt.Minute == int.Parse(currentTask.scheduler.Trigger.Split(':')[1]))
                    {
                        // The weekday check below indexes by (int)DayOfWeek, which is 0 for Sunday
                        // through 6 for Saturday, the same layout Scheduler uses.
                        if (dt.Hour == int.Parse(currentTask.scheduler.Trigger.Split(':')[0]))
                        {
                            // A still-running task is not started again, here and in interval
                            // mode below.
                            if (currentTask.scheduler.weekDaysList[(int)dt.DayOfWeek] && !currentTask.Running)
                            {
                                // The task runs on its own thread, so a long deletion does not
                                // hold up the other tasks in this pass.
                                Thread thread = new Thread(currentTask.runTask);
                                thread.Start();
                                // Each start adds a one-second pause, so a pass that starts n
                                // tasks takes at least n seconds.
                                Thread.Sleep(1000);
                            }
                        }
                    }
                }
                else                                    // intervall trigger mode
                {
                    // Interval mode reads the trigger as hours and minutes and converts it to a
                    // count of minutes, e.g. "01:30" gives 90.
                    triggerTime   = int.Parse(currentTask.scheduler.Trigger.Split(':')[0]) * 60
                                   + int.Parse(currentTask.scheduler.Trigger.Split(':')[1]);
                    if (triggerTime < 1)
                    {
                       // A zero interval becomes 1, so the modulo below never divides by zero and
                       // the task becomes eligible every minute.
                       triggerTime = 1;
                    }
                    now           = dt.Hour * 60 + dt.Minute;
                    // The task starts when the minutes since midnight are a multiple of the
                    // interval: with 90 it runs at 00:00, 01:30, 03:00 and so on. An interval that
                    // does not divide 1440, such as 420, restarts its pattern at midnight (00:00,
                    // 07:00, 14:00, 21:00, 00:00).
                    if (now % triggerTime == 0 && !currentTask.Running)
                    {
                        Thread thread = new Thread(currentTask.runTask);
                        thread.Start();
                        Thread.Sleep(1000);
                    }
                }
             }
        }
    }
}
