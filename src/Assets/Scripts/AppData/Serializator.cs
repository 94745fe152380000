/*
 * Reads and writes one value of type T as XML through XmlSerializer, at a path fixed when the
 * instance is built. SetExtraTypes supplies additional known types and affects only serializers
 * created after it is called. Save creates or truncates the file and writes UTF-8. Load returns
 * default(T) when the file is missing, while the two TextAsset methods parse the asset's text
 * instead. Each method logs and rethrows SerializationException; other exceptions pass through
 * without the log.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.AppData {
	public class Serializator<T> {
		readonly string _path = string.Empty;
		/// <summary>
		/// The empty default means no extra types until SetExtraTypes is called.
		/// </summary>
		Type[] _extraTypes = new Type[0];

		public Serializator (string path) {
			_path = path;
		}

		public void SetExtraTypes (Type[] extraTypes) {
			_extraTypes = extraTypes;
		}

		public void Save (T obj) {
			// FileMode.Create truncates an existing file. The writer is opened before the try, so
			// a failure to open leaves nothing to close. Closing the writer in finally also closes
			// its FileStream.
			StreamWriter streamWriter = new StreamWriter (new FileStream (_path, FileMode.Create, FileAccess.ReadWrite), Encoding.UTF8);

			try {
				XmlSerializer xmlSerializer = new XmlSerializer (typeof (T), _extraTypes);
				xmlSerializer.Serialize (streamWriter, obj);
			}
			catch (System.Runtime.Serialization.SerializationException ex) {
				Debug.Log ("Failed to serialize. Reason: " + ex.Message);
				throw;
			}
			finally {
				streamWriter.Close ();
			}
		}

		/// <summary>
		/// Returns default(T) for a null asset; otherwise T is built from the asset's text.
		/// </summary>
		public T LoadFromFile (TextAsset textFile) {
			if (textFile == null) {
				return default (T);
			}
			var file = new FileStream (_path, FileMode.Open);
			T obj = default (T);
			try {
				var xmlSerializer = new XmlSerializer(typeof(T), _extraTypes);
				using (StringReader reader = new StringReader(textFile.text))
				{
					obj = (T)xmlSerializer.Deserialize(reader);
				}
			}
			catch (System.Runtime.Serialization.SerializationException ex) {
				Debug.Log ("Failed to deserialize. Reason: " + ex.Message);
				throw;
			}
			finally {
				file.Close ();
			}
			return obj;
		}

		/// <summary>
		/// A missing file and a file holding a default value both return default(T), so callers
		/// cannot tell them apart.
		/// </summary>
		public T Load () {
			if (!File.Exists (_path)) {
				return default (T);
			}
			FileStream file = new FileStream (_path, FileMode.Open);
			T obj = default (T);
			try {
				var xmlSerializer = new XmlSerializer(typeof(T), _extraTypes);
				obj = (T)xmlSerializer.Deserialize(file);
			}
			catch (System.Runtime.Serialization.SerializationException ex) {
				Debug.Log ("Failed to deserialize. Reason: " + ex.Message);
				throw;
			}
			finally {
				file.Close ();
			}
			return obj;
		}

		/// <summary>
		/// The serializer is built outside the try, so an error in constructing it escapes without
		/// the log line.
		/// </summary>
		public T LoadFromTextAsset (TextAsset textFile) {
			if (textFile == null) {
				return default (T);
			}
			var xmlSerializer = new XmlSerializer(typeof(T), _extraTypes);
			T obj = default (T);
			try {
				using (StringReader reader = new StringReader (textFile.text)) {
					obj = (T)xmlSerializer.Deserialize(reader);
				}
			}
			catch (System.Runtime.Serialization.SerializationException ex) {
				Debug.Log ("Failed to deserialize. Reason: " + ex.Message);
				throw;
			}
			finally {
			}
			return obj;
		}
	}
}
