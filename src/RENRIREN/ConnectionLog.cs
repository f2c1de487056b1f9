/*
 * Writes a per-connection text log. The constructor picks a file name under the application's logs
 * folder from the current time and the selected connection text. Each AddOutput call then appends
 * to that file.
 */
using System;
using System.IO;
using Microsoft.VisualBasic;

namespace RENRIREN
{
    public class ConnectionLog
    {
        private string ConnLogFile;
        private string SavedConnLogFile;

        /// <summary>
        /// Only builds the path; no file is created until the first AddOutput call.
        /// </summary>
        public ConnectionLog()
        {
            ConnLogFile = null;
            SavedConnLogFile = null;

            // Set up output/log files
            DateTime t = DateAndTime.Now;
            // Month, day, hour, minute and second are zero-padded to two digits, giving names of
            // the form yyyyMMdd_HHmmss_ followed by the connection text.
            string d = t.Year.ToString() + t.Month.ToString("00") + t.Day.ToString("00") + "_" +
            t.Hour.ToString("00") + t.Minute.ToString("00") + t.Second.ToString("00") + "_" +
            My.MyProject.Forms.frmMain.cbBsConnection.Text;
            if (!My.MyProject.Computer.FileSystem.DirectoryExists(My.MyProject.Application.Info.DirectoryPath + "\\logs\\"))
                My.MyProject.Computer.FileSystem.CreateDirectory(My.MyProject.Application.Info.DirectoryPath + "\\logs\\");
            ConnLogFile = My.MyProject.Application.Info.DirectoryPath +
            "\\logs\\" + d + ".log";
        }

        /// <summary> Appends text</summary>
        public void AddOutput(string message)
        {
            // Create appending stream
            using (StreamWriter outputStreamW = new StreamWriter(ConnLogFile, true))
            {
                // The text is written exactly as given, with no newline added, so callers supply
                // their own line ends.
                outputStreamW.Write(message);

                // Close stream
                outputStreamW.Close();
            }
        }
    }
}
