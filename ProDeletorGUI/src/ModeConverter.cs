using System.ComponentModel;

namespace ProDeletorGUI {
    // Class to show selection list in propertygrid
    public class ModeConverter: StringConverter {

        // Return true
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return (true);
        }

        // Show options in list
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            // These strings must match the ones TaskList compares against when it maps a mode to
            // 0, 1 or 2.
            return (new StandardValuesCollection(new string[] { "Last accessed", "Last modified", "Created" }));
        }

        // Return false
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            return (false);
        }
    }
}
