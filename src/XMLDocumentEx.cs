/*
 * Extends XmlDocument with helpers that copy the children of other nodes into this document under
 * a new element name, either adding a fresh element each call or merging into one existing
 * element. Parent locations are XPath strings, prefixed with // when missing so they match at any
 * depth; a null or blank parent means the root element. AddNodes calls AddNode per item and stops
 * at the first failure. Every method catches exceptions and reports success as a boolean, so a
 * document with no root element gives false.
 */
using System;
using System.Xml;

namespace Utils
{
    public sealed class XMLDocumentEx : XmlDocument
    {
        public Boolean AddNode(XmlNode oSource, String sName)
        {
            return AddNode(oSource, sName, null);
        }

        public Boolean AddNode(XmlNode oSource, String sName, String sParent)
        {
            try
            {
                if (sName != null && oSource != null)
                {
                    // Add a new XmlNode into the document Under sParent
                    XmlNode oNew = CreateElement(sName);
                    // Only the source's inner markup is copied, as text, so its own name and
                    // attributes are dropped and it may come from another document.
                    oNew.InnerXml = oSource.InnerXml;
                    // Existing parent node ?
                    if (sParent != null) sParent = sParent.Trim();
                    if (sParent == null || sParent.Equals(String.Empty))
                    {
                        DocumentElement.AppendChild(oNew);
                        return true;
                    }
                    // For example "items" becomes "//items", which selects the first items element
                    // anywhere in the document.
                    if (!sParent.StartsWith(@"//", StringComparison.Ordinal)) sParent = @"//" + sParent;
                    XmlNode oNode = SelectSingleNode(sParent);
                    if (oNode != null)
                    {
                        oNode.AppendChild(oNew);
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when the name or source is null, the parent path matches nothing, or any
            // step threw.
            return false;
        }

        public Boolean AddNodes(XmlNodeList oSourceList, String sName)
        {
            return AddNodes(oSourceList, sName, null);
        }

        public Boolean AddNodes(XmlNodeList oSourceList, String sName, String sParent)
        {
            try
            {
                if (oSourceList != null)
                {
                    // Go through every node in oSourceList until error occurs
                    for (int i = 0; i < oSourceList.Count; i++)
                    {
                        // Each item gets its own new element; items added before a failing one
                        // stay in the document.
                        if (!AddNode(oSourceList.Item(i), sName, sParent)) return false;
                    }

                    // An empty list also returns true.
                    return true;
                }
            }
            catch (Exception)
            {
            }
            // Only a null list or a thrown exception ends here.
            return false;
        }

        public Boolean MergeNode(XmlNode oSource, String sName)
        {
            return MergeNode(oSource, sName, null);
        }

        public Boolean MergeNode(XmlNode oSource, String sName, String sParent)
        {
            try
            {
                if (sName != null && oSource != null)
                {
                    XmlNode oExisting = null;
                    // Existing parent node ?
                    if (sParent != null) sParent = sParent.Trim();
                    if (sParent == null || sParent.Equals(String.Empty))
                    {
                        // With no parent, any element named sName at any depth is reused, not just
                        // a child of the root.
                        oExisting = SelectSingleNode(@"//" + sName);
                        // Create node if does not exist
                        if (oExisting == null)
                        {
                            oExisting = CreateElement(sName);
                            DocumentElement.AppendChild(oExisting);
                        }
                    }
                    else
                    {
                        if (!sParent.StartsWith(@"//", StringComparison.Ordinal)) sParent = @"//" + sParent;
                        XmlNode oNode = SelectSingleNode(sParent);
                        if (oNode != null)
                        {
                            // Here sName is a relative path, so only a child of the first matching
                            // parent is looked for.
                            oExisting = oNode.SelectSingleNode(sName);
                            // Create node if does not exist
                            if (oExisting == null)
                            {
                                oExisting = CreateElement(sName);
                                oNode.AppendChild(oExisting);
                            }
                        }
                    }

                    if (oExisting != null)
                    {
                        // Appends after existing content: existing <a><x/></a> merged with a
                        // source holding <y/> gives <a><x/><y/></a>.
                        oExisting.InnerXml += oSource.InnerXml;
                        return true;
                    }

                }
            }
            catch (Exception)
            {
            }
            // Reached when the name or source is null, the parent path matches nothing, or any
            // step threw.
            return false;
        }

    }
}
