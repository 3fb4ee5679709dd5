/*
 * Holds one task's trigger settings: a trigger text of hours and minutes, a mode flag, and seven
 * weekday flags that start as false.
 */
namespace ProDeletor
{
    class Scheduler
    {
        /// <summary>
        /// Indexed like DayOfWeek, with Sunday at 0 and Monday to Saturday at 1 to 6, so Controller
        /// can index it directly by the current day.
        /// </summary>
        private bool[] weekDays;
        private string triggerTime;
        /// <summary>
        /// False means run at the trigger time of day on the enabled weekdays; true means run on
        /// every multiple of the trigger interval, regardless of weekday.
        /// </summary>
        private bool   triggerMode;

        public Scheduler()
        {
            weekDays    = new bool[7];
            for (int i = 0; i < 7; i++)
            {
                weekDays[i] = false;
            }
        }

        /// <summary>
        /// Returns the array itself, so callers read, and could change, the live flags.
        /// </summary>
        public bool[] weekDaysList
        {
            get { return weekDays; }
        }

        public string Trigger 
        {
            get { return triggerTime; }
            set { triggerTime = value; }
        }

        public bool TriggerMode 
        {
            get { return triggerMode; }
            set { triggerMode = value; }
        }

        public bool Monday
        {
            set { weekDays[1] = value; }
            get { return weekDays[1]; }
        }

        public bool Tuesday
        {
            set { weekDays[2] = value; }
            get { return weekDays[2]; }
        }

        public bool Wednesday
        {
            set { weekDays[3] = value; }
            get { return weekDays[3]; }
        }

        public bool Thursday
        {
            set { weekDays[4] = value; }
            get { return weekDays[4]; }
        }

        public bool Friday
        {
            set { weekDays[5] = value; }
            get { return weekDays[5]; }
        }

        public bool Saturday
        {
            set { weekDays[6] = value; }
            get { return weekDays[6]; }
        }

        public bool Sunday
        {
            set { weekDays[0] = value; }
            get { return weekDays[0]; }
        }
    }
}
