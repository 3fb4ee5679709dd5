/*
 * Holds the settings of one task for editing in a property grid. Each public property carries
 * Category and Description attributes that group it under Base Settings, Keeptime, Triggertime,
 * Weekdays or Testing and supply its help text. DefaultProperty makes Name the property selected
 * first. Every property is a plain wrapper over a private field, except that the numeric setters
 * clamp out-of-range input into range instead of rejecting it. Mode and TriggerMode are strings
 * whose offered choices come from type converters.
 */
using System.Linq;
using System.ComponentModel;


namespace ProDeletorGUI {
    [DefaultProperty("Name")]
    class TaskSettings {
        /// <summary>
        /// None of these fields is initialized, so strings start as null, bools as false and ints
        /// as 0 until a setter runs.
        /// </summary>
        private string name;
        private bool recursive;
        private string folder;
        private string fileMask;
        private bool emptyFolders;
        private bool testMode;
        private bool logging;
        private string logpath;
        private bool monday;
        private bool tuesday;
        private bool wednesday;
        private bool thursday;
        private bool friday;
        private bool saturday;
        private bool sunday;
        private int hour;
        private int minute;
        private int keepDays;
        private int keepHours;
        private int keepMinutes;
        private bool archive;
        private string archiveFolder;
        private string mode;
        private string triggerMode;

        // Task Name
        [Category("Base Settings")]
        [Description("Friendly Name of task.")]
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        // Top folder
        [Category("Base Settings")]
        [Description("Full path to folder, use UNC for network folders.")]
        public string Folder {
            get {
                return folder;
            }
            set {
                // The path is stored as given; nothing checks here that it exists or is well
                // formed.
                folder = value;
            }
        }

        // File mask
        [Category("Base Settings")]
        [Description("Searchpattern of included files, use comma to separate. Example \"*.txt,*.bmp\"")]
        public string FileMask {
            get {
                return fileMask;
            }
            set {
                // Kept as one string; a list such as "*.txt,*.bmp" is not split or checked here.
                fileMask = value;
            }
        }

        // Recursion
        [Category("Base Settings")]
        [Description("Traverse subfolders.")]
        public bool Recursive {
            get {
                return recursive;
            }
            set {
                recursive = value;
            }
        }

        // Empty folders
        [Category("Base Settings")]
        [Description("Delete empty subfolders.")]
        public bool DeleteEmptyFolders {
            get {
                return emptyFolders;
            }
            set {
                emptyFolders = value;
            }
        }

        // Archive
        [Category("Base Settings")]
        [Description("Set true to archive files before delete.")]
        public bool Archive {
            get {
                return archive;
            }
            set {
                archive = value;
            }
        }

        // Archive folder
        [Category("Base Settings")]
        [Description("Full path of archive folder.")]
        public string ArchiveFolder {
            get {
                return archiveFolder;
            }
            set {
                archiveFolder = value;
            }
        }

        // Logging
        [Category("Base Settings")]
        [Description("Write all actions to logfile.")]
        public bool Logging {
            get {
                return logging;
            }
            set {
                logging = value;
            }
        }

        // Logpath
        [Category("Base Settings")]
        [Description("Full path and filename of logfile.")]
        public string LogPath {
            get {
                return logpath;
            }
            set {
                logpath = value;
            }
        }

        // Mode
        [TypeConverter(typeof(ModeConverter))]
        [Category("Keeptime")]
        [Description("Compare keeptime to, last accessed, last modified or created.")]
        public string Mode {
            get {
                return mode;
            }
            // ModeConverter returns false from GetStandardValuesExclusive, so the grid lists "Last
            // accessed", "Last modified" and "Created" but also accepts typed text. The setter
            // stores any string, including one outside that list.
            set {
                mode = value;
            }
        }

        // Keep days
        [Category("Keeptime")]
        [Description("Time to keep files in days. Value can be 0-365.")]
        public int KeepDays {
            get {
                return keepDays;
            }
            set {
                // Out-of-range input is clamped rather than rejected: -5 is stored as 0 and 400 as
                // 365.
                if (value < 0) {
                    value = 0;
                }
                else if (value > 365) {
                    value = 365;
                }
                keepDays = value;
            }
        }

        // Keephour
        [Category("Keeptime")]
        [Description("Time to keep files in hours. Value can be 0-23.")]
        public int KeepHour {
            get {
                return keepHours;
            }
            set {
                // Clamped to 0-23, so 30 is stored as 23. The property is named KeepHour but
                // stores into keepHours.
                if (value < 0) {
                    value = 0;
                }
                else if (value > 23) {
                    value = 23;
                }
                keepHours = value;
            }
        }

        // Keepminute
        [Category("Keeptime")]
        [Description("Time to keep files in minutes. Value can be 0-59.")]
        public int KeepMinutes {
            get {
                return keepMinutes;
            }
            set {
                // Clamped to 0-59, so 75 is stored as 59; the excess is not carried over into
                // hours.
                if (value < 0) {
                    value = 0;
                }
                else if (value > 59) {
                    value = 59;
                }
                keepMinutes = value;
            }
        }

        // TriggerMode
        [TypeConverter(typeof(TriggerConverter))]
        [Category("Triggertime")]
        [Description("Start time of task, once in a day or repeat every hh:mm starting from 00:00.")]
        public string TriggerMode {
            get {
                return triggerMode;
            }
            set {
                // Stored as given, with no check in the setter.
                triggerMode = value;
            }
        }

        // Triggerhour
        [Category("Triggertime")]
        [Description("Start or repeat time in hours. Value can be 0-23.")]
        public int Hour {
            get {
                return hour;
            }
            set {
                // Clamped to 0-23, so -1 is stored as 0 and 24 as 23.
                if (value < 0) {
                    value = 0;
                }
                else if (value > 23) {
                    value = 23;
                }
                hour = value;
            }
        }

        // Triggerminute
        [Category("Triggertime")]
        [Description("Start or repeat time in minutes. Value can be 0-59.")]
        public int Minute {
            get {
                return minute;
            }
            set {
                // Clamped to 0-59, so 60 is stored as 59 and does not roll over into Hour.
                if (value < 0) {
                    value = 0;
                }
                else if (value > 59) {
                    value = 59;
                }
                minute = value;
            }
        }

        // Monday
        [Category("Weekdays")]
        [Description("Task run every monday.")]
        public bool Monday {
            get {
                return monday;
            }
            set {
                // The seven weekday flags are independent, so any combination can be set,
                // including none.
                monday = value;
            }
        }

        //Tuesday
        [Category("Weekdays")]
        [Description("Task run every tuesday.")]
        public bool Tuesday {
            get {
                return tuesday;
            }
            set {
                tuesday = value;
            }
        }

        // Wednesday
        [Category("Weekdays")]
        [Description("Task run every wednesday.")]
        public bool Wednesday {
            get {
                return wednesday;
            }
            set {
                wednesday = value;
            }
        }

        // Thursday
        [Category("Weekdays")]
        [Description("Task run every thursday.")]
        public bool Thursday {
            get {
                return thursday;
            }
            set {
                thursday = value;
            }
        }

        // Friday
        [Category("Weekdays")]
        [Description("Task run every friday.")]
        public bool Friday {
            get {
                return friday;
            }
            set {
                friday = value;
            }
        }

        //  Saturday
        [Category("Weekdays")]
        [Description("Task run every saturday.")]
        public bool Saturday {
            get {
                return saturday;
            }
            set {
                saturday = value;
            }
        }

        // Sunday
        [Category("Weekdays")]
        [Description("Task run every sunday.")]
        public bool Sunday {
            get {
                return sunday;
            }
            set {
                sunday = value;
            }
        }

        // Test mode
        [Category("Testing")]
        [Description("Only test every files and write to logfile, do nothing actions.")]
        public bool TestMode {
            get {
                return testMode;
            }
            set {
                // A plain flag with no check; its effect is applied by whatever code reads it.
                testMode = value;
            }
        }

    }
}
