/*
 * Shows and drives training for one mount's four talent attributes: each row has a bar of current
 * value against its cap, plus a pending change label. OpenView(id) must run first, because it
 * stores the mount id and its SysMount config, and both the open handler and the item icon read
 * them. Train and save clicks go through MountControl requests. The replies come back through
 * MountMode.dataUpdated with code 11 (new pending changes) or 12 (saved values). The add labels
 * double as state: empty text means nothing is pending to save.
 */
using System;
using UnityEngine;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.net.interfaces;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.Role;
using com.game.module.Love;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.Mount
{
    public class MountTrainView : BaseView<MountTrainView>
    {
        public override string url
        {
            get { return "UI/Mount/MountTrainView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Four rows each, filled in Init from children "train/property/0" to "train/property/3",
        /// and indexed in the same order as the talent lists.
        /// </summary>
        private UISlider[] slideres;
        private UILabel[] lbl_adds;
        private UILabel[] lbl_values;
        private UILabel[] lbl_title;
        private UISprite itemIcon;
        private UILabel itemName;
        private ItemContainer itemObj;
        private uint id;
        private SysMount MountVo;

        public MountTrainView()
        {
            slideres = new UISlider[4];
            lbl_adds = new UILabel[4];
            lbl_values = new UILabel[4];
            lbl_title = new UILabel[4];
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };
            FindInChild<Button>("train/btn_train").onClick = trainOnClick;
            FindInChild<Button>("train/btn_save").onClick = saveOnClick;
            itemObj = NGUITools.AddMissingComponent<ItemContainer>(FindChild("train/lbl_xiaohao/item")).initContainer();
            for (int i=0;i<slideres.Length;i++)
            {
                 slideres[i] = FindInChild<UISlider>("train/property/" +i+"/slider");
                 lbl_values[i] = FindInChild<UILabel>("train/property/" + i+"/slider/hh");
                 lbl_title[i] = FindInChild<UILabel>("train/property/" + i+"/title");
                 lbl_adds[i] = FindInChild<UILabel>("train/property/" + i+"/add");
            }
        }

        protected override void HandleAfterOpenView()
        {
            // A null entry, such as for a mount the player does not own, leaves every row as the
            // prefab shows it.
            var pmount = Singleton<MountMode>.Instance.getPMount(id);
            if (pmount != null)
            {
                var listskill = pmount.talent;
                for (int i = 0; i < listskill.Count; i++)
                {
                    lbl_values[i].text = listskill[i].val + "/" + getMaxTalent(i);
                    // Float division because getMaxTalent returns float; a value of 250 against a
                    // cap of 1000 fills the bar to 0.25.
                    slideres[i].value = listskill[i].val / getMaxTalent(i);
                    // Index 0 reads column 0 of the config att row, and that value is joined onto
                    // "Role.Attr" as a language key for the attribute name.
                    var propertyName = LanguageManager.GetWord("Role.Attr" + getMaxTalent(i, 0));
                    lbl_title[i].text = propertyName + LanguageManager.GetWord("MonutTrainView_100");
                }

                var listskillAdd = pmount.talentTmp;
                for (int i=0;i<listskillAdd.Count;i++)
                {
                    // Pending values are stored offset by 100, so 105 shows as a green "+5", 97 as
                    // a red "-3", and 0 stays 0 in white.
                    int result = listskillAdd[i].val > 0 ? (Convert.ToInt32(listskillAdd[i].val) - 100) : Convert.ToInt32(listskillAdd[i].val);
                    lbl_adds[i].text = getAddColor(result) + getPropertyNum(result) + "[-]";
                }
            }
            if(id>0)
            {
                showItemIcon();
            }
        }

        #region 更新

        public override void RegisterUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MountMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            switch (code)
            {
                // Train reply: show the newly rolled changes and refresh the item count, which the
                // train request has consumed from.
                case 11://培养
                    updateProperty();
                    showItemIcon();
                    break;
                // Save reply: only the bars and value labels change. The add labels were already
                // cleared when the save was sent.
                case 12://保存只是更新显示
                    savePropertryOK();
                    break;
            }

        }
        #endregion

        /// <summary>
        /// 打开面板
        /// </summary>
        /// <param name="id"></param>
        public void OpenView(uint id)
        {
            this.id = id;
            MountVo = BaseDataMgr.instance.GetDataById<SysMount>(id);
            OpenView();
        }

        /// <summary>
        /// Checks run in order: all talents capped, then no training item (which opens the get-item
        /// guide and closes this view), then pending changes. With changes pending and none
        /// negative, they are saved before the next train. If any is negative, a confirm dialog
        /// trains again without saving. If nothing is pending, it simply trains.
        /// </summary>
        private void trainOnClick(GameObject go)
        {
            if(chaeckTrainIsMax())
            {
                MessageManager.Show(LanguageManager.GetWord("MonutTrainView_200"));
                return;
            }
            if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(MountVo.soul_id) <= 0)
            {//是否足够道具培养
                Singleton<GoodsGuideToGetView>.Instance.OpenTheView(MountVo.soul_id, true);
                CloseView();
                return;
            }
            if (!addNumIsNullorEmpty())
            {
                if (isTrainOrSave())
                {
                    savePropertry();
                    requestTrain();
                }
                else
                {
                    ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MonutTrainView_300"),LanguageManager.GetWord("MonutTrainView_400"), requestTrain,LanguageManager.GetWord("MonutTrainView_400"),null,LanguageManager.GetWord("MonutTrainView_600"));
                }
            }else
            {
                requestTrain();
            }
        }

        private void requestTrain()
        {
            Singleton<MountControl>.Instance.request66_5(id);
        }

        private void saveOnClick(GameObject go)
        {
            // An empty add label means no pending changes, so there is nothing to save.
            if (addNumIsNullorEmpty())
                return;
            // When a pending change lowers a value, the player must confirm before that change is
            // stored.
            if (!isTrainOrSave())
            {
                ConfirmMgr.Instance.ShowCommonAlert2(LanguageManager.GetWord("MonutTrainView_700"), LanguageManager.GetWord("MonutTrainView_800"), savePropertry, LanguageManager.GetWord("MonutTrainView_800"), null, LanguageManager.GetWord("MonutTrainView_1000"));
                return;
            }
            savePropertry();
        }

        private void savePropertry()
        {
            // Clearing the labels first marks the state as nothing pending. This lets the next
            // train click go straight to the request even before the save reply arrives.
            for (int i = 0; i < lbl_adds.Length; i++)
            {
                lbl_adds[i].text = string.Empty;
            }

            Singleton<MountControl>.Instance.request66_6(id);
        }

        private void savePropertryOK()
        {
            var listskill = Singleton<MountMode>.Instance.listTrainSave;
            for (int i = 0; i < listskill.Count; i++)
            {
                lbl_values[i].text = listskill[i].val + "/" + getMaxTalent(i);
                slideres[i].value = listskill[i].val / getMaxTalent(i);
            }
        }

        /// <summary>
        /// 获取增加属性文本颜色
        /// </summary>
        /// <param name="addNum"></param>
        /// <returns></returns>
        private string getAddColor(int addNum)
        {
            if (addNum > 0)
            {
                return "[1aba00]";
            }
            else if (addNum == 0)
            {
                return "[FFFFFF]";
            }
            else
            {
                return "[ee0001]";
            }
        }

        /// <summary>
        /// 获取修改属性显示的数字格式化
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private string getPropertyNum(int num)
        {
            if (num > 0)
            {
                return "+" + num;
            }
            return num.ToString();
        }

        //更新服务器属性值
        private void updateProperty()
        {
            var listskill = Singleton<MountMode>.Instance.listTrain;
            // Runs over all four rows, so listTrain must hold at least four entries when code 11
            // arrives.
            for (int i = 0; i < slideres.Length; i++)
            {
                // Uses the same offset-by-100 decoding as the open handler.
                int result = listskill[i].val > 0 ? (Convert.ToInt32(listskill[i].val) - 100) : Convert.ToInt32(listskill[i].val);
                lbl_adds[i].text = getAddColor(result) + getPropertyNum(result) + "[-]";
            }
        }

        private int comparFuncPro(PCustomDataType.PKeyValue a, PCustomDataType.PKeyValue b)
        {
            // Orders key/value pairs by their key parsed as an int, ascending; a key that does not
            // parse throws.
            return int.Parse(a.key.ToString()) - int.Parse(b.key.ToString());
        }

        /// <summary>
        /// True if any row has no pending text. After savePropertry clears the labels, this stays
        /// true until a train reply fills them again.
        /// </summary>
        private bool addNumIsNullorEmpty()
        {
            for (int i = 0; i < lbl_adds.Length; i++)
            {
                if (string.IsNullOrEmpty(lbl_adds[i].text))
                {
                    return true;
                }
            }
            return false;
        }

        //是否是先置灭属性
        private bool isTrainOrSave() {
            var listskill = Singleton<MountMode>.Instance.listTrain;
            for (int i = 0; i < listskill.Count; i++)
            {
                if (listskill[i].val < 100)
                {
                    return false;
                }
            }
            return true;
        }

        private void showItemIcon() {
            int hasNum = Singleton<GoodsMode>.Instance.getGoodsCountInBag(MountVo.soul_id);
            itemObj.setGoods(MountVo.soul_id);
            // Shows the bag count over 1, for example "3/1", as the count needed for one train.
            itemObj.labelNumber.text = hasNum + "/" + 1;
            itemObj.updateGoodsSprite();
        }

        /// <summary>
        /// Index 2 is the cap column, and index 0 is the attribute used for the name key. For an
        /// owned mount, the cap comes from GetAtt at its current transLvl. Otherwise, and for any
        /// other index, it comes from the static config row. It falls back to 1000 when no config
        /// was loaded.
        /// </summary>
        private float getMaxTalent(int i, int index=2) 
        {
            uint max = 1000;
            if (MountVo != null)
            {
                var  pMount = Singleton<MountMode>.Instance.MountList.Find(o => { return o.mountId == MountVo.id; });
                if (pMount != null && index == 2)
                {
                    var att = Singleton<MountMode>.Instance.GetAtt(pMount.mountId, pMount.transLvl);
                    max = att[i][index];
                }
                else
                {
                    max = MountVo.att[i][index];
                }
            }
            return max;
        }

        /// <summary>
        /// True only when every talent equals its cap. It stops at the first row that falls short,
        /// and returns false if the mount is not owned or has no talents.
        /// </summary>
        private bool chaeckTrainIsMax() 
        {
            bool isIsMax = false;
            var  pMount = Singleton<MountMode>.Instance.getPMount(id);
            if (pMount != null)
            {
                var listskill = pMount.talent;
                for (int i = 0; i < listskill.Count; i++)
                {
                    isIsMax = listskill[i].val== getMaxTalent(i);
                    if (isIsMax == false)
                        break;
                }
            }
            return isIsMax;
        }
    }
}
