/*
 * Writes entries to the Windows Application event log under the source ProDeletor, registering
 * that source when it is missing and recording one information entry when it does.
 */
using System.Diagnostics;

namespace ProDeletor
{
    class EventLogWriter
    {
        private EventLog eventLog;
        private string   applicationName = "ProDeletor";

        public EventLogWriter()
		{
	    	bool newEventSource = false;

    		if (!EventLog.SourceExists(applicationName))
	    	{
		      EventLog.CreateEventSource(applicationName, "Application");
		      newEventSource = true;
    		}
	    	eventLog = new EventLog();
    		if (newEventSource)
    		{
	       writeLogEntry("New Eventsource 'ProDeletor' created", EventLogEntryType.Information);
    		}
		}

		public void writeLogEntry(string description, EventLogEntryType level)
		{
	    	// The source is set on each write because the EventLog object is created without one.
	    	eventLog.Source = applicationName;
	    	eventLog.WriteEntry(description, level);
		}
    }
}
