/*
 * Builds a scrollable grid of invite rows from a list of MarryInviteData, reusing, cloning or
 * hiding child rows so that the grid matches the list. FindInChild and FindChild resolve paths
 * under gameObject, which the owning view must assign before SetData runs. MarryInviteData is the
 * plain record the view fills for each row.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;

namespace com.game.module.marry
{
	public class MarryInvitePanel 
	{
		public GameObject gameObject;

        
        [XLua.GenHotfix]
        public MarryInvitePanel() { }

        [XLua.GenHotfix]
		public T FindInChild<T>(string path = null) where T:Component
		{
			if(string.IsNullOrEmpty(path))
			{
				return gameObject.GetComponent<T>();
			}
			else
			{
				return NGUITools.FindInChild<T>(gameObject,path);
			}
		}
        
        [XLua.GenHotfix]
        public GameObject FindChild(string path)
		{
			if (gameObject.transform.Find(path) )
			{
				return gameObject.transform.Find(path).gameObject;
			}
			return null;
		}

        
        [XLua.GenHotfix]
        public void SetData(List<MarryInviteData> list)
		{
			
			UIGrid grid = this.FindInChild<UIGrid>("scroll/grid");
			GameObject temp = null;
			// Loops to the larger of the existing row count and the list length. With 5 rows and 3
			// items, rows 0003 and 0004 are hidden; with 2 rows and 4 items, rows 0002 and 0003
			// are added.
			for (int i = 0; i < grid.transform.childCount || i < list.Count; i++)
			{
				GameObject row = FindChild("scroll/grid/" + string.Format("{0:d4}", i));
				if (i < list.Count)
				{
					MarryInviteData data = list[i];
					
					if (row == null)
					{
						// A missing row is cloned from temp, the last existing row met earlier in
						// this pass.
						row = NGUITools.AddChild(grid.gameObject, temp);
					}
					else 
					{
						temp = row;
					}
					
					row.SetActive(true);
					row.name = string.Format("{0:d4}", i);
					NGUITools.FindInChild<UILabel>(row, "name").text = data.txt;
					RoleReborn.RoleRebornControl.Instance.setLvView(data.lvl, row, "[FFFFFF]");
					UISprite headIcon = NGUITools.FindInChild<UISprite>(row, "head");
					headIcon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
					headIcon.spriteName = RoleMode.Instance.GetPlayerHeadSpriteName(data.job);
					headIcon.IsGray = !data.isOnline;

					var ba = NGUITools.FindInChild<Button>(row, "btn_ok");
					// State 0 shows an enabled invite button, 1 hides it, and 2 shows it disabled
					// with its own label. Any other value leaves it shown and disabled, with its
					// old label.
					ba.isEnabled = data.state == 0;
					ba.SetActive(data.state != 1);
					// Copied into a local so that each row's click handler invites that row's own
					// id.
					var id = data.id;
					if (data.state == 0) {
						ba.onClick = delegate(GameObject go) {
							MarryControl.Instance.InvitePlayer(id);
						};
						ba.label.text = LanguageManager.GetWord ("MarryInvitePanel_100");
					} else if (data.state == 2) {
						ba.label.text = LanguageManager.GetWord ("MarryInvitePanel_200");
					}
				}
				else if(row != null) 
				{
					row.SetActive(false);
				}
			}
			
			grid.Reposition();
			this.FindInChild<UIScrollView>("scroll").ResetPosition();
			
		}
	}

	public class MarryInviteData
	{
		public byte job;
		public string txt;
		public byte state;
		public ulong id;
		public int lvl;
		public bool isOnline;
        
        [XLua.GenHotfix]
        public MarryInviteData() { }
	}
}
