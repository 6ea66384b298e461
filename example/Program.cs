/*
 * Fetches each command-line address with WebUtils.GetResponse, parses every non-empty answer as
 * XML and merges its root's children into one <users> document. It then prints one line per
 * /users/user element from its child elements and finally writes the merged document to standard
 * output.
 */
using System;
using System.IO;
using System.Xml;

namespace Utils
{
    /// <summary>
    /// Merges the users of every answer into one &lt;users&gt; document, prints a line for each
    /// user and then the document itself.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            XMLDocumentEx oUsers = new XMLDocumentEx();
            oUsers.LoadXml("<users/>");
            foreach (string sAddress in args)
            {
                string sAnswer = WebUtils.GetResponse(sAddress);
                // GetResponse gives an empty string when the request fails, so the address is
                // reported and skipped; a non-empty answer that is not well-formed XML makes
                // LoadXml throw and ends the run.
                if (sAnswer.Length == 0)
                {
                    Console.Error.WriteLine("No answer from " + sAddress);
                    continue;
                }
                XmlDocument oAnswer = new XmlDocument();
                oAnswer.LoadXml(sAnswer);
                oUsers.MergeNode(oAnswer.DocumentElement, "users");
            }

            foreach (XmlNode oUser in oUsers.SelectNodes("/users/user"))
            {
                SimpleUserInfo oInfo = new SimpleUserInfo();
                // A missing or non-numeric Uid leaves lUid at 0.
                long.TryParse(Child(oUser, "Uid"), out long lUid);
                oInfo.Uid = lUid;
                oInfo.Name = Child(oUser, "Name");
                oInfo.LastName = Child(oUser, "LastName");
                oInfo.NickName = Child(oUser, "NickName");
                oInfo.Country = Child(oUser, "Country");
                oInfo.City = Child(oUser, "City");
                oInfo.PhotoUrl = Child(oUser, "PhotoUrl");
                Console.WriteLine("{0}: {1} {2} ({3}), {4}, {5}, {6}", oInfo.Uid, oInfo.Name, oInfo.LastName,
                    oInfo.NickName, oInfo.City, oInfo.Country, oInfo.PhotoUrl);
            }

            using (MemoryStream oStream = new MemoryStream())
            using (Stream oOutput = Console.OpenStandardOutput())
            {
                oUsers.Save(oStream);
                // Save leaves the stream at its end and CopyStream copies from the current
                // position, so without rewinding nothing would be written.
                oStream.Position = 0;
                StreamUtils.CopyStream(oStream, oOutput);
            }
            Console.WriteLine();
        }

        private static string Child(XmlNode oNode, string sName)
        {
            XmlNode oChild = oNode.SelectSingleNode(sName);
            // A missing child gives null, which the format prints as an empty field.
            return oChild == null ? null : oChild.InnerText;
        }
    }
}
