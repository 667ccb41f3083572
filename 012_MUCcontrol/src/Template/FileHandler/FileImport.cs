/*
 * Lists the files in a directory, classifies each with CommonFileProperties.determineFileType, and
 * gives the first Access-type file to a fresh Access instance together with the list of all types
 * found. setDeviceData is the main path: it picks the Access file, stores its path in both the out
 * parameter and the filePath field, and lets createDataMember fill the devices. Every method
 * builds paths by joining the directory and the file name with a backslash.
 */
using System.Collections.Generic;
using System.IO;
using CommonData;
using MUCcontrol.Template.FileHandler;

namespace MUCcontrol.Template.FileHandler
{
    public class FileImport
    {

        public string path;
        public string filePath;



        /// <summary>
        /// Replaced by a new instance on each setDeviceData call that finds an Access file.
        /// </summary>
        public Access accessFile = new Access();

        // constructor
        public FileImport()
        {
        }



        /// <summary>
        /// Count the files in the given directory
        /// </summary>
        /// <param name="path">Path where the data files are located.</param>
        public int countFiles(string path)
        {

            // Counts only files directly in the folder, not in subfolders; GetFiles throws if the
            // directory does not exist.
            DirectoryInfo di = new DirectoryInfo(path);
            return di.GetFiles().Length;

        }

        /// <summary>
        /// Check the files in the given directory
        /// </summary>
        /// <param name="path">Path where the data files are located.</param>
        public CommonResult checkFiles(string path)
        {

            CommonResult cResult = new CommonResult();
            // the check only counts errors: a folder without any passes
            cResult.success = true;
            // An exception such as a missing directory is swallowed, and the result is returned as
            // it stands.
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                FileInfo[] Files = di.GetFiles();
                if (Files != null && Files.Length > 0)
                {
                    foreach (FileInfo fi in Files)
                    {

                        if (fi.Exists)
                        {
                            string filePath = fi.DirectoryName + @"\" + fi.Name;

                            bool pushAllowed;
                            var fileType = CommonFileProperties.determineFileType(filePath, out pushAllowed);
                        }
                    }
                }

                // success drops to false only when errorCount is above zero.
                if (cResult.errorCount > 0)
                    cResult.success = false;
            }
            catch
            {
            }
            return cResult;

        }

        /// <summary>
        /// Create device data
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public CommonResult setDeviceData(string path, DeviceList devices, out string filePath)
        {
            // path must name an existing directory, because GetFiles throws otherwise, even when
            // devices is null.
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fi = di.GetFiles();
            filePath = null;



            // Stays null, and is returned as null, when devices is null, the folder is empty or no
            // file is classified as Access.
            CommonResult cResult = null;
            if (devices == null)
                return null;
            if (fi != null && fi.Length > 0)
            {

                this.filePath = getFilePathByFileType(fi, CommonFileProperties.FileType.Access);
                if(this.filePath != null)
                {
                    filePath = this.filePath;
                    // A new Access starts with every column item at pos -1, so positions come from
                    // this file rather than from an earlier import.
                    accessFile = new Access();
                    accessFile.filePath = filePath;
                    cResult = new CommonResult();
                    // Starts as success because createDataMember only ever sets it false.
                    cResult.success = true;

                    // getFileTypes lists the folder again. A null list, which is returned for an
                    // empty folder, turns off the Default meter fallback in Access.
                    List<CommonFileProperties.FileType> FileTypeList = getFileTypes(path);
                    accessFile.FileTypeList = FileTypeList;
                    
                    accessFile.createDataMember(ref cResult, devices);
                }
            }
            if(cResult != null && cResult.errorCount > 0)
                cResult.success = false;
            return cResult;

        }

        /// <summary>
        /// Get the path of the first file of the given type
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string getFilePathByFileType(string path, CommonFileProperties.FileType fileType)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fi = di.GetFiles();
            return getFilePathByFileType(fi, fileType);

        }
        /// <summary>
        /// Returns the first file, in GetFiles order, that determineFileType classifies as the
        /// requested type, or null if none matches.
        /// </summary>
        private string getFilePathByFileType(FileInfo[] fi, CommonFileProperties.FileType fileType)
        {
            if (fi != null && fi.Length > 0)
            {

                foreach(FileInfo f in fi)
                {
                    if(f.Exists)
                    {
                        string filePath = f.DirectoryName + @"\" + f.Name;
                        bool pushAllowed;
                        var ft = CommonFileProperties.determineFileType(filePath, out pushAllowed);
                        if(fileType == ft)
                            return filePath;
                    }
                }
                
               
            }
            return null;

        }


        public List<CommonFileProperties.FileType> getFileTypes(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fi = di.GetFiles();
            return getFileTypes(fi);

        }
        /// <summary>
        /// Keeps one entry per file, duplicates included, which is enough for the Contains checks
        /// in Access; an empty result becomes null.
        /// </summary>
        private List<CommonFileProperties.FileType> getFileTypes(FileInfo[] fi)
        {
            List<CommonFileProperties.FileType> result = new List<CommonFileProperties.FileType>();


            if (fi != null && fi.Length > 0)
            {

                foreach(FileInfo f in fi)
                {
                    if(f.Exists)
                    {
                        string filePath = f.DirectoryName + @"\" + f.Name;
                        bool pushAllowed;
                        var ft = CommonFileProperties.determineFileType(filePath, out pushAllowed);

                        result.Add(ft);
                    }
                }
                
               
            }

            if(result.Count == 0)
            {
                result = null;
            }
            return result;


        }

    }
}
