using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Diagnostics;

using Shared.Utils;
using SyrovioSetupInfo;

using Debug = System.Diagnostics.Debug;

namespace Logic.Metrics
{
    /// <summary>
    /// This class will be collecting metric events (IMetricsEvent) 
    /// and dumping them to a file once told to do so (see GameFinished())
    /// 
    /// </summary>
    public class MetricsManager
    {
        /// <summary>
        /// Null until Create() runs and again after Destroy(); callers must check Instance before
        /// use.
        /// </summary>
        private static MetricsManager instance = null;
        public static MetricsManager Instance
        {
            get
            {
                return instance;
            }
        }

        public const string MetricsURL = "http://metrics.example/metrics/add_metrics.php";

        /// <summary>
        /// Events are kept in arrival order, so the file lists them in the order they were added.
        /// </summary>
        private List<IMetricsEvent> gameEventsBuffer = new List<IMetricsEvent>(256);

        /// <summary>
        /// When false, GameFinished blocks the caller for the whole file write and upload.
        /// </summary>
        public static bool UseMultithread = true;

        /// <summary>
        /// Set only after both the save and the upload succeed; a failure at either step leaves it
        /// false.
        /// </summary>
        private bool finishedSendingInfo = false;

        /// <summary>
        /// A file for dumping the game metrics
        /// </summary>
        private FileStream file = null;

        /// <summary>
        /// A stream-writer for saving to the opened file stream
        /// </summary>
        private StreamWriter writer = null;

        public MetricsManager()
        {
        }

        /// <summary>
        /// As events take place, this method will be invoked so that the events can be saved
        /// by the game metrics thread.
        /// 
        /// This method assumes that events are going to arrive *sequentially* in time and because of that
        /// it just needs to append new events at the end of the buffer to provide a chronological
        /// set of events to analyze.
        /// </summary>
        /// <param name="metricsEvent"></param>
        public void AddMetricsEvent(IMetricsEvent metricsEvent)
        {
            gameEventsBuffer.Add(metricsEvent);
        }

        /// <summary>
        /// Tells the metrics manager that the game did finish so that it can
        /// start sending metrics data to the backend server.
        /// 
        /// Take into account that this method spanws a new system thread (Thread) to send
        /// all data to the backend server with its own procedure.
        /// This option was taken to avoid lag in he main game thread while sending the data
        /// </summary>
        public void GameFinished()
        {
            // The buffer is not locked, so events added while the thread runs may or may not be
            // written.
            if(UseMultithread)
            {
                System.Threading.Thread thread   = new System.Threading.Thread(new ThreadStart(MetricsThreadMain));
                thread.Name     = "Metrics Thread";
                thread.Start();
            }
            else
            {
                MetricsThreadMain();
            }
        }

        /// <summary>
        /// Generates a file name for a game metric file from the user name and the current time
        /// </summary>
        /// <returns></returns>
        private string GenerateFilename()
        {
            DateTime time   = DateTime.Now;
            

            // Argument 6 is the user name and 0 to 5 are the time parts; 2024-03-05 09:07:02 gives
            // "Metrics_name_20240305_090702.txt". Two calls within the same second for one user
            // name produce the same file name.
            string filename = String.Format("AlviTra/Metrics/Metrics_{6}_{0:0000}{1:00}{2:00}_{3:00}{4:00}{5:00}.txt", 
                                            time.Year, time.Month, time.Day,
                                            time.Hour, time.Minute, time.Second, Environment.UserName);
            // The relative path from the format string is combined with the application data
            // folder, so the file sits in a subfolder there.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            filename    = Path.Combine(path, filename);

            return filename;
        }

        /// <summary>
        /// This method is the entry point for all code run in the metrics thread.
        /// 
        /// This method will:
        /// 
        /// - Generate a new name for the metrics file to save the collected data
        /// - Open a new file stream for saving the metrics data buffer
        /// - Send (inside this thread) the new file to the metrics
        ///   serving page
        /// 
        /// </summary>
        public void MetricsThreadMain()
        {
            string filename = "";
            // The filename comes back by ref so the upload step sends exactly the file that was
            // just written.
            bool result     = SaveInfoToFile(ref filename);

            // Without a saved file there is nothing to upload, so the upload is skipped.
            if(!result)
            {
                Log.WriteLine("Error saving metrics info to file! Can't send the info to the server either!");
                return;
            }

            result = SendInfoToServer(filename);
            if(!result)
            {
                Log.WriteLine("Error sending metrics info to the server!");
                return;
            }

            finishedSendingInfo = true;
        }

        /// <summary>
        /// Does the actual save to file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private bool SaveInfoToFile(ref string filename)
        {
            try
            {
                filename       = GenerateFilename();
                Log.WriteLine("Saving metrics to file: " + filename);

                string dirname = Path.GetDirectoryName(filename);
                if (!Directory.Exists(dirname))
                {
                    Directory.CreateDirectory(dirname);
                }

                // FileMode.Create overwrites an existing file with the same name.
                file        = new FileStream(filename, FileMode.Create);
                writer      = new StreamWriter(file);

                //
                // Write every event in the buffer
                //
                for(int i = 0; i < gameEventsBuffer.Count; ++i)
                {
                    // One line per event; the Load methods read back the format that SaveToString
                    // writes.
                    writer.WriteLine(gameEventsBuffer[i].SaveToString());
                }
            }
            catch (Exception e)
            {
                Log.WriteLine("Error saving metrics to file");
                Log.WriteLine(e.ToString());
                // Cleared so the caller never gets the path of a file that is partly written.
                filename = "";
                return false;
            }
            finally
            {  
                // Closing the writer flushes the buffered text; if only the file were closed, the
                // last lines could be lost.
                if(writer != null)
                {
                    writer.Close();
                }
                if(file != null)
                {
                    file.Close();
                }

                // Both fields are reset so a later save starts with no leftover streams.
                file = null;
                writer = null;
            }

            return true;
        }

        /// <summary>
        /// Does the actual sending of the file containing the metrics (saved with SaveInfoToFile)
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private bool SendInfoToServer(string filename)
        {
            bool result = true;

            try
            {
                // Now upload the file to the given URL
                string response = WebUtils.UploadFile(MetricsURL, filename, "file");
                Log.WriteLine("Finished uploading file. Response = " + response);
            }
            catch(Exception e)
            {
                // Errors are logged and turned into a false result, so an upload failure never
                // reaches the metrics thread as an exception.
                result = false;
                Log.WriteLine("Error uploading file " + filename + " to the server: " + MetricsURL);
                Log.WriteLine(e.ToString());
            }

            return result;
        }

        /// <summary>
        /// This method must be called to create the singleton metrics manager before
        /// any other method call will work as expected (mainly, Instance will be null).
        /// </summary>
        public static void Create()
        {
            // In release builds the assert is gone, and a second Create keeps the first instance.
            Debug.Assert(instance == null, "Trying to create the singleton twice!");

            if(instance == null)
            {
                instance    = new MetricsManager();
            }
        }

        /// <summary>
        /// This other method must be called before deleting the program (this class wouldn't
        /// be destroyed automatically)
        /// </summary>
        public static void Destroy()
        {
            Debug.Assert(instance != null, "Destroying a singleton already destroyed (or never created)");

            // Events held by the dropped instance are not saved unless GameFinished ran first.
            instance    = null;
        }
    }
}
