/*
 * Splits the work into string-level XmlSerializer conversion and plain file reads and writes: a
 * caller serializes and then calls CreateXML, or calls LoadXML and then DeserializeObject, passing
 * the same type both ways.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Saves and loads an object as an XML file (GameDataManager's GameData).
/// </summary>
public class XmlSaver
{
    public string SerializeObject(object obj, Type type)
    {
        using (StringWriter writer = new StringWriter())
        {
            new XmlSerializer(type).Serialize(writer, obj);
            return writer.ToString();
        }
    }

    public object DeserializeObject(string xml, Type type)
    {
        using (StringReader reader = new StringReader(xml))
        {
            return new XmlSerializer(type).Deserialize(reader);
        }
    }

    public void CreateXML(string path, string content)
    {
        // Overwrites any existing file; the folder must already exist.
        File.WriteAllText(path, content, Encoding.UTF8);
    }

    public string LoadXML(string path)
    {
        return File.ReadAllText(path, Encoding.UTF8);
    }

    public bool hasFile(string path)
    {
        return File.Exists(path);
    }
}
