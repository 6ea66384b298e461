/*
 * Exercises WebUtils.GetResponse against a one-shot HttpListener on a free loopback port and
 * against a temporary file URI, covering decoding, failures that yield an empty string, and an
 * address that is not a URI.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Utils.Tests
{
    public class WebUtilsTests
    {
        private const string Text = "Grüße, ☃";

        private static int FreePort()
        {
            // Port 0 lets the system pick an unused port; the probe is stopped so the HttpListener
            // can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Answers one request with the given status and body, and returns what GetResponse made of it.
        private static string Serve(int status, string contentType, byte[] body)
        {
            string address = "http://127.0.0.1:" + FreePort() + "/";
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(address);
                listener.Start();
                // GetContext blocks until a request arrives, so the reply runs on another task
                // while GetResponse sends the request; Wait then surfaces any exception from that
                // task.
                Task answer = Task.Run(() =>
                {
                    HttpListenerResponse response = listener.GetContext().Response;
                    response.StatusCode = status;
                    response.ContentType = contentType;
                    response.OutputStream.Write(body, 0, body.Length);
                    response.Close();
                });
                string result = WebUtils.GetResponse(address);
                answer.Wait();
                return result;
            }
        }

        [Fact]
        public void GetResponse_DecodesBodyAsUtf8WhateverCharsetIsDeclared()
        {
            // The header claims iso-8859-1 but the bytes are UTF-8; getting the text back shows
            // the declared charset is ignored.
            Assert.Equal(Text, Serve(200, "text/plain; charset=iso-8859-1", Encoding.UTF8.GetBytes(Text)));

            string file = Path.GetTempFileName();
            File.WriteAllText(file, Text);
            Assert.Equal(Text, WebUtils.GetResponse(new Uri(file).AbsoluteUri));
            File.Delete(file);
        }

        [Fact]
        public void GetResponse_FailureAfterTheRequestIsCreated_GivesEmpty()
        {
            Assert.Equal("", Serve(404, "text/plain", Encoding.UTF8.GetBytes("not found")));
            // Nothing listens on a fresh free port, so the connection fails.
            Assert.Equal("", WebUtils.GetResponse("http://127.0.0.1:" + FreePort() + "/"));
        }

        [Fact]
        public void GetResponse_NoAddress_Throws()
        {
            // A string that is not a URI fails before any request exists, and that exception
            // propagates.
            Assert.Throws<UriFormatException>(() => WebUtils.GetResponse("no address"));
        }
    }
}
