/*
 * Reads a text asset from Resources synchronously, parses it as XML, and stores the document in
 * XmlManager under the given key. All of this goes through one lazily created shared instance.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// 讀取Resources下的XML文字檔，交給XmlManager以名稱保存
/// </summary>
public class XmlLoader
{
	private static XmlLoader instance;
	public static XmlLoader Instance
	{
		get
		{
			if (instance == null)
				instance = new XmlLoader();
			return instance;
		}
	}

	/// <summary>
	/// 同步讀取Resources路徑(不含副檔名)的文字檔，以key保存
	/// </summary>
	public void load(string resourcePath, string key, string encoding)
	{
		TextAsset textAsset = Resources.Load(resourcePath, typeof(TextAsset)) as TextAsset;
		// A missing asset only logs a warning, and the key stays absent in XmlManager.
		if (textAsset == null)
		{
			Debug.LogWarning(resourcePath + " can't be loaded.");
			return;
		}

		XmlDocument document = new XmlDocument();
		document.LoadXml(textAsset.text);
		XmlManager.add(key, document);
	}
}
