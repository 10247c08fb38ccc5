using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace FAF.Common.Profile
{
    /// <summary>
    /// Profile stored in an XML file: one element per section under the root Profile, holding one
    /// element per entry. Every call reads or writes the file itself, so several Xml objects over
    /// the same file always agree.
    /// </summary>
    public class Xml : Profile
    {
        string _fileName;

        public Xml(string fileName)
        {
            _fileName = fileName;
        }

        protected override string Read(string section, string entry)
        {
            if (File.Exists(_fileName) == false)
                return null;

            XmlDocument doc = new XmlDocument();
            doc.Load(_fileName);
            XmlNode node = doc.DocumentElement[section];
            node = node == null ? null : node[entry];
            return node == null ? null : node.InnerText;
        }

        public override void SetValue(string section, string entry, object value)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(_fileName))
                doc.Load(_fileName);
            else
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));

            XmlElement root = doc.DocumentElement ?? (XmlElement)doc.AppendChild(doc.CreateElement("Profile"));
            XmlElement sectionNode = root[section] ?? (XmlElement)root.AppendChild(doc.CreateElement(section));
            XmlElement entryNode = sectionNode[entry] ?? (XmlElement)sectionNode.AppendChild(doc.CreateElement(entry));
            entryNode.InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
            doc.Save(_fileName);
        }
    }
}
