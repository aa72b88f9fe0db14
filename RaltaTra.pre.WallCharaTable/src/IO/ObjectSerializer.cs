/*
 * Appends one child element per value, named by the given tag and holding the value's ToString
 * text; a null value throws.
 */
using System.Xml;

using System.Xml.Linq;

namespace RaltaTra.pre.WallCharaTable.IO
{
    public class ObjectSerializer
    {
        private XmlElement xml;
        public ObjectSerializer(XmlElement xml) { this.xml = xml; }

        public void Write<T>(string name, T value)
        {
            XmlElement c= xml.OwnerDocument.CreateElement(name);
            c.InnerText = value.ToString();
            xml.AppendChild(c);
        }

        public void Write<T>(XElement xel, string name, T value)
        {
            XDocument xmlDoc = xel.Document;
            // The new element has no namespace and goes under the XElement passed in, not the one
            // from construction.
            XElement xe = new XElement(name);
            xe.Value = value.ToString();
            xel.Add(xe);
        }
    }
}
