using System.Collections;
using com.game.start;

/// <summary>
/// One element of a parsed XML text: "@name" keys hold its attributes, "_text" its text, and each
/// child element name an XMLNodeList of the children of that name, in document order.
/// </summary>
public class XMLNode : Hashtable
{
	/// <summary>
	/// The list at a path such as "serverList>0>product>0>server": names and list indexes
	/// alternate, ending on a name. Null when any step is missing.
	/// </summary>
	public XMLNodeList GetNodeList(string path)
	{
		return GetObject(path) as XMLNodeList;
	}

	/// <summary>
	/// The attribute or text at a path such as "root>0>special>0>_text" or "@id"; null when missing.
	/// </summary>
	public string GetValue(string path)
	{
		object value = GetObject(path);
		return value == null ? null : value.ToString();
	}

	private object GetObject(string path)
	{
		object current = this;
		foreach (string step in path.Split('>'))
		{
			XMLNodeList list = current as XMLNodeList;
			if (list != null)
			{
				int index = int.Parse(step);
				current = index < list.Count ? list[index] : null;
			}
			else
			{
				XMLNode node = current as XMLNode;
				current = node == null ? null : node[step];
			}
			if (current == null)
			{
				return null;
			}
		}
		return current;
	}
}
