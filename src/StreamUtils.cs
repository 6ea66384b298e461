/*
 * Copies everything readable from one stream into another in 32 KB chunks until a read returns
 * zero bytes.
 */
using System.IO;

namespace Utils
{
    public static class StreamUtils
    {
        public static void CopyStream(Stream source, Stream destination)
        {
            byte[] buffer = new byte[32768];
            int bytesRead;
            do
            {
                bytesRead = source.Read(buffer, 0, buffer.Length);
                // The last pass writes zero bytes before the loop ends; neither stream is closed
                // or repositioned here.
                destination.Write(buffer, 0, bytesRead);
            }
            while (bytesRead != 0);
        }
    }
}
