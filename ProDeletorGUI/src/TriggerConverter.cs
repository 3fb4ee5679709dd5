using System.ComponentModel;

namespace ProDeletorGUI {
    // Class to show trigger modes in propertygrid
    public class TriggerConverter: StringConverter {

        // Return true
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
            return (true);
        }

        // Show options in list
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            // These strings must match the ones TaskList maps to 0 and 1.
            return (new StandardValuesCollection(new string[] { "Daily", "Repeat" }));
        }

        // Return false
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
            return (false);
        }
    }
}
