/*
 * Reads typed values back from the child elements of one XML element: either the XmlElement given
 * at construction or an XElement passed per call. A value is found by tag name and converted from
 * its text by the type's TypeConverter. A missing element returns the supplied default.
 */
using System.Xml;

using System.Xml.Linq;
using System.ComponentModel;

namespace RaltaTra.pre.WallCharaTable.IO
{
    public class ObjectDeserializer
    {
        private XmlElement xml;
        public ObjectDeserializer(XmlElement xml) { this.xml = xml; }

        public T Read<T>(string name) where T:new()
        {
            // new T() supplies the default: 0 for numbers and the first member for an enum. String
            // has no parameterless constructor, so strings must use the overload with a default.
            return Read<T>(name, new T());
        }

        public T Read<T>(XElement xel, string name) where T : new()
        {
            return Read<T>(xel, name, new T());
        }

        public T Read<T>(string name, T defaultValue)
        {
            XmlElement c = FindChildByTagName(name);

            if (c == null)
            {
                return defaultValue;
            }

            TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
            // Only a missing element falls back to the default; text the converter cannot parse
            // makes this throw.
            return (T)tc.ConvertFromString(c.InnerText);
        }

        public T Read<T>(XElement xel, string name, T defaultValue)
        {
            XElement c = FindChildByTagName(xel, name);

            if (c == null)
            {
                return defaultValue;
            }

            TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
            return (T)tc.ConvertFromString(c.Value);
        }

        private XmlElement FindChildByTagName(string tagName)
        {
            foreach (XmlNode c in xml.ChildNodes)
            {
                if (c.NodeType == XmlNodeType.Element)
                {
                    XmlElement ce = c as XmlElement;
                    // Only direct children are searched, and the first element with the tag wins.
                    if (ce.Name == tagName)
                    {
                        return ce;
                    }
                }
            }

            return null;
        }

        private XElement FindChildByTagName(XElement xel, string tagName)
        {
            foreach (XNode c in xel.Nodes())
            {
                if (c.NodeType == XmlNodeType.Element)
                {
                    XElement ce = c as XElement;
                    if (ce.Name == tagName)
                    {
                        return ce;
                    }
                }
            }

            return null;
        }



    }
}
