/*
 * Loads and saves a list of deletion tasks as an XML control file. readControlFile walks the file
 * element by element. Each folder element creates a new Task, appends it to taskList and keeps it
 * in the public task field. Every later setting element is applied to that most recent task until
 * the next folder element. writeControlFile does the reverse: it writes one folder element per
 * task under a servicecontrol root, with each setting as a nested element carrying a value
 * attribute. Numeric codes in the file for mode, trigger mode and weekdays are turned into the
 * strings and flags the tasks hold, and back again.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ProDeletorGUI {
    /// <summary>
    /// Reading only appends to taskList and never clears it, so calling readControlFile twice on
    /// one instance leaves the tasks of both files in the list.
    /// </summary>
    class TaskList {

        /// <summary>
        /// The Task most recently created by a folder element while reading. The setting cases
        /// write into it, so after a read it refers to the last task added, or stays null if no
        /// folder element had a path.
        /// </summary>
        public Task task;
        public List<Task> taskList;
        /// <summary>
        /// Scratch value for writeControlFile, reused for the mode code and then the trigger mode
        /// code of each task.
        /// </summary>
        private int modeValue;

        // Class constructor
        public TaskList() {
            // Starts empty, and only readControlFile or outside code fills it.
            taskList = new List<Task>();
        }

        // Read control file into task array
        public void readControlFile(string controlFile) {
            // The reader is created before the try, so if opening the file fails, the exception
            // goes straight to the caller and there is nothing to close.
            XmlTextReader reader = new XmlTextReader(controlFile);
            // With no resolver, external resources that the document references, such as a DTD,
            // are not fetched.
            reader.XmlResolver = null;
            string nodeValue;
            try {
                while (reader.Read()) {
                    // Only start tags are examined, and all data is taken from attributes; end
                    // tags, text and comments are skipped. Empty elements such as <name
                    // value="x"/> also count as start elements.
                    if (reader.IsStartElement()) {
                        // Lowercasing makes element matching case-insensitive, so <FileMask> and
                        // <filemask> hit the same case. Unknown elements, including the
                        // servicecontrol root, match no case and are ignored.
                        string value = reader.Name.ToLower();

                        switch (value) {
                            case "folder":
                                // A folder element without a path attribute creates no task, so
                                // the settings that follow it go to the previous task.
                                nodeValue = reader["path"];
                                if (nodeValue != null) {
                                    string folder = nodeValue;
                                    task = new Task();
                                    task.Folder = folder;
                                    taskList.Add(task);
                                }
                                break;
                            case "logpath":
                                // This case and the other setting cases need a folder element to
                                // have set task first. In a file written by writeControlFile, they
                                // are nested inside their folder element, which keeps that order.
                                // A missing value attribute leaves the property as it was.
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    task.LogPath = nodeValue;
                                }
                                break;
                            case "filemask":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    task.FileMask = nodeValue;
                                }
                                break;
                            case "name":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    task.Name = nodeValue;
                                }
                                break;
                            case "recursion":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    // Only "true", in any letter case, gives true; "yes", "1" or
                                    // an empty string give false. The emptyfolders, uselog,
                                    // testmode and archive cases use the same rule.
                                    if (nodeValue.ToLower().CompareTo("true") == 0) {
                                        task.Recursive = true;
                                    }
                                    else {
                                        task.Recursive = false;
                                    }
                                }
                                break;
                            case "emptyfolders":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    if (nodeValue.ToLower().CompareTo("true") == 0) {
                                        task.EmptyFolder = true;
                                    }
                                    else {
                                        task.EmptyFolder = false;
                                    }
                                }
                                break;
                            case "triggertime":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    // The value is expected as hour:minute. "7:30" gives Hour 7
                                    // and Minute 30, and "7:5" as written by writeControlFile
                                    // gives 7 and 5. Int32.Parse throws on a part that is not a
                                    // whole number, and the read stops there.
                                    string[] time = nodeValue.Split(new char[] { ':' });
                                    task.Hour = Int32.Parse(time[0]);
                                    task.Minute = Int32.Parse(time[1]);
                                }
                                break;
                            case "keepdays":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    // Parsed numbers are passed on as they are; no range is
                                    // enforced in this method.
                                    task.KeepDays = Int32.Parse(nodeValue);
                                }
                                break;
                            case "keephours":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    task.KeepHours = Int32.Parse(nodeValue);
                                }
                                break;
                            case "keepminutes":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    task.KeepMinutes = Int32.Parse(nodeValue);
                                }
                                break;
                            case "uselog":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    if (nodeValue.ToLower().CompareTo("true") == 0) {
                                        task.Logging = true;
                                    }
                                    else {
                                        task.Logging = false;
                                    }
                                }
                                break;
                            case "testmode":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    if (nodeValue.ToLower().CompareTo("true") == 0) {
                                        task.TestMode = true;
                                    }
                                    else {
                                        task.TestMode = false;
                                    }
                                }
                                break;
                            case "archive":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    if (nodeValue.ToLower().CompareTo("true") == 0) {
                                        task.Archive = true;
                                    }
                                    else {
                                        task.Archive = false;
                                    }
                                }
                                break;
                            case "archivefolder":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    task.ArchiveFolder = nodeValue;
                                }
                                break;
                            case "mode":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    // The codes map to the three strings ModeConverter offers: 0
                                    // is Last accessed, 1 is Last modified and 2 is Created. Any
                                    // other code leaves Mode unchanged. The comparison is exact,
                                    // so " 1" with a space does not match.
                                    if (nodeValue.CompareTo("0") == 0) {
                                        task.Mode = "Last accessed";
                                    }
                                    else if (nodeValue.CompareTo("1") == 0) {
                                        task.Mode = "Last modified";
                                    }
                                    else if (nodeValue.CompareTo("2") == 0) {
                                        task.Mode = "Created";
                                    }
                                }
                                break;
                            case "triggermode":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    // 0 means Daily and 1 means Repeat; any other code leaves
                                    // TriggerMode unchanged.
                                    if (nodeValue.CompareTo("0") == 0) {
                                        task.TriggerMode = "Daily";
                                    }
                                    else if (nodeValue.CompareTo("1") == 0) {
                                        task.TriggerMode = "Repeat";
                                    }
                                }
                                break;
                            case "weekdays":
                                nodeValue = reader["value"];
                                if (nodeValue != null) {
                                    // A comma list of day numbers, from 1 for Monday to 7 for
                                    // Sunday, so "1,3,7" sets Monday, Wednesday and Sunday. Flags
                                    // are only ever set to true here, so unlisted days keep the
                                    // value the new Task already had. Unknown or padded entries
                                    // such as " 2" are ignored.
                                    string[] day = nodeValue.Split(new char[] { ',' });
                                    foreach (string dayNumber in day) {
                                        if (dayNumber.CompareTo("1") == 0) {
                                            task.Monday = true;
                                        }
                                        if (dayNumber.CompareTo("2") == 0) {
                                            task.Tuesday = true;
                                        }
                                        if (dayNumber.CompareTo("3") == 0) {
                                            task.Wednesday = true;
                                        }
                                        if (dayNumber.CompareTo("4") == 0) {
                                            task.Thursday = true;
                                        }
                                        if (dayNumber.CompareTo("5") == 0) {
                                            task.Friday = true;
                                        }
                                        if (dayNumber.CompareTo("6") == 0) {
                                            task.Saturday = true;
                                        }
                                        if (dayNumber.CompareTo("7") == 0) {
                                            task.Sunday = true;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            finally {
                // Runs both on success and on any exception, so the file is released while the
                // exception still reaches the caller.
                reader.Close();
            }
        }

        // Write task array to control file
        public void writeControlFile(string controlFile) {
            // Declared outside the try so that the finally block can close it once the constructor
            // has succeeded.
            XmlTextWriter writer = null;
            try {
                // An existing file at this path is overwritten. A null encoding makes
                // XmlTextWriter write UTF-8.
                writer = new XmlTextWriter(controlFile, null);
                writer.Formatting = Formatting.Indented;

                writer.WriteStartDocument();
                writer.WriteComment("ProDeletor service control");
                // The reader ignores the root's name; only the elements nested in it matter when
                // the file is read back.
                writer.WriteStartElement("servicecontrol");

                // Write "folder" tags
                foreach (Task task in this.taskList) {
                    // The folder element stays open until after testmode, so all settings are
                    // nested inside it and come after it. readControlFile depends on that order to
                    // attach each setting to the right task.
                    writer.WriteStartElement("folder");
                    writer.WriteAttributeString("path", task.Folder);
                    writer.WriteStartElement("filemask");
                    writer.WriteAttributeString("value", task.FileMask);
                    writer.WriteEndElement();
                    writer.WriteStartElement("name");
                    writer.WriteAttributeString("value", task.Name);
                    writer.WriteEndElement();
                    writer.WriteStartElement("triggertime");
                    // Hour and minute are joined without padding, so 7 and 5 give "7:5", which
                    // readControlFile parses back to the same numbers.
                    writer.WriteAttributeString("value", task.Hour + ":" + task.Minute);
                    writer.WriteEndElement();
                    writer.WriteStartElement("weekdays");
                    // Days are numbered from 1 for Monday to 7 for Sunday, and a comma is added
                    // only when a day is already in the string. Monday, Wednesday and Sunday give
                    // "1,3,7". With no day set, the attribute is an empty string, which the reader
                    // splits into one empty entry that matches no day.
                    string weekDays = "";
                    if (task.Monday) {
                        weekDays += "1";
                    }
                    if (task.Tuesday) {
                        if (weekDays.Length > 0) {
                            weekDays += ",2";
                        }
                        else {
                            weekDays += "2";
                        }
                    }
                    if (task.Wednesday) {
                        if (weekDays.Length > 0) {
                            weekDays += ",3";
                        }
                        else {
                            weekDays += "3";
                        }
                    }
                    if (task.Thursday) {
                        if (weekDays.Length > 0) {
                            weekDays += ",4";
                        }
                        else {
                            weekDays += "4";
                        }
                    }
                    if (task.Friday) {
                        if (weekDays.Length > 0) {
                            weekDays += ",5";
                        }
                        else {
                            weekDays += "5";
                        }
                    }
                    if (task.Saturday) {
                        if (weekDays.Length > 0) {
                            weekDays += ",6";
                        }
                        else {
                            weekDays += "6";
                        }
                    }
                    if (task.Sunday) {
                        if (weekDays.Length > 0) {
                            weekDays += ",7";
                        }
                        else {
                            weekDays += "7";
                        }
                    }
                    writer.WriteAttributeString("value", weekDays);
                    writer.WriteEndElement();
                    writer.WriteStartElement("recursion");
                    // bool.ToString gives "True" or "False", and lowercasing turns it into "true"
                    // or "false". The reader accepts "true" in any case anyway.
                    writer.WriteAttributeString("value", task.Recursive.ToString().ToLower());
                    writer.WriteEndElement();
                    writer.WriteStartElement("emptyfolders");
                    writer.WriteAttributeString("value", task.EmptyFolder.ToString().ToLower());
                    writer.WriteEndElement();
                    writer.WriteStartElement("keepdays");
                    writer.WriteAttributeString("value", task.KeepDays.ToString());
                    writer.WriteEndElement();
                    writer.WriteStartElement("keephours");
                    writer.WriteAttributeString("value", task.KeepHours.ToString());
                    writer.WriteEndElement();
                    writer.WriteStartElement("keepminutes");
                    writer.WriteAttributeString("value", task.KeepMinutes.ToString());
                    writer.WriteEndElement();
                    writer.WriteStartElement("uselog");
                    writer.WriteAttributeString("value", task.Logging.ToString().ToLower());
                    writer.WriteEndElement();
                    writer.WriteStartElement("logpath");
                    writer.WriteAttributeString("value", task.LogPath);
                    writer.WriteEndElement();
                    writer.WriteStartElement("archive");
                    writer.WriteAttributeString("value", task.Archive.ToString().ToLower());
                    writer.WriteEndElement();
                    writer.WriteStartElement("archivefolder");
                    writer.WriteAttributeString("value", task.ArchiveFolder);
                    writer.WriteEndElement();

                    // The reverse of the reader's mapping: Last accessed is 0, Last modified is 1
                    // and Created is 2. The comparison is exact and case-sensitive, so only those
                    // three strings produce their code here.
                    if (task.Mode.CompareTo("Last accessed") == 0) {
                        modeValue = 0;
                    }
                    if (task.Mode.CompareTo("Last modified") == 0) {
                        modeValue = 1;
                    }
                    if (task.Mode.CompareTo("Created") == 0) {
                        modeValue = 2;
                    }

                    writer.WriteStartElement("mode");
                    writer.WriteAttributeString("value", modeValue.ToString());
                    writer.WriteEndElement();

                    // Daily is written as 0 and Repeat as 1, the two codes readControlFile
                    // accepts.
                    if (task.TriggerMode.CompareTo("Daily") == 0) {
                        modeValue = 0;
                    }
                    if (task.TriggerMode.CompareTo("Repeat") == 0) {
                        modeValue = 1;
                    }

                    writer.WriteStartElement("triggermode");
                    writer.WriteAttributeString("value", modeValue.ToString());
                    writer.WriteEndElement();

                    writer.WriteStartElement("testmode");
                    writer.WriteAttributeString("value", task.TestMode.ToString().ToLower());
                    writer.WriteEndElement();

                    // Closes this task's folder element.
                    writer.WriteEndElement();
                }

                // Closes the servicecontrol root.
                writer.WriteEndElement();
                writer.WriteEndDocument();
                // Flushes the buffered output to the file.
                writer.Close();
            }
            catch {
                // Any failure while writing is reported on the console and passed on to the caller.
                // A file that was partly written can be left behind.
                Console.WriteLine("Error in writing file!");
                throw;
            }
            finally {
                if (writer != null) {
                    // Releases the file whether the writing succeeded or failed.
                    writer.Close();
                }
            }
        }
    }
}
