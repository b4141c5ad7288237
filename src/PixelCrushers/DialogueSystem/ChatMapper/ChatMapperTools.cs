/*
 * Reads and writes ChatMapperProject data as XML through XmlSerializer. One Load parses the text
 * of a TextAsset, the other Load reads a file path, and Save writes a project back to a path.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

namespace PixelCrushers.DialogueSystem.ChatMapper {

	public static class ChatMapperTools {

		public static ChatMapperProject Load(TextAsset xmlFile) {
			XmlSerializer serializer = new XmlSerializer(typeof(ChatMapperProject));
			StringReader reader = new StringReader(xmlFile.text);
			return serializer.Deserialize(reader) as ChatMapperProject;
		}

		/// <summary>
		/// The using block closes the file even when Deserialize throws on malformed XML.
		/// </summary>
		public static ChatMapperProject Load(string filename) {
			XmlSerializer serializer = new XmlSerializer(typeof(ChatMapperProject));
			using (StreamReader reader = new StreamReader(filename)) {
				return serializer.Deserialize(reader) as ChatMapperProject;
			}
		}

		public static void Save(ChatMapperProject chatMapperProject, string filename) {
			XmlSerializer serializer = new XmlSerializer(typeof(ChatMapperProject));
			// Passing false overwrites any existing file rather than appending, and the text is
			// written as UTF-16 (Encoding.Unicode).
			StreamWriter writer = new StreamWriter(filename, false, System.Text.Encoding.Unicode);
			serializer.Serialize(writer, chatMapperProject);
			writer.Close();
		}

	}

}
