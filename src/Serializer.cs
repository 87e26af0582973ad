/*
 * Saves and loads objects in two forms. Binary files go through BinaryFormatter, with a binder
 * limiting which types a load may build, and XML strings go through XmlSerializer.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System;

public class Serializer{

	public static T Load<T>(string filename)where T: class
	{

		// A missing file, a read or deserialize failure, or data of another type all give null;
		// failures are only logged.
		if(File.Exists(filename))
		{
			try
			{
				using(Stream stream = File.OpenRead(filename))
				{
					BinaryFormatter	serializer	= new BinaryFormatter();
					serializer.Binder = new GameTypesBinder();

					return serializer.Deserialize(stream) as T;
				}
			}
			catch(Exception e)
			{
				
				Debug.Log (e.Message);
			}
		}

		return null;

	}

	public static void Save<T>(string filename, T data)where T: class
	{
		// File.Create replaces any existing file.
		using(Stream stream = File.Create(filename))
		{
			BinaryFormatter	serializer	= new BinaryFormatter();
			serializer.Serialize(stream, data);
		}
	}

	// A file read by Load may only build the game's own types and plain values, not any type it names.
	class GameTypesBinder : System.Runtime.Serialization.SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName);
			// Framework collections such as List<T> come from another assembly and are not
			// primitive, so they are refused as well.
			if (type != null && (type.Assembly == typeof(Serializer).Assembly || type.IsPrimitive || type == typeof(string)))
				return type;
			throw new System.Runtime.Serialization.SerializationException("Type not allowed in a save: " + typeName);
		}
	}

	public static string SaveToString<T>(T instance)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));

		using (MemoryStream stream = new MemoryStream()) {
			
			serializer.Serialize ( stream, instance);

			// ASCII replaces non-ASCII characters with '?', and LoadFromString decodes with ASCII
			// too.
			return System.Text.Encoding.ASCII.GetString (stream.ToArray ());
		}

	}

	public static T LoadFromString<T>(string xmlString)
{
	XmlSerializer serializer = new XmlSerializer(typeof(T));
	T result;
	// Text before the XML declaration is skipped, and during parsing DTDs are refused and no
	// resolver is set.
	int declarationStart = xmlString.IndexOf ("<?xml");
	using (MemoryStream stream = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(xmlString.Substring(declarationStart)))) {
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.DtdProcessing = DtdProcessing.Prohibit;
		settings.XmlResolver = null;
		using (XmlReader reader = XmlReader.Create(stream, settings)) {
			result = (T)serializer.Deserialize (reader);
		}
	}

	return result;
}
}
