/*
 * Loads XML text with XmlDocument and copies it into XMLNode trees; the returned empty root holds
 * the document element, and AddChild recurses through child elements.
 */
using System.Xml;

/// <summary>
/// Reads XML text into XMLNode trees (see XMLNode for the layout).
/// </summary>
public class XMLParser
{
	public static XMLNode Parse(string content)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(content);
		XMLNode root = new XMLNode();
		AddChild(root, doc.DocumentElement);
		return root;
	}

	private static void AddChild(XMLNode parent, XmlElement element)
	{
		XMLNode node = new XMLNode();
		foreach (XmlAttribute attribute in element.Attributes)
		{
			node["@" + attribute.Name] = attribute.Value;
		}
		string elementText = string.Empty;
		foreach (XmlNode child in element.ChildNodes)
		{
			if (child is XmlElement)
			{
				AddChild(node, (XmlElement)child);
			}
			else if (child is XmlText || child is XmlCDataSection)
			{
				// Text and CDATA pieces join in order; other node kinds are skipped.
				elementText += child.Value;
			}
		}
		node["_text"] = elementText;
		// Same-named siblings share one list, created at the first, keeping document order.
		XMLNodeList list = parent[element.Name] as XMLNodeList;
		if (list == null)
		{
			list = new XMLNodeList();
			parent[element.Name] = list;
		}
		list.Add(node);
	}
}
