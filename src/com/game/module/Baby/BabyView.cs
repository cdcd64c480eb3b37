/*
 * Shows and drives a leveling screen: it reads per-level SysBaby rows and displays the current
 * level, experience bar, attribute list and power, the item and diamond costs of the next level,
 * and a column of milestone entries. It sends single or double training requests through
 * BabyControl. Callers use OpenView(panel) so that Init can parent the view under that panel.
 * Results arrive through BabyMode's dataUpdatedWithParam event: code 1 refreshes everything, and
 * code 2 shows a floating gain message, refreshes the display and, while auto mode is on, queues
 * the next request 0.3 seconds later. A rotatable model is loaded alongside and is disposed if it
 * finishes loading after the view has closed.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Baby;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using Com.Game.Module.Role;
using com.game.vo;
using com.elrinia.bases.display;
using com.elrinia.bases.display.character;
using Proto;
using UnityEngine;
using com.game.module.map;
using Com.Game.Module.Trump;


namespace com.game.module.Baby
{
    class BabyView : BaseView<BabyView>
    {
        override public string url
        {
            get {
                return "UI/Baby/BabyView.assetbundle";
            }
        }

        override public ViewLayer layerType
        {
            get {
                return ViewLayer.NoneLayer;
            }
        }

        override public bool isDestroy
        {
            get {
                return true;
            }
        }

        /// <summary>
        /// Money display is turned on for this view, and isDestroy returning true has the view
        /// destroyed rather than kept when it closes.
        /// </summary>
        override public bool IsShowMoney { get { return true; } }

        private UILabel CurlabLvl;
        private UILabel NextlabLvl;
        private UILabel labExp;
        private UILabel power;
        private UILabel attr;
        private UISlider slExp;

        private ItemContainer item;
        private UILabel itemCount;
        private UILabel iconNeedCount;

        private Button btn_train_one;
        private Button btn_train_double;
        private Button btn_train_stop;

        /// <summary>
        /// isAuto keeps the training loop going after each code 2 result; isAutoDouble picks which
        /// kind of training the loop repeats and also sets the exp-per-train divisor in
        /// ChangeMessage.
        /// </summary>
        private bool isAutoDouble = false;
        private bool isAuto = false;

        GameObject full;
        GameObject rightGoNeedHide;

        /// <summary>
        /// SysBaby rows keyed by level, filled in HandleAfterOpenView; the row for level n+1 holds
        /// the exp threshold shown while at level n.
        /// </summary>
        Dictionary<uint, object> babyLvlVos;

        UIPanel panel;

        GameObject LeftGo;
        /// <summary>
        /// Milestone sprites in hierarchy order, matched by index to the SysBaby rows that carry
        /// attr.
        /// </summary>
        List<UISprite> LeftList = new List<UISprite>();

        SpinWithMouse modelSpin;
        /// <summary>
        /// modelContianer takes the clicks that play model actions, and setModel attaches the
        /// loaded model under it.
        /// </summary>
        Button modelContianer;
        PetDisplay petDisplay = null;              //宠物显示类
        TrumpVo trumpModelVo = null;             //宠物数据



        protected override void Init()
        {
            // Init reads panel, so OpenView(UIPanel) must set it first; this view draws one depth
            // above that panel, and the left list ten above so it stays over the rest.
            gameObject.transform.parent = panel.transform;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;
            gameObject.GetComponent<UIPanel>().depth = panel.depth + 1;
            NGUITools.FindChild(gameObject, "left").GetComponent<UIPanel>().depth = panel.depth + 10;
            rightGoNeedHide = FindChild("right/needHide");

            CurlabLvl = FindInChild<UILabel>("right/needHide/Curlevel");
            NextlabLvl = FindInChild<UILabel>("right/needHide/Nextlevel");
            power = FindInChild<UILabel>("right/power");
            attr = FindInChild<UILabel>("right/attr");
            labExp = FindInChild<UILabel>("right/needHide/exp/label");
            slExp = FindInChild<UISlider>("right/needHide/exp");


            //道具容器处理
            FindChild("right/needHide/item").AddComponent<ItemContainer>().initContainer();
            item = FindChild("right/needHide/item").GetComponent<ItemContainer>();
            itemCount = FindInChild<UILabel>("right/needHide/itemCount");
            iconNeedCount = FindInChild<UILabel>("right/needHide/btn_Train_double/diam/label");

            btn_train_one = FindInChild<Button>("right/needHide/btn_Train_one");
            btn_train_double = FindInChild<Button>("right/needHide/btn_Train_double");
            btn_train_stop = FindInChild<Button>("right/needHide/btn_Train_Stop");

            // Both training buttons share one handler, which tells them apart by the clicked
            // GameObject.
            btn_train_one.onClick = btn_train_double.onClick = TrainClickEvent;
            btn_train_stop.onClick = StopTrainClick;

            full = FindChild("full");

            LeftGo = FindChild("left/Leftitems");

            // Every sprite under the list except those named bg_bt becomes one entry; the bg_bt
            // sprites are reached later by path from their entry.
            foreach (var item in LeftGo.transform.GetComponentsInChildren<UISprite>())
            {
                if (item.name != "bg_bt")
                {
                    LeftList.Add(item);
                }

            }

            modelContianer = FindInChild<Button>("modelContianer");
            modelContianer.onClick = onModelClick;
            modelSpin = FindInChild<SpinWithMouse>("modelContianer");

            // The child MessagePool/0 is the template that ChangeMessage clones for each floating
            // gain message.
            MessagePool = FindChild("MessagePool");
            itemMessage =  NGUITools.AddMissingComponent<FightAwakeMessageView>(FindChild("MessagePool/0"));
        }

        protected override void HandleAfterOpenView()
        {
            // The table must be loaded before DataUpdated, because UpdatedExp looks up the next
            // level in it.
            babyLvlVos = BaseDataMgr.instance.GetDicByType<SysBaby>();
            DataUpdated(Singleton<BabyMode>.Instance.BabyInfo);
            trumpModelVo = TrumpLogic.CreateTrumpVo(204,1,0,0);
            // A missing next-level row means the top level is reached, and SetButtonState then
            // swaps the controls for the full marker.
            var o = BaseDataMgr.instance.GetDataById<SysBaby>(Singleton<BabyMode>.Instance.BabyInfo.level + 1u);
            SetButtonState(o);
            InitLeftItems();
            UpdateLeftItems();
            loadTrumpModel();

        }
        /// <summary>
        /// Stores the parent panel that Init needs, then runs the normal open sequence.
        /// </summary>
        public void OpenView(UIPanel panel)
        {
            this.panel = panel;
            OpenView();
        }

        void TrainClickEvent(GameObject go)
        {
            // Auto mode is set before the first request so each code 2 result schedules the next;
            // ChangeButtonState then hides both training buttons and shows stop.
            isAuto = true;
            if (go == btn_train_one.gameObject)
            {
                isAutoDouble = false;
                DoTrainClickEvent(false);
            }
            else if (go == btn_train_double.gameObject)
            {
                isAutoDouble = true;
                DoTrainClickEvent(true);
            }
            ChangeButtonState();

        }

        void StopTrainClick(GameObject go)
        {
            StopTrain();
        }

        /// <summary>
        /// Clearing isAuto makes any pending 0.3 second callback exit; the two training buttons
        /// come back and stop is hidden.
        /// </summary>
        void StopTrain()
        {
            isAuto = false;
            isAutoDouble = false;
            btn_train_double.SetActive(true);
            btn_train_one.SetActive(true);
            btn_train_stop.SetActive(false);
        }

        void DoTrainClickEvent(bool isDouble)
        {

            // Costs come from the row of the level being trained toward; active[0] is the item id
            // and active[1] the count needed.
            SysBaby babyVo = BaseDataMgr.instance.GetDataById<SysBaby>(Singleton<BabyMode>.Instance.BabyInfo.level + 1u);
            if (!SetButtonState(babyVo))
            {
                MessageManager.Show(LanguageManager.GetWord("BabyView_100"));
                return;
            }

            //判断能否培养
            if (!isDouble)
            { //单次培养            
                uint needCount = babyVo.active[1];
                uint modelId = babyVo.active[0];

                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(modelId);
                // The bag is counted on every call, so an auto loop stops itself once the items
                // run short.
                if (count >= needCount)
                {
                    Singleton<BabyControl>.Instance.TrainBaby(isDouble);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("BabyView_200"));
                    StopTrain();
                }
            }
            else
            {
                //双次培养
                uint needDiamond = babyVo.diam;
                // Double training needs the diamond cost and also the same item count as a single
                // one.
                uint hasDiamond = MeVo.instance.diamond;
                uint needCount = babyVo.active[1];
                uint modelId = babyVo.active[0];

                int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(modelId);
                if (hasDiamond >= needDiamond && count >= needCount)
                {
                    string message = string.Format(LanguageManager.GetWord("BabyView_300"), needDiamond,needCount);
                    // The request is sent only from the Ok callback, while cancel and close both
                    // end the auto loop; in auto mode this confirm is called again on each double
                    // repetition.
                    ConfirmMgr.Instance.ShowCommonAlertAndClose(message, "babyViewBuy",
                        () =>
                        {
                            Singleton<BabyControl>.Instance.TrainBaby(isDouble);
                        }, LanguageManager.GetWord("ConfirmView.Ok"),
                        () =>
                        {
                            StopTrain();
                        }, LanguageManager.GetWord("ConfirmView.Cancel"),
                        () =>
                        {
                            StopTrain();
                        });


                }
                else
                {
                    string errorMsg = string.Empty;
                    // With enough diamonds the shortfall can only be items, so BabyView_400 is
                    // used; otherwise BabyView_500, even when items are short as well.
                    if (hasDiamond >= needDiamond)
                    {
                        errorMsg = LanguageManager.GetWord("BabyView_400");
                    }
                    else
                    {
                        errorMsg = LanguageManager.GetWord("BabyView_500");
                    }
                    MessageManager.Show(errorMsg);
                    StopTrain();
                }
            }
        }

        /// <summary>
        /// Returns whether a next-level row exists; on null it hides all three buttons and the cost
        /// area, shows full, and returns false so callers stop.
        /// </summary>
        private bool  SetButtonState(SysBaby babyVo)
        {
            if (babyVo == null)
            {
                btn_train_double.SetActive(false);
                btn_train_one.SetActive(false);
                btn_train_stop.SetActive(false);
                rightGoNeedHide.SetActive(false);
                full.SetActive(true);
                return false;
            }         
            return true;
        }

        void ChangeButtonState()
        {
            btn_train_double.SetActive(!isAuto);
            btn_train_one.SetActive(!isAuto);
            btn_train_stop.SetActive(isAuto);
        }

        /// <summary>
        /// tem holds [property id, value] pairs; each becomes a coloured line of attr text and an
        /// entry for the power value. A repeated property id makes Dictionary.Add throw.
        /// </summary>
        void InitAttr(uint[][] tem)
        {
            var propDict = new Dictionary<PropertyConst, int>();
            var attrText = string.Empty;
            for (int i = 0, j = tem.Length; i < j; i++)
            {
                var entry = tem[i];
                propDict.Add((PropertyConst)entry[0], (int)entry[1]);
                
                var titleString = VoUtils.GetRoleAttr((int)entry[0]) + "：";
                var attrString = VoUtils.GetAttrValue(entry[0], 0, entry[1]);

                titleString = ColorConst.Color4Text(titleString);
                attrString = ColorConst.Color1Text(attrString);

                attrText += titleString + attrString + "\n";
            }
            attr.text = attrText;
            power.text = GoodsConst.FightAwakePoint(propDict).ToString();
        }

        /// <summary>
        /// Paired with CancelUpdateHandler so the view only hears BabyMode events between these two
        /// calls.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<BabyMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<BabyMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
        }

        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            switch (code)
            {
                // Code 1 carries a full info message and refreshes everything.
                case 1:
                    DataUpdated(param as LoveBabyInfoMsg_77_6);
                    break;
                case 2:
                    var feedMsg = param as LoveBabyFeedMsg_77_7;

                    // The gain must be worked out before UpdatedExp overwrites CurrentExp and
                    // CurrentLevel. On a level-up it is what was left to the old threshold plus
                    // the new exp: level 3 at 80 of 100, then level 4 with 15, gives 100 - 80 + 15
                    // = 35.
                    if (feedMsg.level > CurrentLevel)
                    {
                        //传入的等级，就比之前的等级多一级，所以要算下历史经验，加上现在拿到的经验                                              
                        SysBaby babyVo = null;
                        uint nextLevel = CurrentLevel + 1;
                        if (babyLvlVos.ContainsKey(nextLevel))
                        {
                            babyVo = babyLvlVos[nextLevel] as SysBaby;
                        }
                        ChangeMessage(babyVo.exp - CurrentExp + feedMsg.exp);

                    }
                    else
                    {
                        // Same level: the gain is new minus old exp, e.g. 60 - 50 = 10.
                        ChangeMessage(feedMsg.exp - CurrentExp);
                    }
                    UpdatedExp(feedMsg.level, feedMsg.exp);
                    UpdateItem();
                    // Attributes shown are those of the reached level's own row, not the next one.
                    var babyVo2 = BaseDataMgr.instance.GetDataById<SysBaby>(feedMsg.level);
                    InitAttr(babyVo2.lvl_attr);
                    UpdateLeftItems(feedMsg.level);
                    // Only code 2 results continue the auto loop; the next request waits 0.3
                    // seconds and is dropped, with both flags cleared, if the view closed or stop
                    // was pressed meanwhile.
                    if (isAuto)
                    {
                        vp_Timer.In(0.3f, () => {
                            if (!IsOpened || !isAuto)
                            {
                                isAuto = false;
                                isAutoDouble = false;
                                return;
                            }
                            DoTrainClickEvent(isAutoDouble);
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Sets both level labels, the bar and the exp text, then records level and exp as the
        /// baseline for the next gain.
        /// </summary>
        void UpdatedExp(byte level, uint exp)
        {
            //下一级
            SysBaby babyVo = null;
            CurlabLvl.text = LanguageManager.GetWord("BabyView_600") + level.ToString();
            uint nextLevel = level + 1u;
            if (babyLvlVos.ContainsKey(nextLevel))
            {
                babyVo = babyLvlVos[nextLevel] as SysBaby;
            }
            NextlabLvl.text = babyVo != null ? LanguageManager.GetWord("BabyView_700") + nextLevel.ToString() : string.Empty;

            // At the top level there is no threshold, so the bar is full and only the raw exp
            // shows; otherwise exp 30 with threshold 120 gives 0.25 and "30/120".
            slExp.value = babyVo == null ? 1 : (float)exp / babyVo.exp;
            labExp.text = babyVo == null ? exp.ToString() : exp.ToString() + "/" + babyVo.exp;
            //更新当前经验，及等级 用于之后更新动态生成的 lable
            CurrentExp = exp;
            CurrentLevel = level;
        }

        GameObject MessagePool;
        FightAwakeMessageView itemMessage;

        /// <summary>
        /// The last level and exp shown, used by DataUpdatedWithParam to compute each gain.
        /// </summary>
        uint CurrentExp;
        uint CurrentLevel;

        /// <summary>
        /// Only while open, clones the template into MessagePool and sets its text and type from an
        /// estimated count of trains: 20 exp per train when isAutoDouble, else 10, so a gain of 35
        /// in single mode gives 3. The quotient is cast to byte, so values above 255 wrap.
        /// </summary>
        public void ChangeMessage(uint add)
        {
            if (IsOpened)
            {
                byte times = 1;//1次训练
                //增加
                GameObject temp = NGUITools.AddChild(MessagePool, itemMessage.gameObject);
                if (isAutoDouble)
                {
                    times = (byte)(add/20);
                }
                else
                {
                    times = (byte)(add/10);
                }

                string message = SetMessage(times,add);
                temp.GetComponent<FightAwakeMessageView>().SetInfo(message);
                temp.GetComponent<FightAwakeMessageView>().SetInfoType(times);
                temp.SetActive(true);
            }
        }

        /// <summary>
        /// A count of 1 gives the single-gain wording, above 1 adds the count, and 0 (a gain below
        /// one train's worth) leaves the text empty.
        /// </summary>
        string SetMessage(uint times,uint add)
        {
            string retStr = string.Empty;
            //1次是什么 1次10
            if (times == 1)
            {
                retStr =LanguageManager.GetWord("BabyView_800")+ add + LanguageManager.GetWord("BabyView_900");
            }
            else if (times > 1)
            {
                retStr = LanguageManager.GetWord("BabyView_1000")+ times + LanguageManager.GetWord("BabyView_1100") + add + LanguageManager.GetWord("BabyView_1200");
            }
            return retStr;
        }

        void UpdateItem()
        {
            // Item costs shown are from the next level's row, the same row DoTrainClickEvent
            // checks.
            SysBaby babyVo = BaseDataMgr.instance.GetDataById<SysBaby>(Singleton<BabyMode>.Instance.BabyInfo.level + 1u);
            SysBaby babyVoNext = BaseDataMgr.instance.GetDataById<SysBaby>(Singleton<BabyMode>.Instance.BabyInfo.level+1u);
            // Only the second lookup is checked; with no next level the method stops once
            // SetButtonState has hidden the costs.
            if (!SetButtonState(babyVoNext))
            {
                return;
            }

            //道具消耗物品
            item.setGoods(babyVo.active[0]);
            item.updateGoodsSprite();
            //计算还有几个道具
            int count = Singleton<GoodsMode>.Instance.getGoodsCountInBag(babyVo.active[0]);
            // Shown as owned/needed, e.g. 3/5.
            itemCount.text = count + "/" + babyVo.active[1];
            iconNeedCount.text = babyVo.diam.ToString();

        }

        /// <summary>
        /// Refreshes costs, exp and attributes from an info message; attributes are looked up by
        /// BabyMode's stored level while the exp display uses info.level.
        /// </summary>
        void DataUpdated(LoveBabyInfoMsg_77_6 info)
        {
            UpdateItem();
            UpdatedExp(info.level, info.exp);
            var babyVo = BaseDataMgr.instance.GetDataById<SysBaby>(Singleton<BabyMode>.Instance.BabyInfo.level);
            InitAttr(babyVo.lvl_attr);
        }

        /// <summary>
        /// The local list shadows the field: the i-th SysBaby row with attr is paired with the i-th
        /// sprite in this.LeftList, so there must be at least as many sprites as such rows. The
        /// row's first attr triple supplies the property id and the two values for GetAttrValue,
        /// and lvl fills the level label.
        /// </summary>
        void InitLeftItems()
        {
            List<SysBaby> LeftList = BaseDataMgr.instance.GetDataListByType<SysBaby>().FindAll(o => o.attr != null&&o.attr.Length>0);
            for (int i = 0; i < LeftList.Count; i++)
            {
                if (this.LeftList[i] != null)
                {
                    NGUITools.FindInChild<UILabel>(this.LeftList[i].gameObject, "Prop").text =VoUtils.GetRoleAttr((int)LeftList[i].attr[0][0])+"："+ VoUtils.GetAttrValue(LeftList[i].attr[0][0], LeftList[i].attr[0][1], LeftList[i].attr[0][2]);
                    NGUITools.FindInChild<UILabel>(this.LeftList[i].gameObject, "LV").text = string.Format(LanguageManager.GetWord("BabyView_1300"), LeftList[i].lvl);
                }
            }
        }

        //如果level==0取 Singleton<BabyMode>.Instance.BabyInfo.level的值
        void UpdateLeftItems(byte level=0)
        {
            // Because 0 stands for the stored level, an explicit level 0 cannot be passed.
            if (level == 0)
            {
                level = Singleton<BabyMode>.Instance.BabyInfo.level;
            }
            List<SysBaby> LeftList = BaseDataMgr.instance.GetDataListByType<SysBaby>().FindAll(o => o.attr != null && o.attr.Length > 0);
            for (int i = 0; i < LeftList.Count; i++)
            {
                if (this.LeftList[i] != null)
                {
                    // Entries above the given level are grayed along with their bg_bt child and
                    // keep their level label; reached entries hide it.
                    this.LeftList[i].IsGray = level < LeftList[i].lvl;
                    NGUITools.FindInChild<UISprite>(this.LeftList[i].gameObject, "Prop/bg_bt").IsGray = level < LeftList[i].lvl;
                    NGUITools.FindInChild<UILabel>(this.LeftList[i].gameObject, "LV").gameObject.SetActive(level < LeftList[i].lvl);
                }
            }
        }

        /// <summary>
        /// Once the model has loaded, plays one of actions 3, 4 or 5 at random, since the int form
        /// of Random.Range excludes its upper bound.
        /// </summary>
        void onModelClick(GameObject go)
        {
            if (petDisplay != null && petDisplay.GoBase != null && trumpModelVo!=null)
            {
                int[] actionArr = new int[] { 3, 4, 5 };
                int actionId = actionArr[UnityEngine.Random.Range(0, actionArr.Length)];
                petDisplay.Controller.ACTControler.SetState(actionId);
            }
        }

        /// <summary>
        /// Called from the load callback while open: puts the model under the click container, lets
        /// its first child spin with the mouse, and sets it 60 units down plus TrumpView's
        /// per-model offset. It is also turned by show_angle, scaled evenly by model_radio2, moved
        /// to the Mode layer, and its collider is switched off.
        /// </summary>
        void setModel()
        {
            modelSpin.target = petDisplay.GoBase.transform.GetChild(0);//不确定名子  
            modelSpin.speed = 3f;
            petDisplay.GoBase.transform.parent = modelContianer.transform;
            int offsetY = TrumpView.ModelDisplayYOffset(trumpModelVo.SysTrump.id);
            petDisplay.GoBase.transform.localPosition = new Vector3(0f, -60 + offsetY, 0);
            petDisplay.GoBase.transform.localRotation = Quaternion.Euler(petDisplay.GoBase.transform.localRotation.x, trumpModelVo.SysTrump.show_angle, petDisplay.GoBase.transform.localRotation.z);
            petDisplay.GoBase.transform.localScale = new Vector3(trumpModelVo.SysTrump.model_radio2, trumpModelVo.SysTrump.model_radio2, trumpModelVo.SysTrump.model_radio2);
            NGUITools.SetLayer(petDisplay.GoBase, LayerMask.NameToLayer("Mode"));
            petDisplay.BoxCollider.enabled = false;
        }

        /// <summary>
        /// Disposes any earlier display before creating a new one; the callback is set on the data
        /// before CreatePet is called.
        /// </summary>
        void loadTrumpModel()
        {
            if (petDisplay != null)
            {
                petDisplay.Dispose();
                petDisplay = null;
            }
            trumpModelVo.ModelLoadCallBack = onTrumpModelLoadBack;
            petDisplay = PetDisplay.CreatePet(trumpModelVo);
        }

        /// <summary>
        /// Replaces petDisplay with the loaded display; if the view has closed by then, disposes it
        /// instead of attaching it.
        /// </summary>
        void onTrumpModelLoadBack(BaseDisplay go)
        {
            petDisplay = (PetDisplay)go;

            if (!IsOpened)
            {
                go.Dispose();
                return;
            }

            setModel();

        }
    }
}
