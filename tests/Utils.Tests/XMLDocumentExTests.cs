/*
 * Tests XMLDocumentEx's AddNode, AddNodes and MergeNode by comparing OuterXml after each call.
 * Sources come from separate documents, so every copy crosses documents. AddNode puts a new
 * element holding the source's children under the root or under the first element matching the
 * trimmed parent name, while MergeNode reuses an existing element of that name; both return false
 * and leave the document unchanged on null or missing inputs.
 */
using System.Xml;
using Xunit;

namespace Utils.Tests
{
    public class XMLDocumentExTests
    {
        private static XMLDocumentEx Doc(string xml)
        {
            XMLDocumentEx doc = new XMLDocumentEx();
            doc.LoadXml(xml);
            return doc;
        }

        private static XmlNode Source(string xml)
        {
            return Doc(xml).DocumentElement;
        }

        [Fact]
        public void AddNode_NoParent_CopiesChildrenUnderNewNameIntoRoot()
        {
            XMLDocumentEx doc = Doc("<root><a/></root>");

            // The source's id attribute and element name are dropped; only its children are
            // copied.
            Assert.True(doc.AddNode(Source("<src id='1'><x>1</x><y/></src>"), "item"));

            Assert.Equal("<root><a /><item><x>1</x><y /></item></root>", doc.OuterXml);
        }

        [Fact]
        public void AddNode_BareParentName_FirstMatchAnywhereReceivesIt()
        {
            XMLDocumentEx doc = Doc("<root><g><items /></g><items /></root>");

            // The padded name is trimmed, and the items inside g comes first in document order.
            Assert.True(doc.AddNode(Source("<src><x /></src>"), "item", " items "));

            Assert.Equal("<root><g><items><item><x /></item></items></g><items /></root>", doc.OuterXml);
        }

        [Fact]
        public void AddNode_FalseCases()
        {
            XMLDocumentEx doc = Doc("<root />");
            XmlNode source = Source("<src><x /></src>");

            Assert.False(doc.AddNode(source, null));
            Assert.False(doc.AddNode(null, "item"));
            Assert.False(doc.AddNode(source, "item", "missing"));
            // A document with no root element has nowhere to add.
            Assert.False(new XMLDocumentEx().AddNode(source, "item"));
            Assert.Equal("<root />", doc.OuterXml);
        }

        [Fact]
        public void AddNodes_StopsAtFirstFailureKeepingEarlierOnes()
        {
            XMLDocumentEx doc = Doc("<root />");
            XmlNode list = Source("<list><a><x /></a><b /><c><z /></c></list>");
            // "]]>" cannot be written inside CDATA, so copying b fails.
            list.ChildNodes[1].AppendChild(list.OwnerDocument.CreateCDataSection("]]>"));

            // a is copied, b fails, c is never tried, and no empty item is left for b.
            Assert.False(doc.AddNodes(list.ChildNodes, "item"));

            Assert.Equal("<root><item><x /></item></root>", doc.OuterXml);
        }

        [Fact]
        public void AddNodes_EmptyListTrue_NullListFalse()
        {
            XMLDocumentEx doc = Doc("<root />");

            // An empty list counts as success.
            Assert.True(doc.AddNodes(doc.SelectNodes("//none"), "item"));
            Assert.False(doc.AddNodes(null, "item"));
        }

        [Fact]
        public void MergeNode_NoParent_ReusesFirstMatchAnywhereElseMakesOneUnderRoot()
        {
            XMLDocumentEx doc = Doc("<root><g><items><old /></items></g></root>");

            Assert.True(doc.MergeNode(Source("<src><x /></src>"), "items"));
            // No other element exists, so one is created under the root.
            Assert.True(doc.MergeNode(Source("<src><y /></src>"), "other"));

            Assert.Equal("<root><g><items><old /><x /></items></g><other><y /></other></root>", doc.OuterXml);
        }

        [Fact]
        public void MergeNode_WithParent_ReusesOnlyDirectChild()
        {
            XMLDocumentEx doc = Doc("<root><p><items><old /></items></p><q><d><items /></d></q></root>");

            Assert.True(doc.MergeNode(Source("<src><x /></src>"), "items", "p"));
            // The only items under q sits inside d, not directly under q, so a new one is appended
            // to q.
            Assert.True(doc.MergeNode(Source("<src><y /></src>"), "items", "q"));

            Assert.Equal("<root><p><items><old /><x /></items></p><q><d><items /></d><items><y /></items></q></root>", doc.OuterXml);
        }

        [Fact]
        public void MergeNode_FalseCases()
        {
            XMLDocumentEx doc = Doc("<root />");
            XmlNode source = Source("<src><x /></src>");

            Assert.False(doc.MergeNode(source, null));
            Assert.False(doc.MergeNode(null, "items"));
            Assert.False(doc.MergeNode(source, "items", "missing"));
            Assert.Equal("<root />", doc.OuterXml);
        }
    }
}
