/*
 * A single row of contract slots: shows the contract item's name, its attribute total and one slot
 * per contract position. SetInfo reads the static contract record plus the optional server record,
 * builds the slots through the pooled grid prepared in Awake, and gives each slot a click handler.
 * Filled slots open ContractTipsView in sign mode; only the next open slot opens it in non-sign
 * mode. Awake must run before SetInfo, since SetInfo uses the labels and grid found there.
 */
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Manager;
using PCustomDataType;

namespace com.game.module.Contract
{
    public class ContractLineView : MonoBehaviour
    {
        UILabel lab_attr;
        UILabel lab_name;
        ItemAsynCreater boxGrid;

        SysContractVo _sysVO;
        PContract info;

        void Awake()
        {
            lab_attr = NGUITools.FindInChild<UILabel>(gameObject, "lab_attr");
            lab_name = NGUITools.FindInChild<UILabel>(gameObject, "lab_name");
            // The grid object gets an ItemAsynCreater if it lacks one, and its "item" child
            // becomes the template that GetPoolItem clones for each slot.
            boxGrid = NGUITools.AddMissingComponent<ItemAsynCreater>(NGUITools.FindChild(gameObject, "boxGrid"));
            boxGrid.itemTemplete = NGUITools.FindChild(boxGrid.gameObject, "item");
        }

        /// <summary>
        /// 设置契约数据
        /// </summary>
        /// <param name="sysVO">系统数据库</param>
        /// <param name="info">服务器返回数据</param>
        public void SetInfo(SysContractVo sysVO, PContract info = null)
        {
            SysItemVo itemVO = BaseDataMgr.instance.GetDataById<SysItemVo>(sysVO.goods[0]);
            lab_name.text = itemVO.name;

            // With no server record the row counts as empty, so the first slot becomes the one
            // that can be filled.
            int filledCount = info != null ? info.n : 0;
            // The bonus grows with the filled count: att[1] = 5 and three filled slots give "+15",
            // while an empty row shows "+0".
            lab_attr.text = PlayerConst.getPropertyNameById((PropertyConst)sysVO.att[0], true) + "+" + sysVO.att[1] * filledCount;

            _sysVO = sysVO;
            // Slots below filledCount are filled, the slot at index filledCount is the only one
            // that can be filled next, and every later slot is locked.
            for (int i = 0; i < _sysVO.number; i++)
            {
                // Pooled items are reused by index, so each slot is reset below whether it was
                // filled before or not.
                ItemContainer item = boxGrid.GetPoolItem<ItemContainer>(i).initContainer();
                item.setTipsActive(false);
				//取出已装备的物品id  可能为空
                if (filledCount > i)
                {
                    item.setGoods(_sysVO.goods[0]);

                    //显示goods
                    item.updateGoodsSprite();
                    item.FindChild("lab_sign").SetActive(false);
                    item.FindChild("hhhd").SetActive(false);
                    item.onClick = delegate (GameObject go) {
                        Singleton<ContractTipsView>.Instance.OpenView(_sysVO, go, true);
                    };
                }
                else
                {
                    item.setGoods(0);

                    // 未装备
                    item.updateGoodsSprite();
                    bool isCanEquip = i == filledCount;
                    Singleton<ItemManager>.Instance.InitItem(item, isCanEquip ? Singleton<ItemManager>.Instance.EMPTY_ICON : Singleton<ItemManager>.Instance.LOCK_ICON, ItemType.BaseGoods);
                    item.FindChild("lab_sign").SetActive(isCanEquip);
                    // The flag is stored on the slot so OnItemClick can tell the next open slot
                    // from locked ones.
                    item.parameter = isCanEquip;

                    uint redPointLvl = 0; // 检查红点， 如果没有此类型的就索引为0
                    // Only the slot that can be filled next looks up the dictionary; other slots
                    // keep the level at 0.
                    if(isCanEquip) Singleton<ContractMode>.Instance.redPointDic.TryGetValue((ContractType)_sysVO.type, out redPointLvl);
                    // The red dot shows when the level stored for this contract type equals this
                    // row's level.
                    item.FindChild("hhhd").SetActive(redPointLvl == _sysVO.lvl); // 检查红点
                    item.onClick = OnItemClick;
                }
            }
        }

        /// <summary>
        /// Filled slots have their own click delegate, so this handler only sees open slots: the
        /// next fillable one opens the tips view in non-sign mode, and locked ones do nothing.
        /// </summary>
        void OnItemClick(GameObject go)
        {
            ItemContainer item = go.GetComponent<ItemContainer>();
            bool isCanEquip = (bool)item.parameter;
            if (isCanEquip)
            {
                Singleton<ContractTipsView>.Instance.OpenView(_sysVO, go, false);
            }
        }
    }
}
