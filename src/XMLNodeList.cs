using System.Collections;

/// <summary>
/// The child elements of one name under an XMLNode, in document order.
/// </summary>
public class XMLNodeList : ArrayList
{
}
