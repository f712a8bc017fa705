/*
 * Copies the working database file to a timestamped copy in a relative backup folder, and restores
 * it from a chosen file, overwriting any existing one.
 */
using System;

namespace miritec.utils
{
    class backup
    {
        public void dataBackup()
        {
            // Parts are not zero-padded, so 9:05:07 gives _9_5_7; a second backup in the same
            // second replaces the first through the delete below.
            string backupFileName = "dorsavik_" + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "_" + DateTime.Now.Minute + "_" + DateTime.Now.Second;
            var created = "backup\\" + backupFileName + ".db";
            if (!System.IO.File.Exists(created))
            {
                System.IO.File.Copy("miritec.db", created);
            }
            else
            {
                System.IO.File.Delete(created);
                System.IO.File.Copy("miritec.db", created);
            }
        }

        public void getBackup(string selectedFile)
        {
            if (!System.IO.File.Exists("miritec.db"))
            {
                System.IO.File.Copy(selectedFile, "miritec.db");
            }
            else
            {
                try
                {
                    System.IO.File.Copy(selectedFile, "miritec.db", true);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
    }
}
