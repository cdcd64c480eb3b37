/*
 * Represents one row in a list of ways to get an item. Init must run before SetInfo, because
 * SetInfo writes into the label that Init finds. With a guide-limit row, the id is that row's ID
 * and a click opens that guide. Without one, the row shows fixed text and keeps the passed item
 * and id. A click first closes all views; when the id is 2000 it checks the item's formula
 * material instead of opening a guide.
 */
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using com.game.utils;
using com.game.data;

namespace Com.Game.Module.Trump
{
    public class TrumpSourceItem : MonoBehaviour
    {
        /// <summary>
        /// 获得来源名称
        /// </summary>
        public UILabel name;
        public Button btn;
        public int id;

        public SysItemVo itemVos;

        public void Init()
        {
            btn = NGUITools.FindInChild<Button>(gameObject);
            btn.onClick = OnItemClick;
            name = NGUITools.FindInChild<UILabel>(gameObject, "name");
        }

        /// <summary>
        /// Only the vo branch renames the GameObject; the other branch keeps itemVo for the formula
        /// path in OnItemClick.
        /// </summary>
        public void SetInfo(SysGuideLimitVo vo = null, uint ids = 0, SysItemVo itemVo = null)
        {
            if (vo != null)
            {
                this.id = vo.ID;
                this.gameObject.name = id + "";
                name.text = vo.name;
            }
            else
            {
                name.text = LanguageManager.GetWord("TrumpSourceView_200");
                itemVos = itemVo;
                id = (int)ids;
            }
        }

        /// <summary>
        /// 选择按钮的点击
        /// </summary>
        void OnItemClick(GameObject go)
        {
            ViewManager.CloseAllView();
            // Any id other than 2000 goes to the guide opener.
            if (id != 2000)
            {
                UIGuideConst.openByUIGuideID2(id);
            }
            else
            {
                // Reads the item row again by itemVos.id, so itemVos must have been set through
                // the branch of SetInfo that has no vo.
                var formulaVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)itemVos.id);
                // The code reads index 0 of the parsed formula as the material goods id and index
                // 1 as the required count.
                int[] code = StringUtils.GetArrayStringToInt(formulaVo.formula);
                PCustomDataType.PGoods data = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.GetPGoodsByGoodsId((uint)code[0]);
                int count = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)code[0]);
                var itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)code[0]);
                // With the material in the bag and count at or above the requirement, its detail
                // view opens. For example, a requirement of 5 with 3 in the bag shows the
                // not-enough message, and having none shows a message naming the material.
                if (data != null)
                {
                    if (count >= code[1])
                    {
                        Singleton<Assets.Scripts.com.game.module.Role.Goods.GoodsDetailView>.Instance.OpenTheView(data);
                    }
                    else
                    {
                        com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TrumpSourceView_300") + itemVo.name + LanguageManager.GetWord("TrumpSourceView_400"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                        return;
                    }
                }
                else
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TrumpSourceView_500") + itemVo.name, com.game.Public.Message.MessageManager.ShowType.NORMAL);
                    return;
                }
            }
        }
    }
}
