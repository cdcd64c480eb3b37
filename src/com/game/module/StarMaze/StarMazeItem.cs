/*
 * Fills one row of the star maze list from a PStarMazeInfo: its name, current count, level text
 * coloured by whether the player reaches that level, a pass marker and up to five reward icons.
 * setInfo is the entry point, and it calls Awake itself so the row can be filled before Unity
 * activates it. The isInit flag keeps the child lookups and click wiring to a single run. Clicking
 * the map label or the go button asks StarMazeControl to enter at the row's level, then closes
 * ExperienceView and StarMazeActivityView.
 */
using com.game.module.StarMaze;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.RoleReborn;
using com.game.module.test;
using com.game.vo;
using Proto;
using UnityEngine;

namespace com.game.module.StarMaze
{
public class StarMazeItem : MonoBehaviour
{
    private UILabel lab_lv;
    private UILabel lab_name;
    private UILabel lab_map;
    private UISprite sp_dead;
    private ItemAsynCreater gr_items;
    private Button btnGo;
    private UISprite bg;
    private bool isInit = false;
    public PCustomDataType.PStarMazeInfo mazeVO;

    void Awake()
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        bg = NGUITools.FindChild(gameObject,"background").GetComponent<UISprite>();
        lab_lv = NGUITools.FindInChild<UILabel>(gameObject, "lab_lv");
        lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
        lab_map = NGUITools.FindInChild<UILabel>(gameObject, "lab_map");
        sp_dead = NGUITools.FindInChild<UISprite>(gameObject, "sp_dead");
        btnGo = NGUITools.FindInChild<Button>(gameObject, "btn_gogo");
        
        NGUITools.SetActive(sp_dead,false);

        // Both click handlers read mazeVO only when clicked, so setInfo must have run before a
        // click does anything useful.
        NGUITools.FindInChild<UIWidgetContainer>(lab_map.gameObject).onClick = (obj) =>
        {
            Singleton<StarMazeControl>.Instance.ReqStarMazeEnter(mazeVO.lvl);
            Singleton<ExperienceView>.Instance.CloseView();
            Singleton<StarMazeActivityView>.Instance.CloseView();
        };
        btnGo.onClick = (obj) =>
        {
            Singleton<StarMazeControl>.Instance.ReqStarMazeEnter(mazeVO.lvl);
            Singleton<ExperienceView>.Instance.CloseView();
            Singleton<StarMazeActivityView>.Instance.CloseView();
            
        };
        
        // AddMissingComponent reuses a creator already on gr_items. The child node gr_items/item
        // serves as the template for each reward icon.
        gr_items = NGUITools.FindChild(gameObject,"gr_items").AddMissingComponent<ItemAsynCreater>();

        gr_items.itemTemplete = NGUITools.FindChild(gameObject, "gr_items/item");
    }

    public void setInfo(PCustomDataType.PStarMazeInfo vo, int i)
    {
        Awake();
        // Rows alternate backgrounds by index: even i such as 0 or 2 gets liebiaodi2, and odd i
        // gets liebiaodi1.
        if (i % 2 == 0) {
            bg.spriteName = "liebiaodi2";
        } else {
            bg.spriteName = "liebiaodi1";
        }

        mazeVO = vo;
        lab_name.text = mazeVO.name;

        lab_lv.text = vo.curNum.ToString();
        // Red text marks a level above the player's. For example, a player at level 50 with vo.lvl
        // 60 gets red, while vo.lvl 50 gets the normal colour.
        if (MeVo.instance.Level >= vo.lvl)
        {
            lab_map.text =  ColorConst.Color4Text(Singleton<RoleRebornMode>.Instance.GetRebornAndLv(vo.lvl));
        }
        else
        {
            lab_map.text = ColorConst.RedText(Singleton<RoleRebornMode>.Instance.GetRebornAndLv(vo.lvl));
        }

        NGUITools.SetActive(sp_dead,vo.isPass);
        InitReward();
    }
    

    /// <summary>
    /// 初始化 奖励显示
    /// </summary>
    private void InitReward()
    {
        var rewardList = mazeVO.showReward;
        // Stops at five entries even if showReward holds more. Each goods id is copied into a
        // loop-local variable before the creator's callback captures it.
        for (var i = 0; i < rewardList.Count && i < 5; i++)
        {
            uint goodsID = rewardList[i];
            gr_items.Add<ItemContainer>(e =>
            {
                e.initContainer();
                e.setGoods(goodsID);
                e.updateGoodsSprite();
            });
        }
        gr_items.Reposition();
    }

    private void OnEnterClick(GameObject go)
    {
    }

    public void SetState(uint state)
    {
        // Only state 2 shows the pass marker, and any other value hides it.
        NGUITools.SetActive(sp_dead, state == 2);
    }
}
}
