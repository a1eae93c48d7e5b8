/*
 * Converts objects to and from XML text with XmlSerializer and moves that text between disk files,
 * Unity Resources text assets and typed objects. CreateXML serializes an object to a .xml file,
 * overwriting any file already there, and LoadXML reads such a file back. The two Resources
 * loaders read a TextAsset's bytes and cast the result to Topic or LessonObjects. Each loader
 * returns null when its source is missing or holds no text, and all parsing goes through
 * DeserializeObject.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

public class XmlManipulator
{
    public XmlManipulator() { }


    private string UTF8ByteArrayToString(Byte[] characters)
    {

        UTF8Encoding encoding = new UTF8Encoding();
        String constructedString = encoding.GetString(characters);
        return (constructedString);
    }

    private Byte[] StringToUTF8ByteArray(String pXmlString)
    {

        UTF8Encoding encoding = new UTF8Encoding();
        Byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    // Here we serialize the given object to an XML string
    private String SerializeObject(object pObject)
    {
        String XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        XmlSerializer xs = new XmlSerializer(pObject.GetType());
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);

        xs.Serialize(xmlTextWriter, pObject);

        // The writer's BaseStream is the same memory stream it serialized into; its full byte
        // buffer is then decoded back to a string.
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());

        return XmlizedString;
    }

    // Here we deserialize it back into its original form
    private object DeserializeObject(String pXmlizedString, Type t)
    {
        XmlSerializer xs = new XmlSerializer(t);
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlReaderSettings settings = new XmlReaderSettings();
        // With no resolver set, the reader does not fetch external entities or DTDs that the
        // document refers to.
        settings.XmlResolver = null;
        XmlReader xmlReader = XmlReader.Create(memoryStream, settings);

        return xs.Deserialize(xmlReader);
    }

    public void CreateXML(System.Object myData, string fileName, string filePath)
    {
        string name = fileName;
        // CreateDirectory does nothing if the folder already exists, so repeated saves to the same
        // path work.
        Directory.CreateDirectory(filePath);

        String XmlizedString = SerializeObject(myData);

        StreamWriter writer;
        FileInfo info = new FileInfo(filePath + "/" + name + ".xml");
        // An existing file is deleted and recreated, so each save fully replaces the previous
        // content.
        if (!info.Exists)
        {
            writer = info.CreateText();
        }
        else
        {
            info.Delete();
            writer = info.CreateText();
        }
        writer.Write(XmlizedString);
        writer.Close();

        Debug.Log("File saved under " + filePath + " with name " + name);
    }

    public System.Object LoadXML(Type t, string file, string filePath)
    {
        // file is passed without an extension and .xml is appended, so "topic1" reads
        // filePath/topic1.xml.
        string name = file + ".xml";
        FileInfo info = new FileInfo(filePath + "/" + name);
        if (!info.Exists)
        {
            return null;
        }
        //Load the content of the XML file
        StreamReader reader = File.OpenText(filePath + "/" + name);
        string content = reader.ReadToEnd();
        reader.Close();

        string s = content;
        if (s.ToString() != string.Empty)
        {
            var myData = DeserializeObject(s, t);
            return myData;
        }
        return null;
    }

    public Topic LoadXMLFromResources(Type t, string fileName)
    {

        // Resources.Load takes an asset path under a Resources folder without its extension; when
        // nothing is found it yields null, and if the asset is not a TextAsset the cast throws.
        TextAsset textAsset = (TextAsset)Resources.Load(fileName);
        if (textAsset == null)
            return null;
        //Load the content of the XML file
        Stream memoryStream = new MemoryStream(textAsset.bytes);
        StreamReader reader = new System.IO.StreamReader(memoryStream);
        string content = reader.ReadToEnd();
        reader.Close();

        string s = content;
        if (s.ToString() != string.Empty)
        {

            // t must be Topic or a type derived from it; any other type still deserializes, but
            // this cast then throws.
            Topic myData = (Topic)DeserializeObject(s, t);
            return myData;
        }
        return null;
    }

    public LessonObjects LoadObjectsXMLFromResources(Type t, string fileName)
    {

        TextAsset textAsset = (TextAsset)Resources.Load(fileName);
        if (textAsset == null)
            return null;
        //Load the content of the XML file
        Stream memoryStream = new MemoryStream(textAsset.bytes);
        StreamReader reader = new System.IO.StreamReader(memoryStream);
        string content = reader.ReadToEnd();
        reader.Close();

        string s = content;
        if (s.ToString() != string.Empty)
        {

            // Follows the same reading path as LoadXMLFromResources but casts the result to
            // LessonObjects.
            LessonObjects myData = (LessonObjects)DeserializeObject(s, t);
            return myData;
        }
        return null;
    }
}
