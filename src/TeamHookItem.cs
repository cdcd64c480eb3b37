/*
 * One selectable map entry for a team screen. Init must run before SetInfo or any callback, since
 * it caches the UI camera and wires up the mask and toggle handlers. SetInfo stores the map record
 * and locks or unlocks the entry by comparing the player's level with the map's. Every frame,
 * Update shows the attached model only while the entry sits near the horizontal centre of the UI
 * camera's view. Turning the toggle on as team leader asks the team controller to move the team to
 * this map.
 */
using UnityEngine;

using com.elrinia.bases.display.character;
using com.elrinia.bases.display;

using com.game.module.effect;
using com.game.module.map;
using com.game.data;

using com.game.module.test;
using com.game.module.Team;
using com.game.Public.Message;
using com.game.vo;
using com.game.utils;
using Com.Game.Module.Copy;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TeamHookItem : MonoBehaviour
{
	public BaseDisplay m_Model;
	private Camera uiCamera;

    private UIToggle tog;
    private UIWidgetContainer mask;

    private bool isOpen;
	
    private SysMapVo MapVo;

	public void Init()
	{
        uiCamera = Singleton<MapControl>.Instance.MyCamera.UiCamera;

        mask = NGUITools.FindInChild<UIWidgetContainer>(gameObject, "Mask");
        mask.onClick = OnMaskClick;

        tog = NGUITools.FindInChild<UIToggle>(gameObject);
        tog.onStateChange = OnStateChange;
	}

	public void SetInfo(SysMapVo vo)
	{
		MapVo = vo;
		
		// When the level is too low, the mask and its collider stay active, so clicks land on the
		// mask and OnMaskClick shows the locked message.
		if(MeVo.instance.Level < MapVo.lvl)
		{
			isOpen = false;
			mask.SetActive(true);
			NGUITools.FindInChild<BoxCollider>(mask.gameObject).enabled = true;
		}
		// 判斷開啟
		else
		{
			isOpen = true;
			mask.SetActive(false);
			NGUITools.FindInChild<BoxCollider>(mask.gameObject).enabled = false;
		}
	}

	
	/// 遮罩點擊
	private void OnMaskClick(GameObject go)
	{
		if(MeVo.instance.Level < MapVo.lvl)
        {
            MessageManager.Show(LanguageManager.GetWord("SubTeamCopyView_100"), MessageManager.ShowType.NORMAL, 0, null, null);
            return;
		}
	}
	
	/// 顯示相機
	public void SetModelActive(bool isShow)
	{
		m_Model.GoBase.transform.parent.gameObject.SetActive(isShow);
	}


    public void Update()
    {

		if(uiCamera == null)
		{
			return;
		}

		Vector3 pos = uiCamera.WorldToViewportPoint(transform.position);
		
		// The viewport x runs from 0 to 1, so subtracting 0.5 centres it. For example, a viewport
		// x of 0.7 gives 0.2, which is inside ±0.32, so the model shows. A viewport x of 0.9 gives
		// 0.4, so the model hides.
		float x = pos.x - 0.5f;
		float DistToCenter = x;

        if ((m_Model != null) )
        {
			if(m_Model.GoBase != null)
			{
            	m_Model.GoBase.SetActive(DistToCenter >= -0.32f && DistToCenter <= 0.32f);
			}
        }
    }
	
	/// 區域改變
	private void OnStateChange(bool state)
	{
		// This only acts when the toggle turns on and the player is a team leader. Picking the map
		// the team is already on does nothing.
		if(state && Singleton<TeamMode>.Instance.MyTeamInfo != null &&   Singleton<TeamMode>.Instance.IsLeader())
		{
			if(Singleton<TeamMode>.Instance.MyTeamInfo.mapId == MapVo.id)
			{
				return;
			}

			// A false flag swallows this one change: the flag is set back to true and no ChangeMap
			// request is sent.
			if (Singleton<CopyMode>.Instance.isChangeMap == false)//组队切换地图，排除自己切地图
            {
                Singleton<CopyMode>.Instance.isChangeMap = true;
                return;
            }
			
			Singleton<TeamControl>.Instance.ChangeMap((uint)MapVo.id, (ushort)MapVo.lvl, Singleton<TeamMode>.Instance.MyTeamInfo.maxLvl);
			
		}
	}
	
	/// 顯示形象
	public void Get_Model(BaseDisplay dis)
	{
		m_Model = dis;
	}
	
	public void DisPose()
	{
		if (m_Model != null)
		{
			m_Model.Dispose();
		}
	}
}
