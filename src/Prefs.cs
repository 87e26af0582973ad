/*
 * Stores objects in PlayerPrefs: Save and Load pass XML text through an AntiHackString under the
 * given key, while the DateTime pair keeps a plain string.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System;



public class Prefs {

	public static void Save<T>(string name, T instance){
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using (MemoryStream stream = new MemoryStream()) {
			serializer.Serialize(stream, instance);
			AntiHackString s = new AntiHackString(name);
			// ASCII turns any non-ASCII character in the XML into '?', so such text does not
			// survive the round trip.
			s.p_value = System.Text.Encoding.ASCII.GetString (stream.ToArray ());
			s.SaveToPrefs ();
		}
	}
	public static T Load<T>(string name){
		if (!PlayerPrefs.HasKey (name))
			return default(T);
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		T result;
		AntiHackString s = new AntiHackString (name);
		s.LoadFromPrefs ();
		// Anything stored before the XML declaration is dropped before parsing.
		int xmlStart = s.p_value.IndexOf ("<?xml");
		using (MemoryStream stream = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(s.p_value.Substring(xmlStart)))) {
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are refused and no resolver is set, so the reader never processes entity
			// declarations or fetches external resources.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create(stream, settings)) {
				result = (T)serializer.Deserialize (reader);
			}
		}
		return result;
	}

    public static void SaveDateTime(string name, DateTime dateTime)
    {
        // Uses the current culture's format. LoadDateTime parses with that culture and, on
        // failure, logs and returns the default.
        string saved = dateTime.ToString();
        PlayerPrefs.SetString(name, saved);
    }

    public static DateTime LoadDateTime(string name,DateTime defaultDateTime)
    {
        string dt = PlayerPrefs.GetString(name, defaultDateTime.ToString());
        DateTime result;
        try
        {
           result =  DateTime.Parse(dt);
        }
        catch (Exception)
        {
            Debug.Log("Error in parsing dateTime");
            result = defaultDateTime;
        }
        return result;
    }
}
