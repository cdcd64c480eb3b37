/*
 * Plain data for one visual effect: what to load, and where to place it, with what timing, speed
 * and target; the constructor zeroes rotation and position offset.
 */
using UnityEngine;
using XLua;

namespace com.game.vo 
{
	[Hotfix]
	public class EffectVo 
	{
        public string id;
		public string name;
		public string url;
		public float waitTime;
		public bool isChangeDir;
		public Vector3 eulerAngles;
		public Vector3 position;
		public Vector3 posOffset;
		public int direction;
		public float speed;
		public GameObject target;
		public EffectVo()
		{
			eulerAngles = Vector3.zero;
			posOffset = Vector3.zero;
		}
	}
}
