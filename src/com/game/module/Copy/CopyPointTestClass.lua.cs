/*
 * Rounds the local x,y positions of each child under the "pointContianer" child of the given
 * object to integers and logs them as one flat comma-separated list.
 */
using XLua;

namespace Com.Game.Module.Copy
{
    [Hotfix]
    internal class CopyPointTestClass {
		public static void OutputPoints (UnityEngine.GameObject go)
		{
			if (go == null) {
				return;
			}
			var pointContianer = NGUITools.FindChild(go, "pointContianer");
			string posStr = string.Empty;
			var children = NGUITools.GetChildren(pointContianer);
			for (int i=0;i<children.Count;i++)
			{
				// A child at local position (3.6, -2.2) adds "4,-2".
				posStr += string.Format ("{0},{1}", UnityEngine.Mathf.RoundToInt(children[i].transform.localPosition.x),
				                         UnityEngine.Mathf.RoundToInt (children [i].transform.localPosition.y));
				// A separator goes only between pairs, so the list has no trailing comma.
				if (i < children.Count - 1) {
					posStr += ",";
				}
			}
			UnityEngine.Debug.LogError ("posList:" + posStr);
		}
    }

}
