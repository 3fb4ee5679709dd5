namespace ProDeletorGUI {
    /// <summary>
    /// One task of a plan. It holds the same settings as the property grid's TaskSettings, two of
    /// them under the names that TaskList and the form use.
    /// </summary>
    class Task : TaskSettings {

        // Keep hours, clamped like KeepHour
        public int KeepHours {
            get {
                return KeepHour;
            }
            set {
                KeepHour = value;
            }
        }

        // Delete empty folders
        public bool EmptyFolder {
            get {
                return DeleteEmptyFolders;
            }
            set {
                DeleteEmptyFolders = value;
            }
        }
    }
}
