/*
 * Shows one fetter entry: the main trump's icon and name, plus a pooled list of the trumps tied to
 * it, each labelled with its name and the property its first bonus step raises. Awake caches the
 * child widgets and so must run before SetInfo, and clicking any listed trump opens FetterView for
 * the fetter stored by the last SetInfo call.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Trump;
using UnityEngine;

namespace com.game.module.Trump.Fetter
{
    public class FetterShowItem : MonoBehaviour
    {
        private TrumpContainer trumpCon;

        private UILabel lab_name;

        private ItemAsynCreater subTrumpList;

        private SysTrumpFetter fetterSVO;

        private void Awake()
        {
            trumpCon = NGUITools.FindChild(gameObject, "trump").AddMissingComponent<TrumpContainer>().initContainer();
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "trump/lab_name");
            subTrumpList = NGUITools.FindChild(gameObject, "grid").AddMissingComponent<ItemAsynCreater>();
            subTrumpList.itemTemplete = NGUITools.FindChild(gameObject, "grid/item");

        }

        public void SetInfo(SysTrumpFetter vo)
        {
            fetterSVO = vo;
            // The fetter's own id is used directly as the main trump's id.
            SysTrumpVo currSVO = BaseDataMgr.instance.GetDataById<SysTrumpVo>(vo.id);
            lab_name.text = TrumpLogic.GetPetName(vo.id);
            trumpCon.setTrumpId(currSVO.id);
            for (int i = 0; i < vo.fetter_trump.Length; i++)
            {
                SysTrumpVo buildingCfg = BaseDataMgr.instance.GetDataById<SysTrumpVo>(vo.fetter_trump[i]);
                // Pool items are fetched by position, so calling SetInfo again reuses the same
                // items for the first entries.
                var item = subTrumpList.GetPoolItem<TrumpContainer>(i).initContainer();
                item.setTipsActive(false);
                item.setTrumpId(buildingCfg.id);
                item.onClick = OnClick;

                UILabel lab_name = NGUITools.FindInChild<UILabel>(item.gameObject, "lab_name");
                UILabel lab_prop = NGUITools.FindInChild<UILabel>(item.gameObject, "lab_prop");
                lab_name.text = TrumpLogic.GetPetName(buildingCfg.id);

                // fetter_add is indexed in parallel with fetter_trump; element [0][0] is the
                // property id of that trump's first bonus step.
                PropertyConst proConst = (PropertyConst)(int)fetterSVO.fetter_add[i][0][0];

                lab_prop.text = string.Format("[ffffff]{0}[-]", PlayerConst.getPropertyNameById(proConst));
            }

            // Reposition runs once after all items are filled so the grid lays them out in one
            // pass.
            subTrumpList.Reposition();

        }

        private void OnClick(GameObject go)
        {
            // fetterSVO is read at click time, so this opens whichever fetter was last passed to
            // SetInfo.
            Singleton<FetterView>.Instance.OpenView(fetterSVO);
        }

    }
}
