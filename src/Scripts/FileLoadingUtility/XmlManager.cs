/*
 * Static registry from names to XmlDocument. add replaces a document stored under an existing
 * name. findNodeList indexes the dictionary directly, so it throws KeyNotFoundException for a name
 * that was never loaded; check isFileLoaded first.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 以名稱保存已讀取的XML文件
/// </summary>
public class XmlManager
{
	private static Dictionary<string, XmlDocument> documents = new Dictionary<string, XmlDocument>();

	public static void add(string key, XmlDocument document)
	{
		documents[key] = document;
	}

	public static bool isFileLoaded(string key)
	{
		return documents.ContainsKey(key);
	}

	/// <summary>
	/// 文件中所有該名稱的元素
	/// </summary>
	public static XmlNodeList findNodeList(string key, string elementName)
	{
		return documents[key].GetElementsByTagName(elementName);
	}

	public static void removeResource(string key)
	{
		documents.Remove(key);
	}
}
