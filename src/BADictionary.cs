/*
 * Keeps a string-to-string dictionary that can be written to and read from XML through
 * IXmlSerializable. WriteXml emits one item element per entry, holding a key element and a value
 * element, and each of those holds the string as serialized by XmlSerializer. ReadXml expects
 * exactly that layout and adds each pair to whatever entries the dictionary already holds. The
 * constructors only pass their arguments on to Dictionary.
 */
using UnityEngine;
using System.Collections;

using System.Xml.Serialization;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Runtime.Serialization;


[Serializable]
[XmlRoot("BADictionary")]
public class BADictionary : Dictionary<string, string>, IXmlSerializable
{

    #region Constructors
    public BADictionary() { }
    public BADictionary(IDictionary<string, string> dictionary) : base(dictionary) { }
    public BADictionary(int capacity) : base(capacity) { }
    public BADictionary(IEqualityComparer<string> comparer) : base(comparer) { }
    public BADictionary(int capacity, IEqualityComparer<string> comparer) : base(capacity, comparer) { }
    public BADictionary(IDictionary<string, string> dictionary, IEqualityComparer<string> comparer) : base(dictionary, comparer) { }
    protected BADictionary(SerializationInfo info, StreamingContext context) : base(info, context) { }
    #endregion

    #region IXmlSerializable Members
    public System.Xml.Schema.XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(System.Xml.XmlReader reader)
    {
        XmlSerializer keySerializer = new XmlSerializer(typeof(string));
        XmlSerializer valueSerializer = new XmlSerializer(typeof(string));

        // The empty flag must be taken before Read() moves past the start tag; a self-closing
        // element has no end tag, so returning here skips the final ReadEndElement.
        bool wasEmpty = reader.IsEmptyElement;
        reader.Read();

        if (wasEmpty)
            return;

        // Each pass consumes one whole item, and MoveToContent skips whitespace, so the loop sees
        // either the next item or the dictionary's own closing tag.
        while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
        {
            reader.ReadStartElement("item");

            reader.ReadStartElement("key");
            string key = (string)keySerializer.Deserialize(reader);
            reader.ReadEndElement();

            reader.ReadStartElement("value");
            string value = (string)valueSerializer.Deserialize(reader);
            reader.ReadEndElement();

            // Add throws on a key that is already present, whether it is repeated in the XML or
            // was in the dictionary before reading; pairs read before that point stay added.
            this.Add(key, value);

            reader.ReadEndElement();
            reader.MoveToContent();
        }
        // Consumes the dictionary's closing tag so the caller's reader continues after this
        // element.
        reader.ReadEndElement();
    }

    public void WriteXml(System.Xml.XmlWriter writer)
    {
        XmlSerializer keySerializer = new XmlSerializer(typeof(string));
        XmlSerializer valueSerializer = new XmlSerializer(typeof(string));

        // An entry "a" to "1" becomes an item holding a key element and a value element, each
        // wrapping a string element with that text.
        foreach (KeyValuePair<string, string> kvp in this)
        {
            writer.WriteStartElement("item");

            writer.WriteStartElement("key");
            keySerializer.Serialize(writer, kvp.Key);
            writer.WriteEndElement();

            writer.WriteStartElement("value");
            valueSerializer.Serialize(writer, kvp.Value);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }

    #endregion
}
