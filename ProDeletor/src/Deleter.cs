/*
 * Deletes files in a folder tree whose chosen timestamp is older than a retention time in minutes,
 * optionally copying each to an archive folder first, then removes folders that end up empty.
 * runDelete is the entry point: it resets the counters, opens the log, walks the subfolders depth
 * first through recursiveDelete, and finally handles the root's own files; the root folder itself
 * is never removed. deleteFiles decides for each file and calls archiveFile before deleting when
 * archiving is on. The settings are set through the properties before runDelete, and the counters
 * and log are instance state shared by one run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ProDeletor
{
    class Deleter
    {
	    private DirectoryInfo	rootFolder;
        private int			    timeToKeep;
        private bool			useLog;
        private bool			testMode;
        /// <summary>
        /// Empty-folder removal and recursion are on unless they are turned off through the
        /// properties.
        /// </summary>
        private bool			emptyFolder		= true;
        private bool			recursive		= true;
        private bool			archive;
        private string			archivePath;

	    private Log				logFile;
	    private string			logPath;
	    /// <summary>
	    /// 0 compares the last access time, 1 the last write time and 2 the creation time; any
	    /// other value behaves like 0.
	    /// </summary>
	    private int				mode;
	    private int				folderCount;
	    private int				fileCount;
	    private int				deletedFolderCount;
	    private int				deletedFileCount;
        private string			fileMask;
        /// <summary>
        /// Set once per run, so every file's age is measured against the same instant.
        /// </summary>
        private DateTime     runTime;

        public Deleter(string rootFolder)
        {
	        this.rootFolder = new DirectoryInfo(rootFolder);
        }

        public string FileMask
        {
	        get { return fileMask; }
	        set { fileMask = value; }
        }

        public bool UseRecursion
        {
	        get { return recursive; }
	        set { recursive = value; }
        }

        public bool DeleteEmptyFolders
        {
	        get { return emptyFolder; }
	        set { emptyFolder = value; }
        }

        public int TimeToKeep
        {
	        get { return timeToKeep; }
	        set { timeToKeep = value; }
        }

        public bool WriteLog
        {
	        get { return useLog; }
	        set { useLog = value; }
        }

        public bool TestMode
        {
	        get { return testMode; }
	        set { testMode = value; }
        }

        public string LogPath
        {
	        get { return logPath; }
	        set { logPath = value; }
        }

        public int Mode
        {
	        get { return mode; }
	        set { mode = value; }
        }

        public bool Archive
        {
	        get { return archive; }
	        set { archive = value; }
        }

        public string ArchivePath
        {
	        get { return archivePath; }
	        set { archivePath = value; }
        }

        public void runDelete()
        {
	       fileCount		= 0;
	       deletedFileCount	= 0;
	       folderCount		= 0;
	       deletedFolderCount	= 0;
	       runTime			= DateTime.Now;

	       // A new log is opened and closed on each run, so LogPath must be set first.
	       logFile = new Log(logPath);
	       logFile.write("ProDeletor starting to check folder " + rootFolder.FullName);

	       if (recursive)
	       {
		      DirectoryInfo[] subFolders;

		      try
		      {
		        // If the root cannot be listed, no subfolder is visited, but the root's own files
		        // are still tried below.
		        subFolders	= rootFolder.GetDirectories();
		      }
		      catch
		      {
		        subFolders	= null;
		      }

		      if (subFolders != null)
		      {
		        foreach (DirectoryInfo subFolder in subFolders)
		        {
		          recursiveDelete(subFolder);
		        }
		      }
		      else
		      {
		        logFile.write("Target folder is unreachable.");
		      }
	       }
	   
	       // Root files are handled after all subfolders; the root counts in neither folderCount
	       // nor the empty-folder check.
	       deleteFiles(rootFolder, fileMask);

	       logFile.write("ProDeletor check is done, "
			       + fileCount + " file(s) in " + folderCount + " folder(s) checked, "
			       + deletedFileCount + " file(s) and " + deletedFolderCount + " folder(s) deleted.");
	       logFile.close();        
        }

        private void recursiveDelete(DirectoryInfo folder)
        {
	       // As for the root, a folder that cannot be read is logged; it is then skipped.
	       DirectoryInfo[] subFolders;

	       try
	       {
		      subFolders = folder.GetDirectories();
	       }
	       catch
	       {
		      logFile.write("Target folder is unreachable.");
		      return;
	       }
	       foreach (DirectoryInfo subFolder in subFolders)
	       {
		      recursiveDelete(subFolder);
	       }
	   
	   
           // Subfolders are handled before this folder's files and before the empty check, so a
           // folder emptied by its children is removed in the same run.
           deleteFiles(folder, fileMask);
	    
           folderCount++;

	       // Any remaining file or subfolder keeps the folder, including files that match no mask.
	       if (isFolderEmpty(folder))
	       {
		      if (useLog || testMode)
		      {
		        logFile.write("Deleting empty folder " + folder.FullName);
		      }
	      
		      // Test mode only logs, and DeleteEmptyFolders set to false also keeps the folder.
		      if (!testMode && emptyFolder)
		      {
		        try
		        {
		           folder.Delete();
		           deletedFolderCount++;
		        }
		        catch
		        {
		           if (useLog)
		           {
		              logFile.write("Cannot delete folder " + folder.FullName);
		           }
		        }
		      }
	       }
        }

        public void deleteFiles(DirectoryInfo folder, string fileMask)
        {
	       FileInfo[] files;

	       // FileMask is a comma-separated list such as "*.log,*.tmp", and each mask is searched
	       // in turn; it must be set before a run.
	       string[] masks = fileMask.Split(',');

	       foreach (string mask in masks)
	       {

		      try
		      {
		        files = folder.GetFiles(mask);
		      }
		      catch
		      {
		        files = null;
		      }
	      
		      if (files != null)
		      {
		        foreach (FileInfo file in files)
		        {
		           DateTime fileTime = file.LastAccessTime;
		           if (mode == 1)
			        {
			           fileTime = file.LastWriteTime;
			        }
			        if (mode == 2)
			        {
                       fileTime = file.CreationTime;
			        }

		           TimeSpan timeSpan = runTime.Subtract(fileTime);

		           fileCount++;

			        // Age is truncated to whole minutes before comparing: with a retention of 60,
			        // a file 60.9 minutes old is kept and one 61.2 minutes old is deleted. A
			        // retention of 0 deletes files at least one minute old.
			        if ((int)timeSpan.TotalMinutes > timeToKeep)
			        {
			           // wir haben ein zu lange "abgelagertes" File gefunden
			           if (useLog || testMode)
			           {
			              logFile.write("Deleting file " + file.FullName);
			           }

			           if (!testMode)
			           {
			              if (archive)
			              {
			                 // The original is deleted only after a successful copy, so a failed
			                 // archive leaves the file in place.
			                 if (archiveFile(file))
			                 {
			                    // delete file
				                 try
				                 {
				                    file.Delete();
				                    deletedFileCount++;
				                 }
				                 catch
				                 {
				                    if (useLog)
				                    {
				                       logFile.write("Cannot delete file " + file.FullName);
				                    }
				                 }
			                 }
			                 else
			                 {
			                   if (useLog)
			                   {
			                      logFile.write("Cannot archive file " + file.FullName + ". File not deleted.");
			                   }
			                 }
				           }
				           else
				           {
				              // delete file
				              try
				              {
				                 file.Delete();
				                 deletedFileCount++;
				              }
				              catch
				              {
					              if (useLog)
					              {
					                 logFile.write("Cannot delete file " + file.FullName);
					              }
				              }
				           }
			           }
			        }
		        }
		      }
		      else
		      {
		        logFile.write("Target folder is unreachable.");
		      }
	       }
        }

        private bool archiveFile(FileInfo file)
        {
	       string newFileName = file.Name;

	       int counter = 0;

	       Console.WriteLine(file.Name);

	       // On a name clash a counter is inserted before the first dot: "report.tar.gz" becomes
	       // "report(1).tar.gz", then "report(2).tar.gz"; a name without a dot, such as "data",
	       // becomes "data(1)".
	       while (File.Exists(archivePath + "\\" + newFileName))
	       {
	          string[] nameParts = file.Name.Split('.');
	          counter++;
	          newFileName = nameParts[0] + '(' + counter.ToString() + ')';
	          if (nameParts.Length > 1)
	          {
	             for (int i = 1; i < nameParts.Length; i++)
	             {
	                newFileName = newFileName + '.' + nameParts[i];
	             }
	          }
	       }

	      try
	      {
	        // The archive folder and name are joined with a backslash, and CopyTo without an
	        // overwrite flag throws if the target exists, which is why the loop above picks a free
	        // name first.
	        file.CopyTo(archivePath + "\\" + newFileName);
	        if (useLog || testMode)
	        {
	           logFile.write("File " + file.FullName + " archived to " + archivePath + "\\" + newFileName);
	        }

	        return true;
	      }
	      catch
	      {
	        // Any copy failure is reported as false, and the caller then keeps the file.
	        return false;
	      }
        }

        private bool isFolderEmpty(DirectoryInfo folder)
        {
	       if (folder.GetFiles().Count() != 0)
	       {
	          return false;
	       }

	       if (folder.GetDirectories().Count() != 0)
	       {
	          return false;
	       }

	      return true;
        }

    }
}
