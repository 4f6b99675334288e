using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using JALRAVIO.Common;

namespace JALRAVIO.MediaManager.MediaManager
{
	public static class ZipUtil
    {
        /// <summary>
        /// Generates the file list.
        /// </summary>
        /// <param name="Dir">The dir.</param>
        private static ArrayList GenerateFileList(string Dir)
        {
            ArrayList fils = new ArrayList();
            bool Empty = true;

            foreach (string file in LongDirectory.FindFiles(Dir))
            {
                fils.Add(file);
                Empty = false;
            }
            if (Empty && LongDirectory.FindDirectories(Dir).Count == 0)
            {
                fils.Add(Dir + "/");
            }

            foreach (string dirs in LongDirectory.FindDirectories(Dir))
            {
                foreach (object obj in GenerateFileList(dirs))
                {
                    fils.Add(obj);
                }
            }
            return fils;
        }

        /// <summary>
        /// Entries keep their relative paths under outputFolder. Entries without a file name, any
        /// name containing ".ini", and names with a parent segment are skipped.
        /// </summary>
        public static void UnZipFiles(Stream stream, string outputFolder, string password)
        {
            using ZipInputStream s = new ZipInputStream(stream);
            
            // Only a non-empty password is applied.
            if (password != null && password != string.Empty)
            {
                s.Password = password;
            }
            ZipEntry theEntry;

            while ((theEntry = s.GetNextEntry()) != null)
            {
                string directoryName = outputFolder;
                string fileName = LongFile.GetFileName(theEntry.Name);

                // Create a directory
                if (directoryName != "")
                {
                    LongDirectory.Create(directoryName);
                }
                if (fileName != String.Empty && theEntry.Name.IndexOf(".ini") < 0)
                {
                    if (HasParentSegment(theEntry.Name))
                    {
                        Globals.Log.Warn(String.Format("Skipping zip entry \"{0}\" because it points outside the output folder.", theEntry.Name));
                        continue;
                    }

                    //Open and write the output file from the strem
                    string fullFileName = (directoryName + @"\" + theEntry.Name).Replace(@"/", @"\").Replace(@"\ ", @"\");
                    string localDirectoryName = LongDirectory.GetDirectoryName(fullFileName);

                    // Check to see if there is a local directory if there isn't one create it
                    if (!LongFile.Exists(localDirectoryName))
                    {
                        LongDirectory.Create(localDirectoryName);
                    }

                    using LongFileStream streamWriter = new LongFileStream(fullFileName, FileMode.Create, System.IO.FileAccess.Write);
                    int size = 2048;
                    byte[] data = new byte[2048];
                    // Read returns 0 at the end of the current entry, which ends the copy.
                    for (; ; )
                    {
                        size = s.Read(data, 0, data.Length);
                        if (size > 0)
                        {
                            streamWriter.Write(data, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }

                    streamWriter.Close();
                }
            }

            s.Close();
        }
        /// <summary>
        /// True when any segment, once trimmed, is two or more dots only: "a/../b", "a\ ..\b" and
        /// "..." all count, while "." and "a..b" do not. Both separator kinds are split on.
        /// </summary>
        private static bool HasParentSegment(string entryName)
        {
            foreach (string segment in entryName.Split('/', '\\'))
            {
                string part = segment.Trim();
                if (part.Length >= 2 && part.Trim('.').Length == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public static void UnZipFiles(string zipPathAndFile, string outputFolder, string password, bool deleteZipFile)
        {
            // The file stream has no using of its own; disposing the ZipInputStream closes it, as
            // IsStreamOwner defaults to true. The zip is deleted only after extraction returns
            // without throwing.
            UnZipFiles(new LongFileStream(zipPathAndFile, FileMode.Open, System.IO.FileAccess.Read), outputFolder, password);

            if ( deleteZipFile )
            {
                LongFile.DeleteFile(zipPathAndFile);
            }
        }
    }
}
