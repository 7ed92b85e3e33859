/*
 * Loads and saves objects of type T as XML through XmlSerializer, writing failures to Log and
 * returning default(T) or false instead of throwing. Both Load and Save accept extra types for the
 * serializer. The private LogFileContents writes a stream's text to Log line by line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Shared.Utils
{
    public class GenericIO<T>
    {
        public GenericIO() { }

        /// <summary>
        /// Loads the file into an object of type T, using the given extra types to aid the deserialization.
        /// </summary>
        public static T Load(string filename, params Type[] extraTypes)
        {
            // data stays default(T) when the document's root does not match what the serializer
            // expects, so a wrong file and a failed read give the same result.
            T data = default(T);
            StreamReader reader = null; 
            try
            {
                reader = new StreamReader(filename);
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.IgnoreComments = true;
                XmlReader xmlReader = XmlReader.Create(reader, readerSettings);
                XmlSerializer serializer;
                // With params, a call that passes no extra types gets an empty array, not null, so
                // the extraTypes constructor is used then too; null arrives only when a caller
                // passes it explicitly.
                if (extraTypes != null)
                {
                    serializer = new XmlSerializer(typeof(T), extraTypes);
                }
                else
                {
                    serializer = new XmlSerializer(typeof(T));
                }
                // CanDeserialize checks whether the reader's current element matches T's root
                // element; if it does not, nothing is read.
                if (serializer.CanDeserialize(xmlReader))
                {
                    object tempData = serializer.Deserialize(xmlReader);
                    data = (T)tempData;
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine("Error loading object of type " + typeof(T).ToString() + " from file: " + filename);
                Log.WriteLine(ex.ToString());
                return default(T);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return data;
        }

        public static bool Save(T obj, string filename, params Type[] extraTypes)
        {
            bool ret = true;
            StreamWriter writer = null;
            try
            {
                // StreamWriter creates or overwrites the file, so a failed Serialize leaves a
                // partial file while Save returns false.
                writer = new StreamWriter(filename);
                XmlSerializer serializer;                
                if (extraTypes != null)
                {
                    serializer = new XmlSerializer(typeof(T), extraTypes);
                }
                else
                {
                    serializer = new XmlSerializer(typeof(T));
                }
                serializer.Serialize(writer, (object)obj);
            }
            catch (Exception ex)
            {
                Log.WriteLine("Error serializing object of type " + obj.GetType() + " to file: " + filename);
                Log.WriteLine(ex.ToString());
                ret = false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
            return ret;
        }

        /// <summary>
        /// Trace the given filename contents
        /// </summary>
        private static void LogFileContents(Stream reader)
        {
            if (reader != null && reader.CanRead)
            {
                Log.WriteLine("File Contents");
                Log.WriteLine("");
                // Rewinds to the start, so the stream must be seekable. Each CR or LF ends a line,
                // and the empty line between a CR and LF pair is not logged.
                reader.Seek(0, SeekOrigin.Begin);
                string content = "";
                int data = 0;
                while (data >= 0)
                {
                    data = reader.ReadByte();
                    if (data == '\n' || data == '\r')
                    {
                        if (content.Length > 0)
                        {
                            Log.Write(content);
                        }
                        content = "";
                    }
                    else
                    {
                        content += (char)data;
                    }
                }
                if (content.Length > 0)
                {
                    Log.Write(content);
                }
            }
        }
    }
}
