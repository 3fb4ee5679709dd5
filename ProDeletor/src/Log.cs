/*
 * Appends timestamped lines to a text log file, creating the file with a header line when it is
 * missing. Errors while opening, writing or closing are caught and ignored, so a logging failure
 * does not stop a deletion run.
 */
using System;
using System.IO;

namespace ProDeletor
{
    class Log
    {
        private TextWriter logFile;

        public Log(string path)
        {
	        try
	        {
		        if (!File.Exists(path))
		        {
		            TextWriter txtFile = File.CreateText(path);
		            txtFile.WriteLine("Logfile created: " + System.DateTime.Now);
		            txtFile.Close();
		        }
		        // If opening fails, logFile stays null and later writes and the close fail
		        // silently.
		        logFile = File.AppendText(path);
	        }
	        catch {     }
        }

        public void write(string description)
        {
	        try
	        {
		        logFile.WriteLine(DateTime.Now + " : " + description);
	        }
	        catch {     }
        }

        public void close()
        {
	        try
	        {
		        logFile.Flush();
		        logFile.Close();
	        }
	        catch {     }
        }
    }
}
