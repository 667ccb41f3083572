/*
 * Scans a folder for the task and access CSV files and builds the job list from them, typing each
 * file with CommonFileProperties.determineFileType. checkFiles only syntax-checks the task file.
 * createJobs reads jobs from the task file through Task.createDataMember and splits multi-ID rows
 * into cloned jobs. It then fills in login and connection data from the access file through
 * Access.createDataMember, and finally sets each job's import status and retry count. The taskFile
 * and filePath fields keep the paths found by the last call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using CommonData;
using MUCcontrol.Remoting;


namespace MUCcontrol.Remoting.FileHandler
{
    /// <summary>
    /// <p>Beschreibung:
    /// Allgemeine Eigenschaften aller FSC-Dateien.
    /// </p>
    /// </summary>
    public class FileImport
    {
        /// <summary>
        /// Quellpfad.
        /// </summary>
        public string path;
        /// <summary>
        /// Quelldatei.
        /// </summary>
        public string filePath;
        /// <summary>
        /// Task-/Aufgabendatei.
        /// </summary>
        public Task taskFile = new Task();
        /// <summary>
        /// Zähle die Dateien.
        /// </summary>
        /// <param name="path">Pfad</param>
        /// <returns>Anzahl der Dateien im Pfad.</returns>
        public int countFiles(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            // GetFiles without options lists only files directly in the folder, not in subfolders.
            return di.GetFiles().Length;
        }
        /// <summary>
        /// Verproben ob Dateien vorhanden sind.
        /// </summary>
        /// <param name="path">Pfad</param>
        /// <returns>Ergebnis</returns>
        public CommonResult checkFiles(string path)
        {
            CommonResult cResult = new CommonResult();
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);

                FileInfo[] f1 = di.GetFiles();
                if (f1 != null && f1.Length > 0)
                {
                    // Every file is opened to read its type; if several are task files, the last
                    // one listed is kept.
                    foreach (FileInfo fi in f1)
                    {
                        if (fi.Exists)
                        {
                            string aFilePath = fi.DirectoryName + @"\" + fi.Name;
                            bool ignoreFileHeader;
                            CommonFileProperties.FileType fileType = CommonFileProperties.determineFileType(aFilePath, out ignoreFileHeader);

                            switch (fileType)
                            {

                                // Task-Datei
                                case CommonFileProperties.FileType.task:
                                    taskFile.filePath = aFilePath;
                                    taskFile.fileName = fi.Name;
                                    break;
                            }
                        }
                    }
                    if (taskFile.filePath != null)
                    {
                        // success is set before the check because checkCSVSyntax only clears it on
                        // an exception.
                        cResult.success = true;
                        cResult.noticeSyntaxCheckTitle(taskFile.fileName);
                        taskFile.checkCSVSyntax(ref cResult);
                        cResult.noticeSyntaxCheckResult(cResult.success);
                    }
                }
                // Empty required cells only raise errorCount, so this step turns them into a
                // failed result. Exceptions such as a missing folder are swallowed, and the result
                // is returned as it stands.
                if (cResult.errorCount > 0)
                {
                    cResult.success = false;
                }
            }
            catch { }
            return cResult;
        }
        /// <summary>
        /// Erstellt die Jobliste.
        /// </summary>
        /// <param name="path">Pfad</param>
        /// <param name="jobs">Joblist</param>
        /// <returns>Ergebnis</returns>
        public CommonResult createJobs(string path, Dictionary<string, Job> jobs)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fis = di.GetFiles();

            CommonResult cResult = null;

            // Without a job dictionary, or when no task file is found, null is returned.
            if (jobs == null) return null;

            if (fis != null && fis.Length > 0)
            {    
                // getFilePathByFileType returns the first task file in listing order.
                if ((filePath = getFilePathByFileType(fis, CommonFileProperties.FileType.task)) != null)
                {
                    taskFile.filePath = filePath;

                    cResult = new CommonResult();
                    cResult.success = true;

                    Job job;
                    long linenumber = cResult.currentLinenumber;
                    // The loop runs while currentLinenumber has not fallen behind linenumber. Each
                    // stored job resets linenumber to the reported position, and the
                    // post-increment then requires the next call to advance. Example: after a job
                    // at position 5, 5 >= 5 passes and linenumber becomes 6; if the next call
                    // leaves the position at 5, 5 >= 6 ends the loop.
                    while (cResult.currentLinenumber >= linenumber++)
                    {
                        if (taskFile.createDataMember(ref cResult, out job) == true)
                        {
                            if (job == null) break;
                            if (job.serverId != null)
                            {
                                try
                                {
                                    // A serverId with several CSV parts becomes one copy per ID,
                                    // made by binary serialization, so the copies share no
                                    // objects. Dictionary.Add throws on a duplicate key; the catch
                                    // then drops that job and any remaining copies from the same
                                    // row.
                                    string[] sa = Parser.CSV.getCSVParts(job.serverId);
                                    if (sa.Length >= 2)
                                    {
                                        job.serverId = "";
                                        foreach (string s in sa)
                                        {
                                            Job jobN = CloneManager.Clone(job);
                                            jobN.serverId = s;
                                            jobs.Add(jobN.key, jobN);
                                        }
                                    }
                                    else
                                    {
                                        jobs.Add(job.key, job);
                                    }
                                }
                                catch { }

                                linenumber = cResult.currentLinenumber;
                            }
                        }
                    }

                    // Access data is merged only when at least one job exists. A new result
                    // replaces the task result, so the returned result reflects the access pass.
                    if (jobs.Count > 0)
                    {
                        if ((filePath = getFilePathByFileType(fis, CommonFileProperties.FileType.access)) != null)
                        {
                            Access accFile = new Access();
                            accFile.filePath = filePath;

                            cResult = new CommonResult();
                            cResult.success = true;

                            accFile.createDataMember(ref cResult, jobs);
                        }
                    }

                    foreach (Job tmpJob in jobs.Values)
                    {
                        // For a Ready job, maxConnectRetries is raised to the largest maxRetries
                        // among its Ready actions. For example, actions with 2 and 5 retries lift
                        // a value of 3 to 5, while a value already higher stays.
                        tmpJob.checkImportStatus();
                        foreach (Job.Action tmpAction in tmpJob.actions.Values)
                        {
                            if (tmpJob.Status == Job.eStatus.Ready && tmpAction.Status == Job.eStatus.Ready)
                            {
                                if (tmpAction.maxRetries > tmpJob.maxConnectRetries)
                                    tmpJob.maxConnectRetries = tmpAction.maxRetries;
                            }
                        }
                    }
                }
            }
            // Any counted error turns the result into a failure.
            if (cResult != null && cResult.errorCount > 0)
            {
                cResult.success = false;
            }
            return cResult;
        }
        /// <summary>
        /// Lese den Pfad aller Dateien aus.
        /// </summary>
        /// <param name="fi">DateiNamensarray</param>
        /// <param name="fileType">Typ der Datei</param>
        /// <returns>Pfad aller Dateien der jeweiligen FileInfo</returns>
        private string getFilePathByFileType(FileInfo[] fi, CommonFileProperties.FileType fileType)
        {
            // Each file is opened to read its type, and the first file of the requested type is
            // returned; null means none was found.
            if (fi != null && fi.Length > 0)
            {
                foreach (FileInfo aFi in fi)
                {
                    if (aFi.Exists)
                    {
                        string aFilePath = aFi.DirectoryName + @"\" + aFi.Name;

                        Boolean ignoreFileHeader;
                        CommonFileProperties.FileType testFileType = CommonFileProperties.determineFileType(aFilePath, out ignoreFileHeader);
                        if (fileType == testFileType)
                        {
                            return aFilePath;
                        }
                       
                    }
                }
            }
            return null;
        }

    }
}
