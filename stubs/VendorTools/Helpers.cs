// Stand-in for the vendor tool library's helpers (CGM.Tools.Helpers): only the members this
// project calls, written from its callers.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace CGM.Tools.Helpers
{
    /// <summary>Writes an instance to XML and fills the same instance back from XML.</summary>
    public class XmlPersistor<T> where T : class
    {
        private readonly T _instance;

        public XmlPersistor(T instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");
            _instance = instance;
        }

        public bool OmitXmlDeclaration { get; set; }

        public string ToXml()
        {
            var settings = new XmlWriterSettings { OmitXmlDeclaration = OmitXmlDeclaration };
            var sb = new StringBuilder();
            using (var writer = XmlWriter.Create(sb, settings))
            {
                var ns = new XmlSerializerNamespaces();
                ns.Add(string.Empty, string.Empty);
                new XmlSerializer(typeof(T)).Serialize(writer, _instance, ns);
            }
            return sb.ToString();
        }

        /// <summary>Fills the instance given to the constructor from the XML.</summary>
        public void FromXml(string xml)
        {
            if (xml == null)
                throw new ArgumentNullException("xml");

            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                var serializable = _instance as IXmlSerializable;
                if (serializable == null)
                    throw new NotSupportedException(string.Format("Type '{0}' does not implement IXmlSerializable.", typeof(T).FullName));
                reader.MoveToContent();
                serializable.ReadXml(reader);
            }
        }
    }

    /// <summary>Deep copies of serializable objects.</summary>
    public static class ObjectCloner
    {
        public static T Clone<T>(T source)
        {
            if (source == null)
                return default(T);

            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
