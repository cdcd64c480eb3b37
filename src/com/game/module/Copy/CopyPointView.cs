using System;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.consts;
using Com.Game.Module.Guild;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Role;
using com.game.module.effect;
using com.game.module.map;
using com.game.module.main;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public;
using com.game.Public.Confirm;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using com.net;
using com.net.debug;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using PCustomDataType;
using UnityEngine;
using com.elrinia.bases.debug;
using com.game.module.Guide;



namespace Com.Game.Module.Copy
{
    public class CopyPointView : BaseView<CopyPointView>
    {
        public CopyPointView()
        {
            selectSectionId = 10;
            selectsectionIDtrue = 11;
            copyPointUiTypeArrDic = new Dictionary<uint, int[]>();
        }

        #region Layer UI类型

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        #endregion

        #region 打开与关闭

        public void show(uint copyId, bool showArrow = true)
        {
            selectCopyType = GetTypeByCopyId(copyId);
            selectsectionIDtrue = GetSectionByCopyId(copyId);
            bscbar = true;
            base.OpenView();
        }

        public void show(CopyType copyType = CopyType.Common, bool showArrow = true)
        {
            selectCopyType = copyType;
            if (copyType == CopyType.Common && Singleton<TaskModel>.Instance.TaskCopyMapId != 0)
            {
                selectsectionIDtrue = GetSectionByCopyId(Singleton<TaskModel>.Instance.TaskCopyMapId);
            }
            else
            {
                selectsectionIDtrue = Singleton<CopyPointMode>.Instance.getSectionIdByProgress(selectCopyType);
            }


            bscbar = false;
            base.OpenView();
        }

        #region 初始化

        protected override void Init()
        {
            firstid = uint.Parse(StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(0).list, ',')[0]);
            selectSectionId = firstid;

            scrollbar = NGUITools.FindInChild<UIScrollBar>(gameObject, "panelTop/scrollbar");
            jiang = this.FindInChild<UIScrollView>("panelTop/jiangli");

            auto = NGUITools.FindInChild<UIToggle>(gameObject, "panelTop/Auto");
            auto.value = false;

            sdItemCount = NGUITools.FindInChild<UILabel>(gameObject, "panelTop/sd_item/sd_itemCount");

            copydetailViews = NGUITools.FindInChild<UIScrollView>(gameObject, "CopydetailViews");

            itemparent = NGUITools.FindChild(gameObject, "CopydetailViews/Grid");
            item = NGUITools.FindChild(gameObject, "CopydetailViews/Grid/CopyDetailView");
            item.SetActive(false);

            labBlessing = this.FindInChild<UILabel>("blessing");

            initUI();
            initData();
            showTips();
            showLeftTips();
        }

        private void initData()
        {
            Singleton<GuildMode>.Instance.GetDungeonPray();
            labBlessing.text = Singleton<GuildMode>.Instance.AnimalPrayCount.ToString();
            sectionIdList = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(0).list, ',');
            jystart = difficultyValue(2);
            knstart = difficultyValue(3);
            for (int i = 0; i < sectionIdList.Length; i++)
            {
                var copyMap = NGUITools.AddChild(zhangjieGrid, zhangjieitem);
                UILabel highlightLabel = NGUITools.FindInChild<UILabel>(copyMap, "highlight/name");
                string copyName = BaseDataMgr.instance.GetSysDungeonTree(uint.Parse(sectionIdList[i])).name;
                NGUITools.FindInChild<UILabel>(copyMap, "bg/name").text = copyName;
                highlightLabel.text = copyName;
                NGUITools.FindInChild<UISprite>(copyMap, "hhhd").gameObject.SetActive(false);
                copyMap.name = (i + 1) + "";
                zhangjies.Add(copyMap);
                itemCreat.itemList.Add(copyMap);

                uint slect = uint.Parse(sectionIdList[i]);
                copyMap.GetComponent<UIToggle>().onStateChange = (s =>
                {
                    if (s) { onToggleC(slect); }
                });
                spriteLfetList.Add(NGUITools.FindInChild<UISprite>(copyMap, "hhhd"));
            }
        }

        private int difficultyValue(int start)
        {
            string[] arry = new string[0];
            for (int i = 0; i < sectionIdList.Length; i++)
            {
                arry = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(uint.Parse(sectionIdList[i])).list, ',');
                if (arry.Length == start)
                {
                    return int.Parse(sectionIdList[i]);
                }
            }
            return arry.Length;
        }

        private void initUI()
        {
            allStarsReward = FindChild("AllStarsRewardView");
            allStarsReward.SetActive(false);

            btn_close = this.FindInChild<Button>("panelTop/btn_close");

            zhangjiename = this.FindInChild<UIScrollView>("panelTop/zhangjiename");
            zhangjieGrid = FindChild("panelTop/zhangjiename/Grid");
            itemCreat = NGUITools.AddMissingComponent<ItemAsynCreater>(zhangjieGrid);
            ScrollArrow = NGUITools.AddMissingComponent<UIArrowScrollMove>(scrollbar.gameObject).Init(zhangjiename.gameObject, itemCreat);
            ScrollArrow.autoHideBtn = false;
            zhangjieGrid.GetComponent<UIGrid>().onReposition = zhangjiename.ResetPosition;
            zhangjieitem = FindChild("panelTop/zhangjiename/Grid/1");
            zhangjieitem.SetActive(false);

            ckb_PT = this.FindInChild<UIToggle>("panelBottom/buttons/btn_pt");
            ckb_JY = this.FindInChild<UIToggle>("panelBottom/buttons/btn_jy");
            ckb_KN = this.FindInChild<UIToggle>("panelBottom/buttons/btn_kn");
            ckb_PT_hhhd = this.FindInChild<UISprite>("panelBottom/buttons/btn_pt/hhhd");
            ckb_JY_hhhd = this.FindInChild<UISprite>("panelBottom/buttons/btn_jy/hhhd");
            ckb_KN_hhhd = this.FindInChild<UISprite>("panelBottom/buttons/btn_kn/hhhd");
            ckb_PT.onStateChange = ckb_JY.onStateChange = ckb_KN.onStateChange = onToggleChange;
            spriteList.Add(ckb_PT_hhhd);
            spriteList.Add(ckb_JY_hhhd);
            spriteList.Add(ckb_KN_hhhd);

            lblRemainTimes = this.FindInChild<UILabel>("panelTop/remain/times");

            starGetSlider = this.FindInChild<UISlider>("panelTop/jiangli/exp");

            starnums = this.FindInChild<UILabel>("panelTop/starnums/num");

            byte boxCount = 3;
            boxes = new GameObject[boxCount];
            for (int i = 1; i <= boxCount; i++)
            {
                Button box = this.FindInChild<Button>("panelTop/jiangli/box/" + i);
                box.onClick = onBoxClick;
                boxes[i - 1] = box.gameObject;
            }

            btn_close.onClick = CloseOnClick;
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated += UpdateCopyView;
            Singleton<CopyMode>.Instance.dataUpdated += UpdataAllstarsReward;
            Singleton<GuildMode>.Instance.dataUpdated += UpdataGray;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<CopyPointMode>.Instance.dataUpdated -= UpdateCopyView;
            Singleton<CopyMode>.Instance.dataUpdated -= UpdataAllstarsReward;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdataGray;
        }

        #endregion

        #region 开启以及关闭方法

        protected override void HandleAfterOpenView()
        {
            UpdateSDItemCount();
            base.HandleAfterOpenView();
            selectCopyTypeId = getIdBySectionAndCopyType(selectsectionIDtrue, selectCopyType);//得到当前章节星级
            ckb_PT.onStateChange = ckb_JY.onStateChange = ckb_KN.onStateChange = onToggleChange;
            func();
            showTips();
        }

        private void func()
        {
            switch (selectCopyType)
            {
                case CopyType.Common:
                    ckb_PT.value = true;
                    ckb_JY.value = false;
                    ckb_KN.value = false;
                    break;
                case CopyType.Elite:
                    ckb_PT.value = false;
                    ckb_JY.value = true;
                    ckb_KN.value = false;
                    break;
                case CopyType.Hard:
                    ckb_PT.value = false;
                    ckb_JY.value = false;
                    ckb_KN.value = true;
                    break;
            }
            UpdateSuperHardCount(selectCopyType);
        }

        protected override void HandleBeforeCloseView()
        {
            ckb_PT.onStateChange = ckb_JY.onStateChange = ckb_KN.onStateChange = null;
            base.HandleBeforeCloseView();
            Singleton<MainBottomLeftView>.Instance.RoleLocked = false;
            if (actGoddnessTipsEffect != null)
            {
                EffectMgr.Instance.RemoveEffect(actGoddnessTipsEffect.name, true);
            }

            if (actGoddnessAfterEffect != null)
            {
                EffectMgr.Instance.RemoveEffect(actGoddnessAfterEffect.name, true);
            }
        }

        #endregion

        #endregion

        #region 事件

        private void UpdateCopyView(object sender, int code)
        {
            if (code == Singleton<CopyPointMode>.Instance.UPDATE_COPYS_INFO)
            {
            }
            else if (code == Singleton<CopyPointMode>.Instance.UPDATE_SUPER_HARD_COUNT)
            {
                UpdateSuperHardCount(selectCopyType);
            }
            else if (code == Singleton<CopyPointMode>.Instance.UPDATE_COPY_INFO)
            {
                if (selectCopyType == CopyType.Elite || selectCopyType == CopyType.Hard)
                {
                    UpdateCitySwitchingButton();
                }

                CopyPointOnClick();
            }
        }


        private void UpdateJK()
        {
            selectsectionIDtrue = Singleton<CopyPointMode>.Instance.getSectionIdByProgress(selectCopyType);

            int sectionid = 0;
            switch (selectCopyType)
            {
                case CopyType.Common:
                case CopyType.Elite:
                case CopyType.Hard:
                    break;
            }
            GameObject SCT = null;

            for (int i = 0; i < sectionIdList.Length; i++)
            {
                var slect = zhangjies[i];
                if (i < sectionid)
                {
                    var controllerr = slect.GetComponent<UIToggle>();

                    controllerr.optionCanBeNone = true;
                    controllerr.value = false;
                    controllerr.optionCanBeNone = false;
                    slect.SetActive(false);
                }
                else
                {
                    var controllerr = slect.GetComponent<UIToggle>();

                    controllerr.optionCanBeNone = true;
                    controllerr.value = false;
                    controllerr.optionCanBeNone = false;
                    slect.SetActive(true);
                    if (selectsectionIDtrue - int.Parse(sectionIdList[0]) == i)
                    {
                        SCT = slect;
                    }
                }
            }
            SCT.GetComponent<UIToggle>().value = true;
        }

        private void UpdataAllstarsReward(object sender, int code)
        {
            if (code == Singleton<CopyMode>.Instance.UPDATE_ALLSTARS_REWARD && selectCopyTypeId == Singleton<CopyMode>.Instance.RewardGroupid)
            {
                UpdateStarAwards();
                showTips();
                showLeftTips();
            }
        }

        private void UpdataGray(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_DUNGE_GRAY)
            {
                UpdateGrayInfo();
            }
        }

        private void UpdateGrayInfo()
        {
            labBlessing.text = Singleton<GuildMode>.Instance.AnimalPrayCount.ToString();
        }

        //通过副本ID获取类型
        private CopyType GetTypeByCopyId(uint copyId)
        {
            var copyType = CopyType.Common;
            if (copyId == 0)
            {
                return copyType;
            }
            var sysDungeonTree = BaseDataMgr.instance.GetSysDungeonTree(copyId);
            var sysDungeonTreetype = BaseDataMgr.instance.GetSysDungeonTree((uint)sysDungeonTree.parentId);
            var sectionList = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree((uint)sysDungeonTreetype.parentId).list, ',');
            for (int i = 0; i < sectionList.Length; i++)
            {
                if (sectionList[i] == ((uint)sysDungeonTree.parentId).ToString())
                {
                    copyType = (CopyType)(byte)i;
                    break;
                }
            }
            return copyType;
        }

        //通过副本ID获取章节
        private uint GetSectionByCopyId(uint copyId)
        {
            return (uint)BaseDataMgr.instance.GetSysDungeonTree((uint)BaseDataMgr.instance.GetSysDungeonTree(copyId).parentId).parentId;
        }

        //获取章节对应的副本表
        private void UpdateCopyInfoByCity(CopyType copyType)
        {
            if (selectSectionId == 0)
            {
                selectSectionId = uint.Parse(sectionIdList[0]);
            }
            UpdateZhangjie();
            UpdateCitySwitchingButton();
        }
        //更新章节UI显示
        private void UpdateZhangjie()
        {
            if (NGUITools.GetActiveChildrenCount(zhangjieGrid) <= sectionIdList.Length)
            {
                int starrart = 0;//开始的章节

                switch (selectCopyType)
                {
                    case CopyType.Common: //普通难度
                        break;
                    case CopyType.Elite: //精英难度
                        starrart = jystart - int.Parse(sectionIdList[0]);
                        break;
                    case CopyType.Hard: //困难难度
                        starrart = knstart - int.Parse(sectionIdList[0]);
                        break;
                }
                GameObject SCT = null;

                for (int i = 0; i < sectionIdList.Length; i++)
                {
                    var slect = zhangjies[i];
                    if (i < starrart)
                    {
                        var controllerr = slect.GetComponent<UIToggle>();

                        controllerr.optionCanBeNone = true;
                        controllerr.value = false;
                        controllerr.optionCanBeNone = false;
                        slect.SetActive(false);
                        NGUITools.FindInChild<UISprite>(slect, null).gameObject.SetActive(false);
                    }
                    else
                    {
                        slect.SetActive(true);

                        if (bscbar)
                        {
                            if (selectsectionIDtrue - int.Parse(sectionIdList[0]) == i)
                            {
                                SCT = slect;
                            }
                        }
                        else
                        {
                            if (SCT == null)
                            {
                                SCT = slect;
                            }
                        }
                    }
                }
                SCT.GetComponent<UIToggle>().value = true;
            }
        }

        private void duiyingID()
        {
            if (bscbar)
            {
                int sectionid = 0;
                if (selectsectionIDtrue <= Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common))//达到解锁条件所在位置
                {
                    sectionid = (int)selectsectionIDtrue;
                }
                else
                {
                    sectionid = (int)Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common);
                }
                int starrart = 0;//开始的章节
                switch (selectCopyType)
                {
                    case CopyType.Elite: //精英难度
                        starrart = jystart - int.Parse(sectionIdList[0]);
                        break;
                    case CopyType.Hard: //困难难度
                        starrart = knstart - int.Parse(sectionIdList[0]);
                        break;
                }
                ScrollArrow.AutoMoveAppointedPosionY(sectionid - (int.Parse(sectionIdList[0]) - 1) - starrart);
                bscbar = false;
            }
            else
            {
                zhangjieGrid.GetComponent<UIGrid>().Reposition();
            }
        }

        private void onToggleC(uint slect)
        {
            selectSectionId = slect;
            selectCopyTypeId = getIdBySectionAndCopyType(slect, selectCopyType);
            CopyPointOnClick();
            UpdateStarAwards();
            showLeftTips();
        }

        private void showLeftTips()
        {
            TipShowNumList.Clear();
            CopyType copyType = CopyType.Common;
            uint sectionId = Singleton<CopyPointMode>.Instance.getSectionIdByProgress(selectCopyType);
            for (int i = 0; i < 3; i++)
            {
                uint oneIndex = uint.Parse(sectionIdList[i]);
                uint ids = getIdBySectionAndCopyType(oneIndex, selectCopyType);

                List<CopyBoxAwardStatus> copyStatusList = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(ids);
                if (!TipShowNumList.Contains(i))
                {
                    spriteLfetList[i].gameObject.SetActive(copyStatusList.FindAll(o => o == CopyBoxAwardStatus.Enough).Count > 0 && i <= selectsectionIDtrue - firstid && !(Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common) < selectsectionIDtrue));
                }
                if (copyStatusList.FindAll(o => o == CopyBoxAwardStatus.Enough).Count > 0 && i <= selectsectionIDtrue - firstid && Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common) >= selectsectionIDtrue)//判断道具数量是否满足
                {
                    TipShowNumList.Add(i);
                }
            }
        }

        private void Jiangli()
        {

        }

        //章节选择按钮UI刷新
        private void UpdateCitySwitchingButton()
        {
            for (int i = 0; i < sectionIdList.Length; i++)
            {
                if (i <= selectsectionIDtrue - firstid && Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common) >= selectsectionIDtrue)//判断是否开启
                {
                    NGUITools.FindChild(zhangjies[i], "suo").SetActive(false);
                    zhangjies[i].GetComponent<BoxCollider>().enabled = true;

                }
                else
                {
                    NGUITools.FindChild(zhangjies[i], "suo").SetActive(true);
                    zhangjies[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }

        //章节星级奖励UI刷新
        public void UpdateStarAwards()
        {
            uint sectionId = selectCopyTypeId;

            UIProgressBar prog = starGetSlider;//星星进度条
            int maxStars = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(sectionId).list, ',').Length * 3;//最大星星数
            prog.value = Singleton<CopyPointMode>.Instance.getSectionTotalStars(sectionId) / (maxStars * 1.0f);
            starnums.text = Singleton<CopyPointMode>.Instance.getSectionTotalStars(sectionId) + "";
            List<CopyBoxAwardStatus> copyStatusList = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(sectionId);

            for (int i = 1; i <= copyStatusList.Count; i++)
            {
                setBoxStatus(boxes[i - 1], copyStatusList[i - 1]);
            }
        }

        private void setBoxStatus(GameObject box, CopyBoxAwardStatus status = CopyBoxAwardStatus.NotEnough)
        {
            UISprite background = NGUITools.FindInChild<UISprite>(box, "background");
            UISprite hightlight = NGUITools.FindInChild<UISprite>(box, "hightlight");

            NGUITools.SetActive(hightlight, status == CopyBoxAwardStatus.Get);
            NGUITools.SetActive(background, !hightlight.gameObject.activeSelf);

            TweenScale tsc = background.gameObject.GetComponent<TweenScale>();
            TweenPlay tpl = background.gameObject.GetComponent<TweenPlay>();

            GameObject go = NGUITools.FindChild(box, "30018".ToString());
            if (status == CopyBoxAwardStatus.Enough)    //已完成
            {
                if (tsc != null && tpl != null)
                {
                    SetTweenInfo(tsc, tpl);
                }
                else
                {
                    tsc = background.gameObject.AddComponent<TweenScale>().GetComponent<TweenScale>();
                    tpl = background.gameObject.AddComponent<TweenPlay>().GetComponent<TweenPlay>();
                    SetTweenInfo(tsc, tpl);
                }

                if (go != null)
                {
                    go.SetActive(true);
                    NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                }
                else
                {
                    loadBoxEffect(box);
                }
            }
            else
            {
                if (go != null)
                {
                    go.SetActive(false);
                }
                if (tpl != null)
                {
                    tpl.Pause();
                }
            }
        }

        private void SetTweenInfo(TweenScale tsc, TweenPlay tpl)
        {
            tsc.from = new Vector3(0.9f, 0.9f, 0.9f);
            tsc.to = new Vector3(1.1f, 1.1f, 1.1f);
            tsc.duration = 0.5f;
            tsc.style = UITweener.Style.PingPong;

            tpl.style = UITweener.Style.PingPong;
            tpl.PlayForward();
        }

        private void loadBoxEffect(GameObject box)
        {
            string url = UrlUtils.GetUIEffectUrl("30018");
            AssetManager.Instance.LoadAsset<GameObject>(url, delegate (GameObject go)
            {
                if (box == null || gameObject == null || go == null)
                {
                    return;
                }
                GameObject effect = null;
                for (int i = 0; i < box.transform.childCount; i++)
                {
                    GameObject _effect = box.transform.GetChild(i).gameObject;
                    if (_effect.name == "30018".ToString())
                    {
                        effect = _effect;
                        break;
                    }
                }
                if (effect == null)
                {
                    effect = UnityEngine.Object.Instantiate(go);
                    CommonEffectControler.DoGameObject(effect, url);
                    effect.name = "30018";
                    effect.transform.parent = box.transform;
                    effect.transform.localScale = Vector3.one;
                    effect.transform.localPosition = Vector3.zero;
                    // 修改粒子参数
                    ParticleSystem[] pss = effect.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (ParticleSystem ps in pss)
                    {
                        ps.startSize /= 2;
                        ps.startSpeed /= 2;
                    }
                    NGUITools.SetLayer(effect, LayerMask.NameToLayer("TopUI"));
                }
                List<CopyBoxAwardStatus> copyStatusList = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(selectCopyTypeId);
                effect.SetActive(copyStatusList[int.Parse(effect.transform.parent.name) - 1] == CopyBoxAwardStatus.Enough);
            });
        }

        private void CloseOnClick(GameObject go)
        {
            if (Singleton<MainCopyView>.Instance.IsOpened)
            {
                Singleton<MainCopyView>.Instance.CloseView();
            }
            if (Singleton<OtherCopyView>.Instance.IsOpened)
            {
                Singleton<OtherCopyView>.Instance.CloseView();
            }
            ClickEventHandler.HitMapPoint = true;
        }

        #region  宝箱

        private void onBoxClick(GameObject go)
        {
            int phase = int.Parse(go.name);

            List<CopyBoxAwardStatus> copyStatusList = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(selectCopyTypeId);
            if (copyStatusList[phase - 1] == CopyBoxAwardStatus.Get)
            {
                return;
            }
            if (copyStatusList[phase - 1] == CopyBoxAwardStatus.Enough)
            {
                //点击章节领奖状态宝箱
                StatisLog.SendNewbieStep(10290);
                Singleton<CopyMode>.Instance.ApplyGetAllstarsReward(selectCopyTypeId, (byte)phase);
                return;
            }

            GameObject goContent = NGUITools.FindChild(allStarsReward, "item");
            for (int i = 0; i < goContent.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(goContent.transform.GetChild(i).gameObject);
            }
            var starRewradInfo = Singleton<CopyPointMode>.Instance.getStarRewradInfo(selectCopyTypeId, phase - 1);
            var dic = starRewradInfo.kvList;
            var AWcount = dic.Count;
            float ItemMove = -(AWcount - 1) * 50;
            for (int i = 0; i < AWcount; i++)
            {
                ItemContainer item = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.AddChild(goContent)).initContainer();
                item.setGoods(uint.Parse(dic[i].Key), 0, true);
                item.setItemCount(uint.Parse(dic[i].Value));
                item.updateGoodsSprite();
                item.gameObject.transform.localPosition = new Vector3(ItemMove, 0f, 0f);
                ItemMove = ItemMove + 100;
            }


            UILabel status = NGUITools.FindInChild<UILabel>(allStarsReward, "status");
            UILabel nameStr = NGUITools.FindInChild<UILabel>(allStarsReward, "name");
            btnOk = NGUITools.FindInChild<Button>(allStarsReward, "bg/btn_ok");
            UILabel labGet = NGUITools.FindInChild<UILabel>(allStarsReward, "bg/btn_ok/label");
            nameStr.text = string.Format(LanguageManager.GetWord("CopyPointView_100"), starRewradInfo.key);
            NGUITools.SetActive(nameStr, true);

            if (copyStatusList[phase - 1] == CopyBoxAwardStatus.Enough)//已完成
            {
                //到达章节领奖条件领取章节领奖
                labGet.text = LanguageManager.GetWord("CopyPointView_200");
                status.text = LanguageManager.GetWord("CopyPointView_300");
                btnOk.onClick = delegate (GameObject button)
                {
                    Singleton<CopyMode>.Instance.ApplyGetAllstarsReward(selectCopyTypeId, (byte)phase);
                };
            }
            else
            {
                //未到达章节领奖条件领取章节奖励
                labGet.text = LanguageManager.GetWord("CopyPointView_400");
                status.text = LanguageManager.GetWord("CopyPointView_500");
                btnOk.onClick = null;
            }

            allStarsReward.SetActive(true);
            if (updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
        }

        #endregion

        #region  切换副本

        private void onToggleChange(bool state)
        {
            if (state)
            {
                if (UIToggle.current == ckb_PT)
                {
                    //普通难度按钮
                    SwitchCopyType(CopyType.Common);
                }
                else if (UIToggle.current == ckb_JY)
                {
                    //精英难度按钮
                    SwitchCopyType(CopyType.Elite);
                }
                else
                {
                    SwitchCopyType(CopyType.Hard);
                }
                UpdateCopyInfoByCity(selectCopyType);
                UpdateSuperHardCount(selectCopyType);
                CopyPointOnClick();
                showTips();
            }
        }

        private void showTips()
        {
            CopyType copyType = CopyType.Common;
            for (int i = 0; i < 3; i++)
            {
                switch (i)
                {
                    case 0:
                        copyType = CopyType.Common;
                        break;
                    case 1:
                        copyType = CopyType.Elite;
                        break;
                    case 2:
                        copyType = CopyType.Hard;
                        break;
                }

                spriteList[i].gameObject.SetActive(false);
                for (int k = 0; k < 3; k++)
                {
                    uint oneIndex = uint.Parse(sectionIdList[k]);
                    uint ids = getIdBySectionAndCopyType(oneIndex, copyType);

                    List<CopyBoxAwardStatus> copyStatusList = Singleton<CopyPointMode>.Instance.getStarAwardStatusList(ids);
                    if (copyStatusList.FindAll(o => o == CopyBoxAwardStatus.Enough).Count > 0 && k <= selectsectionIDtrue - firstid && Singleton<CopyPointMode>.Instance.getSectionIdByProgress(CopyType.Common) >= selectsectionIDtrue)//判断道具数量是否满足
                    {
                        spriteList[i].gameObject.SetActive(true);
                    }
                }
            }
        }

        //切换副本难度 城市按钮 宝箱
        private void SwitchCopyType(CopyType type)
        {
            NGUITools.SetActive(labBlessing, type == CopyType.Common);

            selectCopyType = type;
            selectsectionIDtrue = Singleton<CopyPointMode>.Instance.getSectionIdByProgress(selectCopyType);
            selectCopyTypeId = getIdBySectionAndCopyType(selectSectionId, selectCopyType);

            UpdateStarAwards();

            showTips();
        }

        #endregion

        #region 副本

        //根据难度类型加载章节副本
        private void CopyPointOnClick()
        {
            idList = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(selectCopyTypeId).list, ',');
            SelectCopyPoint();
        }

        public void SelectCopyPoint()
        {
            int sign = 0;
            foreach (GameObject _item in items)
            {
                if (sign < idList.Length)
                {
                    _item.SetActive(true);
                    sign++;
                }
                else
                {
                    _item.SetActive(false);
                }
            }
            for (int i = 0; i < idList.Length; i++)
            {
                GameObject go = NGUITools.FindChild(gameObject, "CopydetailViews/Grid/CopyDetailView" + i);
                if (go == null)
                {
                    go = NGUITools.AddChild(itemparent, item);
                    go.name = "CopyDetailView" + i;
                    go.SetActive(true);
                    items.Add(go);
                }
                InitC(i, uint.Parse(idList[i]));
            }
            itemparent.GetComponent<UIGrid>().Reposition();
            copydetailViews.ResetPosition();
        }

        private void UpdateSuperHardCount(CopyType copyType = CopyType.Common)
        {
            switch (copyType)
            {
                case CopyType.Common:
                    lblRemainTimes.text = ColorConst.Color4Text(LanguageManager.GetWord("CopyPointView_1500")) +
                                        ColorConst.Color1Text(Singleton<CopyPointMode>.Instance.NormalRemainTimes.ToString());
                    fubennum = Singleton<CopyPointMode>.Instance.NormalRemainTimes;
                    break;
                case CopyType.Elite:
                    lblRemainTimes.text = ColorConst.Color4Text(LanguageManager.GetWord("CopyPointView_1600")) +
                                        ColorConst.Color1Text(Singleton<CopyPointMode>.Instance.SuperRemainTimes.ToString());
                    fubennum = Singleton<CopyPointMode>.Instance.SuperRemainTimes;
                    break;
                case CopyType.Hard:
                    lblRemainTimes.text = ColorConst.Color4Text(LanguageManager.GetWord("CopyPointView_1700")) +
                                        ColorConst.Color1Text(Singleton<CopyPointMode>.Instance.HardRemainTimes.ToString());
                    fubennum = Singleton<CopyPointMode>.Instance.HardRemainTimes;
                    break;
            }
        }

        //通过section 与副本类型获取map ID
        private uint getIdBySectionAndCopyType(uint section, CopyType copyType)
        {
            if (section == uint.MaxValue)
            {
                return 0;
            }

            string[] gates = StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysDungeonTree(section).list, ',');
            if ((byte)copyType >= gates.Length)
            {
                return 0;
            }
            return uint.Parse(gates[((byte)copyType)]);
        }

        #endregion

        #region  初始化副本界面

        protected void InitC(int num, uint mapId)
        {
            monsterList.Clear();
            goodsList1.Clear();
            goodsList2.Clear();

            string st = "CopydetailViews/Grid/CopyDetailView" + num + "/";
            btn_fight = this.FindInChild<Button>(st + "Right/btn_fight");
            btn_fast_fight1 = this.FindInChild<Button>(st + "Right/btn_saodang1");
            this.copyName = this.FindInChild<UILabel>(st + "top/section/name");
            this.recommendFightValue = this.FindInChild<UILabel>(st + "Right/fightValue");
            this.remainTimes = this.FindInChild<UILabel>(st + "Right/sd_count");
            this.rtask = this.FindInChild<UILabel>(st + "Right/task");
            this.stars = this.FindInChild<Transform>(st + "Right/star");
            this.goods1Grid = this.FindInChild<UIGrid>(st + "Left/jiangli/itemGrid1");
            this.goods2Grid = this.FindInChild<UIGrid>(st + "Left/itemGrid2");
            this.monstersGrid = this.FindInChild<UIGrid>(st + "Left/monsterGrid");

            goodsList1.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(st + "Left/jiangli/itemGrid1/1")).initContainer());
            goodsList1.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(st + "Left/jiangli/itemGrid1/2")).initContainer());
            goodsList1.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(st + "Left/jiangli/itemGrid1/3")).initContainer());
            goodsList1.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(st + "Left/jiangli/itemGrid1/4")).initContainer());

            goodsList2.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(st + "Left/itemGrid2/1")).initContainer());
            goodsList2.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(st + "Left/itemGrid2/2")).initContainer());
            goodsList2.Add(NGUITools.AddMissingComponent<ItemContainer>(FindChild(st + "Left/itemGrid2/3")).initContainer());

            monsterList.Add(NGUITools.AddMissingComponent<MonsterContainer>(FindChild(st + "Left/monsterGrid/1")).Init());

            btn_fight.onClick = o => FihtOnClick(mapId);
            btn_fast_fight1.onClick = e => FastFight1OnClick(btn_fast_fight1.gameObject, mapId);

            copyPointData = Singleton<CopyPointMode>.Instance.GetPointInfo(mapId);
            copyMap = BaseDataMgr.instance.GetMapVo(mapId);
            ShowCopyDetailView(mapId);
            IsNumCan(mapId);
        }

        //进入副本
        private void FihtOnClick(uint mapId)
        {
            //点击挑战按钮
            StatisLog.SendNewbieStep(10080);
            if (MeVo.instance.Level <= 30 && CopyMode.isCopyMap(copyMap) && copyMap.fight_capacity > MeVo.instance.FightPoint)
            {
                ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("CopyDetailView_300"),
                        "OK_CANCEL",
                        delegate ()
                        {
                            Singleton<MapMode>.Instance.changeScene(mapId);
                        },
                        LanguageManager.GetWord("CopyDetailView_400"),
                        delegate ()
                        {
                            ViewManager.CloseAllView(false);
                            UIGuideConst.openByUIGuideID(107);
                        },
                        LanguageManager.GetWord("CopyDetailView_500")
                    );
            }
            else
            {
                if (Singleton<MainCopyView>.Instance.IsOpened)
                {
                    Singleton<MainCopyView>.Instance.CloseView();
                }
                if (Singleton<OtherCopyView>.Instance.IsOpened)
                {
                    Singleton<OtherCopyView>.Instance.CloseView();
                }
                Singleton<MapMode>.Instance.changeScene(mapId);
            }

            //保存最后出战的副本ID
            LocalVarManager.SetInt("last_fight_copyid", (int)mapId);
        }

        private void ShowCopyDetailView(uint mapId)
        {
            var copyMap = BaseDataMgr.instance.GetMapVo(mapId);
            copyName.text = copyMap.name;
            recommendFightValue.text = ColorConst.Color4Text(LanguageManager.GetWord("CopyDetailView_100"))
                                        + ColorConst.Color1Text(copyMap.fight_capacity.ToString());
            int starNum = Singleton<CopyPointMode>.Instance.GetStarNum(mapId);
            for (int i = 1; i <= 3; i++)
            {
                stars.Find(i + "/star1").gameObject.SetActive(i <= starNum);
            }

            int mapEnterCount = copyMap.enter_count;
            if (mapEnterCount == 0) //进入不限制
            {
                remainCopyTimes = -1;
                remainTimes.text = ColorConst.Color4Text(LanguageManager.GetWord("CopyDetailView.limitCount"))
                                        + ColorConst.Color1Text(LanguageManager.GetWord("CopyDetailView_200"));
            }
            else
            {
                if (copyPointData == null)
                {
                    remainCopyTimes = mapEnterCount;
                }
                else
                {
                    remainCopyTimes = mapEnterCount - copyPointData.enterCount;
                }
                remainTimes.text = ColorConst.Color4Text(LanguageManager.GetWord("CopyDetailView.limitCount"))
                                                + ColorConst.Color1Text(remainCopyTimes + "/" + mapEnterCount);
            }

            UpdateSDItemCount();
            ShowFirstGoods(goodsList1, CopyMode.GetFirstGoodsRewards(mapId, 3), goods1Grid);
            ShowDrops(goodsList2, CopyMode.GetGoodsRewards(mapId, 4), goods2Grid);
            ShowMonsters(monsterList, mapId);

            var task = BaseDataMgr.instance.GetDataById<SysTask>((uint)copyMap.pre_taskid);
            if (task != null)
            {
                if (Singleton<CopyPointMode>.Instance.IsOpendCopy(mapId))
                {
                    btn_fight.SetActive(true);
                    btn_fast_fight1.SetActive(true);
                    NGUITools.SetActive(rtask, false);
                }
                else
                {
                    string str = string.Empty;
                    SysMapVo map = BaseDataMgr.instance.GetMapVo(mapId);
                    rtask.text = String.Format(ColorConst.Color4Text(LanguageManager.GetWord("CopyPointView_1800")), ColorConst.RedText(task.name));
                    if (map.pre_mapid != null && map.pre_mapid.Length > 0)
                    {
                        SysMapVo title = BaseDataMgr.instance.GetMapVo(map.pre_mapid[0]);
                        rtask.text += String.Format(ColorConst.Color4Text(LanguageManager.GetWord("CopyPointView_1900")), ColorConst.RedText(title.name));
                    }
                    NGUITools.SetActive(rtask, true);
                    btn_fight.SetActive(false);
                    btn_fast_fight1.SetActive(false);
                }
            }
            else
            {
                if ((selectSectionId <= selectsectionIDtrue) && (Singleton<CopyPointMode>.Instance.IsOpendCopy(mapId)))
                {
                    btn_fight.SetActive(true);
                    btn_fast_fight1.SetActive(true);
                    NGUITools.SetActive(rtask, false);
                }
                else
                {
                    string preMapText = string.Empty;
                    SysMapVo map = BaseDataMgr.instance.GetMapVo(mapId);
                    for (uint i = 0; i < map.pre_mapid.Length; i++)
                    {
                        SysMapVo title = BaseDataMgr.instance.GetMapVo(map.pre_mapid[i]);
                        preMapText += i == map.pre_mapid.Length - 1 ? (string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("CopyPointView_2000")) + title.name) : (string.Format("[8b7560]{0}[-]", LanguageManager.GetWord("CopyPointView_2000")) + title.name + string.Format("[8b7560]{0}[-]", "、"));
                    }
                    rtask.text = String.Format(ColorConst.Color4Text(LanguageManager.GetWord("CopyPointView_2300")), ColorConst.RedText(preMapText));
                    NGUITools.SetActive(rtask, true);
                    btn_fight.SetActive(false);
                    btn_fast_fight1.SetActive(false);
                }
            }
        }

        private void UpdateSDItemCount()
        {
            sdItemCount.text = ColorConst.Color4Text(LanguageManager.GetWord("CopyPointView_2400"))
                                + ColorConst.Color1Text(Singleton<GoodsMode>.Instance.getGoodsCountInBag(100238u).ToString());
        }

        private void ShowFirstGoods(List<ItemContainer> goodsList, int[] awardIdList, UIGrid grid)
        {
            int index = 0;
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (i < awardIdList.Length / 2)
                {
                    uint goodsId = (uint)awardIdList[index];
                    uint count = (uint)awardIdList[index + 1];
                    goodsList[i].gameObject.SetActive(true);
                    goodsList[i].setGoods(goodsId, 0, true);
                    goodsList[i].setItemCount(count);
                    goodsList[i].updateGoodsSprite();
                }
                else
                {
                    goodsList[i].gameObject.SetActive(false);
                }
                index += 2;
            }
            grid.Reposition();
        }

        private void ShowDrops(List<ItemContainer> goodsList, uint[] awardIdList, UIGrid grid)
        {
            for (int i = 0; i < goodsList.Count; i++)
            {
                if (i < awardIdList.Length)
                {
                    uint goodsId = awardIdList[i];
                    goodsList[i].gameObject.SetActive(true);
                    goodsList[i].setGoods(goodsId, 0, true);
                    goodsList[i].updateGoodsSprite();
                }
                else
                {
                    goodsList[i].gameObject.SetActive(false);
                }
            }
            grid.Reposition();
        }

        private void ShowMonsters(List<MonsterContainer> monList, uint mapid)
        {
            monList[0].setMonster(uint.Parse(BaseDataMgr.instance.GetSysDungeonTree(mapid).icon), ViewLayer.TopUILabyer, false);
        }

        //快速战斗1星
        private void FastFight1OnClick(GameObject go, uint mapid)
        {
            UpdateSDItemCount();
            Singleton<CopyPointMode>.Instance.selectedCopyPoint = mapid;
            Singleton<FastFightHelp>.Instance.FastFightJudge(mapid, 1, go.GetComponent<Button>(), auto.value, fubennum);
        }

        private void IsNumCan(uint mapId)
        {
            bool FightB = false;//判断按钮是否激活
            bool fast_fightB = false;
            switch (selectCopyType)
            {
                case CopyType.Common:
                    if (Singleton<CopyPointMode>.Instance.NormalRemainTimes > 0 && remainCopyTimes > 0)//判断挑战次数是否可用
                    {
                        FightB = true;
                        fast_fightB = true;
                    }
                    break;
                case CopyType.Elite:
                    if (Singleton<CopyPointMode>.Instance.SuperRemainTimes > 0 && remainCopyTimes > 0)//判断挑战次数是否可用
                    {
                        FightB = true;
                        fast_fightB = true;
                    }
                    break;
                case CopyType.Hard:
                    if (Singleton<CopyPointMode>.Instance.HardRemainTimes > 0 && remainCopyTimes > 0)//判断挑战次数是否可用
                    {
                        FightB = true;
                        fast_fightB = true;
                    }
                    break;
            }

            if (Singleton<CopyPointMode>.Instance.GetStarNum(mapId) < 3)
            {
                fast_fightB = false;
            }
            btn_fight.isEnabled = FightB;
            btn_fast_fight1.isEnabled = fast_fightB;

            NGUITools.FindInChild<UISprite>(btn_fast_fight1.gameObject, "background").color = new Color(1, 1, 1, 1);
            NGUITools.FindInChild<UISprite>(btn_fight.gameObject, "background").color = new Color(1, 1, 1, 1);
        }

        #endregion

        #endregion

        #region Storage

        private Button btn_close;
        private UILabel lblRemainTimes;
        private UISlider starGetSlider;
        private UILabel starnums;
        private UIToggle ckb_PT;
        public UIToggle ckb_JY;
        private UIToggle ckb_KN;
        private UISprite ckb_PT_hhhd;
        public UISprite ckb_JY_hhhd;
        private UISprite ckb_KN_hhhd;
        private UIScrollView zhangjiename;
        private GameObject zhangjieGrid;
        private GameObject zhangjieitem;
        private GameObject basePointSmall;
        private GameObject basePointBig;
        private GameObject baseSectionUI;
        private UILabel sdItemCount;
        private UIToggle auto;

        public Button GuideThreeStarBtn;
        private uint firstid;
        private uint selectSectionId;
        private uint selectsectionIDtrue;
        private uint selectCopyTypeId;
        private CopyType selectCopyType;
        private string[] sectionIdList;
        private GameObject actGoddnessAfterEffect;
        private GameObject actGoddnessTipsEffect;
        private GameObject allStarsReward;

        public Button btnOk;

        public bool needGuide;
        private Dictionary<uint, int[]> copyPointUiTypeArrDic;

        #region 付索容

        private UIArrowScrollMove ScrollArrow;
        private ItemAsynCreater itemCreat;

        private bool _showArrow = true;
        private bool bscbar;
        private UIScrollBar scrollbar;

        private List<GameObject> items = new List<GameObject>();
        private GameObject item;
        private GameObject itemparent;

        private UIScrollView copydetailViews;

        private UILabel labBlessing;

        private int jystart;
        private int knstart;

        public List<UISprite> spriteList = new List<UISprite>();
        public List<UISprite> spriteLfetList = new List<UISprite>();

        private List<GameObject> zhangjies = new List<GameObject>();

        private List<int> TipShowNumList = new List<int>();

        public GameObject[] boxes;
        private UIScrollView jiang;


        #endregion

        #region  副本

        public string[] idList;
        private uint fubennum;
        /// <summary>
        /// 进入副本按钮
        /// </summary>
        public Button btn_fight;

        /// <summary>
        /// 扫荡1次
        /// </summary>
        public Button btn_fast_fight1;

        private Transform stars;

        private UILabel copyName;
        private UILabel remainTimes;
        private UILabel rtask;
        private UILabel recommendFightValue;

        private UIGrid monstersGrid;
        private UIGrid goods1Grid;
        private UIGrid goods2Grid;

        private List<MonsterContainer> monsterList = new List<MonsterContainer>();
        private List<ItemContainer> goodsList1 = new List<ItemContainer>();
        private List<ItemContainer> goodsList2 = new List<ItemContainer>();

        private PDungeonMapInfo copyPointData;
        private SysMapVo copyMap;
        private int maxFightNum;
        private int remainCopyTimes;

        private uint[] awardIdList;
        private UIAtlas monsterHeadIconAtlas;

        #endregion

        #endregion
    }
}
