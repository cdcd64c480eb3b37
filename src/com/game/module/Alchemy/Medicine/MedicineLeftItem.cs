/*
 * Controls one row of the medicine list, built on an existing GameObject. Init must run before
 * anything else, because it caches the row's child widgets and hides the indicator, gain label and
 * selection highlight. SetMedicineInfo fills the row from a PMedicine using table data,
 * MedicineMode lookups and the player's level, or hides the row when given null. showAttrAdd
 * floats a text label upward once. SetItemSelect and GetType read the stored medicine, which
 * Dispose clears.
 */
using com.game.data;
using com.game.manager;
using Com.Game.Module.Manager;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using PCustomDataType;
using UnityEngine;
using XLua;

namespace com.game.module.Alchemy.Medicine
{
    [Hotfix]
    public class MedicineLeftItem
    {
        public GameObject leftItemGameObejct;
        UISprite Icon;
        UILabel labName, labAttr, labAttrAdd;
        UISprite selectIcon;
        /// <summary>
        /// The indicator shown when the bag holds usable medicine items and the medicine is below
        /// the player's level.
        /// </summary>
        GameObject hhhd;
        public Button btnObj;
        UIProgressBar expProgressBar;
        UILabel lblProgressValue;
        /// <summary>
        /// Null after SetMedicineInfo(null) or Dispose; GetType reads its type, so it needs a
        /// medicine to be set.
        /// </summary>
        private PMedicine medicineInfo;
        public void Init(GameObject obj)
        {
            leftItemGameObejct = obj;
            initView();
        }

        private void initView()
        {
            btnObj = leftItemGameObejct.GetComponent<Button>();
            Icon = NGUITools.FindInChild<UISprite>(leftItemGameObejct, "icon");
            hhhd = NGUITools.FindChild(leftItemGameObejct, "hhhd");
            // The indicator, gain label and highlight start hidden, and only SetMedicineInfo,
            // showAttrAdd and SetItemSelect turn them on.
            hhhd.SetActive(false);
            labName = NGUITools.FindInChild<UILabel>(leftItemGameObejct, "lable_name");
            labAttr = NGUITools.FindInChild<UILabel>(leftItemGameObejct, "lable_attr");
            labAttrAdd = NGUITools.FindInChild<UILabel>(leftItemGameObejct, "lable_attr_add");
            NGUITools.SetActive(labAttrAdd, false);
            selectIcon = NGUITools.FindInChild<UISprite>(leftItemGameObejct, "SelectedBackground");
            NGUITools.SetActive(selectIcon, false);
            lblProgressValue = NGUITools.FindInChild<UILabel>(leftItemGameObejct, "progress/Label");
            expProgressBar = NGUITools.FindInChild<UIProgressBar>(leftItemGameObejct, "progress");
            Icon.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="info"></param>
        public void SetMedicineInfo(PMedicine info)
        {
            medicineInfo = info;
            if (info == null)
            {
                leftItemGameObejct.SetActive(false);
                return;
            }
            leftItemGameObejct.SetActive(true);
            var medicine = BaseDataMgr.instance.GetDataById<SysMedicineVo>(info.type);
            // The level is shown against the player's level, which caps it, e.g. "Lv. 3/40".
            labName.text = medicine.name + string.Format("    Lv. {0}/{1}", info.lvl, MeVo.instance.Level);
            var attrId1 = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(info.lvl, info.type, 0);
            var attrValue = MeVo.instance.GetAttrValueById(attrId1);
            var attrAdd = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(info.lvl, info.type, 1);
            // GetMedicineValueByIndex returns -1 when no growth row exists for the next level, and
            // the suffix is then left empty. Otherwise it shows the rise, e.g. 150 next minus 120
            // now gives "30".
            var nextAttrAdd = Singleton<MedicineMode>.Instance.GetMedicineValueByIndex(info.lvl + 1u, info.type, 1);
            labAttr.text = string.Format("[5E4641]{0} +{1}[-]", LanguageManager.GetWord("MedicineView.MedicineAttr" + info.type), attrAdd) + string.Format(LanguageManager.GetWord("MedicineLeftItem_100"), nextAttrAdd== -1?string.Empty: (nextAttrAdd - attrAdd).ToString());

            var exp = Singleton<MedicineMode>.Instance.GetMedicineExp(info.lvl);
            // Multiplying by 1f forces float division, e.g. 50 experience against 200 required
            // gives 0.25. Zero experience gives 0 directly.
            expProgressBar.value = info.exp == 0 ? 0 : 1f * info.exp / exp;
            lblProgressValue.text = string.Format("{0}/{1}", info.exp, exp);
            Icon.spriteName = BaseDataMgr.instance.getMedicineVoList(medicineInfo.type).icon.ToString();
            var atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            if (atlas != null)
            {
                Icon.atlas = atlas;
                // If the atlas has no sprite with the table's icon name, a fixed fallback sprite
                // name is used instead.
                if (atlas == null || atlas.GetSprite(Icon.spriteName) == null)
                {
                    Icon.spriteName = "100000";
                }
                Icon.MakePixelPerfect();
            }
            var medicineGoods = Singleton<GoodsMode>.Instance.GetPGoodsByTypeNew(GoodsMode.GoodsType.Medicine, info.type);
            var newitems = Singleton<MedicineView>.Instance.GetMedicineItems(medicineGoods);
            // The same rule as MedicineMode.checkMedicineTips, applied to this one medicine.
            if (newitems.Count > 0 && medicineInfo.lvl < MeVo.instance.Level)
            {
                hhhd.SetActive(true);
            }
            else
            {
                hhhd.SetActive(false);
            }
        }

        public void showAttrAdd(string str)
        {
            // AddMissingComponent reuses the tween on later calls. The end callback hides the
            // label and rewinds the tween so that the next play starts from the bottom.
            var tp = labAttrAdd.gameObject.AddMissingComponent<TweenPosition>();
            EventDelegate.Add(tp.OnEnd, () =>
            {
                NGUITools.SetActive(labAttrAdd, false);
                tp.ResetToBeginning();
            });
            // The label starts 10 units right of the attribute text's right edge, taken from its
            // local x plus width, and rises 40 units in one second.
            var x = labAttr.transform.localPosition.x + labAttr.width + 10;
            var y = labAttr.transform.localPosition.y;
            tp.from = new Vector3(x, y);
            tp.to = new Vector3(x, y + 40);
            tp.duration = 1f;
            tp.method = UITweener.Method.EaseIn;
            labAttrAdd.transform.localPosition = tp.from;
            labAttrAdd.text = str;
            tp.PlayForward();
            NGUITools.SetActive(labAttrAdd, true);
        }
        public byte GetType()
        {
            return medicineInfo.type;
        }

        public void SetItemSelect(byte type)
        {
            // The highlight shows only when a medicine is set and its type matches the selected
            // type.
            NGUITools.SetActive(selectIcon, medicineInfo != null && type == medicineInfo.type);
        }

        public void Dispose()
        {
            medicineInfo = null;
        }
    }
}
