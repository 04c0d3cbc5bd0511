/*
 * Converts the response classes to and from UTF-8 XML bytes for the cache, using one XmlSerializer
 * per type built with an explicit root element. The root comes from the type's XmlRoot attribute
 * or, failing that, from its XmlType namespace and its name, with two types given fixed element
 * names. Serialize and deserialize resolve the same root, so bytes written for a type read back as
 * that type.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ECommunicationServer.Services.InfoRegPojKeKapitaciWebReference;
using ECommunicationServer.Services.RegistracePojistenceWebReference;

namespace ECommunicationServer.Cache
{
	public static class ResponseSerializer
	{
		/// <summary>
		/// One serializer a type: each one built with a root attribute generates an assembly that
		/// is never unloaded.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, XmlSerializer> _serializers = new ConcurrentDictionary<Type, XmlSerializer>();

		/// <summary>
		/// Returns the complete XML document as bytes, indented and without an XML declaration.
		/// </summary>
		public static byte[] SerializeResponse<T>(T response)
			where T : class, new()
		{
			if (response == null)
				throw new ArgumentNullException("response");

			byte[] returnedItem;
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
				XmlWriterSettings xmlSettings = new XmlWriterSettings();
				xmlSettings.Encoding = Encoding.UTF8;
				xmlSettings.Indent = true;
				xmlSettings.OmitXmlDeclaration = true;
				// The writer is disposed before the stream length is read, so all buffered output
				// has been flushed into ms first.
				using(XmlWriter writer = XmlWriter.Create(ms, xmlSettings))
					SerializeResponse(response, writer);

				returnedItem = new byte[ms.Length];
				ms.Position = 0;
				// MemoryStream.Read copies from the current position, which is why the position is
				// rewound to 0 first.
				ms.Read(returnedItem, 0, returnedItem.Length);
			}

			return returnedItem;
		}

		/// <summary>
		/// The namespace list maps the empty prefix to the root namespace, so elements are written
		/// in that default namespace without generated prefixes.
		/// </summary>
		public static void SerializeResponse<T>(T response, XmlWriter writer)
			where T : class, new()
		{
			if (response == null)
				throw new ArgumentNullException("response");

			if (writer == null)
				throw new ArgumentNullException("writer");

			XmlRootAttribute xmlRootAttr = GetXmlRootAttribute<T>();
			XmlSerializer serializer = _serializers.GetOrAdd(typeof(T), K => new XmlSerializer(K, xmlRootAttr));
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
			ns.Add("", xmlRootAttr.Namespace);
			serializer.Serialize(writer, response, ns);
		}

		/// <summary>
		/// The StreamReader detects a byte order mark if one is present, so data from
		/// SerializeResponse reads back whether or not the writer emitted one.
		/// </summary>
		public static T DeserializeResponse<T>(byte[] data)
			where T : class, new()
		{
			if (data == null)
				throw new ArgumentNullException("data");

			XmlReaderSettings xmlSettings = new XmlReaderSettings();
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream(data))
				using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.UTF8, true))
					using (XmlReader reader = XmlReader.Create(sr, xmlSettings))
						return DeserializeResponse<T>(reader);
		}

		public static T DeserializeResponse<T>(XmlReader reader)
			where T : class, new()
		{
			if (reader == null)
				throw new ArgumentNullException("reader");

			XmlRootAttribute xmlRootAttr = GetXmlRootAttribute<T>();
			XmlSerializer serializer = _serializers.GetOrAdd(typeof(T), K => new XmlSerializer(K, xmlRootAttr));
			return (T)serializer.Deserialize(reader);
		}

		/// <summary>
		/// Reads only the type's own attributes, because inherit is false. When the type has no
		/// XmlRoot, the element defaults to the class name in the XmlType namespace, or in the
		/// empty namespace if none is given.
		/// </summary>
		private static XmlRootAttribute GetXmlRootAttribute<T>()
			where T : class
		{
			XmlRootAttribute returnedItem;
			object[] attrs = typeof(T).GetCustomAttributes(typeof(XmlRootAttribute), false);
			if (attrs.Length > 0)
			{
				returnedItem = (XmlRootAttribute)attrs[0];
			}
			else
			{
				string defNs = string.Empty;
				attrs = typeof(T).GetCustomAttributes(typeof(XmlTypeAttribute), false);
				if (attrs.Length > 0)
				{
					defNs = ((XmlTypeAttribute)attrs[0]).Namespace ?? string.Empty;
				}

				string defElem = typeof(T).Name;
				// These two classes get root element names that differ from their class names, and
				// cached XML for them uses those names.
				if (typeof(T) == typeof(kapitacniRegistraceResponse))
					defElem = "infoRegPojKeKapitaciB2BOdpoved";
				if (typeof(T) == typeof(registracePojistenceResponse))
					defElem = "registracePojistencePZSB2BOdpoved";

				returnedItem = new XmlRootAttribute(defElem) {
					IsNullable = false,
					Namespace = defNs,
				};
			}

			return returnedItem;
		}
	}
}
