/*
 * Sends one local file to a URL as a multipart/form-data POST and returns the response body as
 * text. The two shorter overloads supply the form field name "file" and the content type
 * "application/octet-stream", then pass everything to the full overload. That overload writes a
 * part header, copies the file in chunks, then writes a closing boundary. The declared
 * ContentLength is the sum of those three pieces, so they must stay in step.
 */
using System;
using System.IO;
using System.Net;

namespace Shared.Utils
{
    public class WebUtils
    {
        public static string UploadFile(string url, string filename)
        {
            return UploadFile(url, filename, "file", "application/octet-stream");
        }

        public static string UploadFile(string url, string filename, string formFileName)
        {
            return UploadFile(url, filename, formFileName, "application/octet-stream");
        }

        public static string UploadFile(string url, string filename, string formFileName, string contentType)
        {
            // The boundary comes from the current clock ticks in hex. The same string must appear
            // in the Content-Type header, the part header and the closing marker.
            string formDataBoundary = @"------------" + DateTime.Now.Ticks.ToString("x");

            // Create the request
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "multipart/form-data; boundary=" + formDataBoundary;
            request.Method = "POST";
            request.KeepAlive = true;
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;

            System.Text.StringBuilder formDataTextBuilder = new System.Text.StringBuilder();
            formDataTextBuilder.Append("--");
            formDataTextBuilder.Append(formDataBoundary);
            formDataTextBuilder.Append("\r\n");
            formDataTextBuilder.Append("Content-Disposition: form-data; name=\"");
            formDataTextBuilder.Append(formFileName);
            formDataTextBuilder.Append("\"; filename=\"");
            formDataTextBuilder.Append(Path.GetFileName(filename));
            formDataTextBuilder.Append("\"");
            formDataTextBuilder.Append("\r\n");
            formDataTextBuilder.Append("Content-Type: ");

            formDataTextBuilder.Append(contentType);
            formDataTextBuilder.Append("\r\n");
            formDataTextBuilder.Append("\r\n");
            string formDataText = formDataTextBuilder.ToString();

            // The header is UTF-8 encoded so non-ASCII file names keep their characters. The
            // closing marker holds only ASCII.
            byte[] formDataBytes = System.Text.Encoding.UTF8.GetBytes(formDataText);
            byte[] boundaryBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + formDataBoundary + "--\r\n");

            FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);

            // Counts header bytes, raw file bytes and closing marker bytes. For example, a
            // 120-byte header, a 5000-byte file and a 40-byte marker give 5160.
            long contentLength = formDataBytes.Length + fileStream.Length + boundaryBytes.Length;
            request.ContentLength = contentLength;


            // Write out the data
            Stream requestStream = request.GetRequestStream();
            requestStream.Write(formDataBytes, 0, formDataBytes.Length);

            // The buffer is the smaller of 4096 and the file length, so a 1000-byte file uses a
            // 1000-byte buffer. An empty file gets a zero-length buffer, and the loop ends at
            // once.
            byte[] buffer = new Byte[(int)(Math.Min(4096, (int)fileStream.Length))];
            int bytesRead = 0;
            while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
            {
                requestStream.Write(buffer, 0, bytesRead);
            }
            fileStream.Close();

            // This boundary ends with the closing "--" marker that multipart uses.
            requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
            requestStream.Close();

            // Get the response and convert it to a string
            WebResponse response = request.GetResponse();
            Stream responseStream = response.GetResponseStream();
            // Reads the body to the end with StreamReader's default UTF-8 decoding.
            StreamReader responseStreamReader = new StreamReader(responseStream);

            return responseStreamReader.ReadToEnd();
        }
    }
}
