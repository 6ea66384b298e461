/*
 * Fetches a URL and returns its body decoded as UTF-8, or an empty string when creating, sending
 * or reading the request fails.
 */
using System.IO;
using System.Net;
using System.Text;

namespace Utils
{
    public static class WebUtils
    {
        public static string GetResponse(string strRequest)
        {
            // Left empty if any step throws, so an empty result covers both failure and an empty
            // body.
            string strResult = string.Empty;
            WebRequest req = WebRequest.Create(strRequest);
            WebResponse res = null;
            Stream stream = null;
            try
            {
                res = req.GetResponse();
                stream = res.GetResponseStream();
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    strResult = reader.ReadToEnd();
                }
            }
            catch { }
            finally
            {
                // Runs even after a failed read; disposing the reader normally closes the stream
                // already, so this is a second close in that path.
                if (stream != null) stream.Close();
                if (res != null) res.Close();
            }
            return strResult;
        }
    }
}
