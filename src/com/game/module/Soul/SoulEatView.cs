/*
 * Drives a Unity/NGUI screen where the player picks one main soul and a set of other souls for it
 * to eat, previews the experience and level that would result, and sends the eat request. Init
 * locates the widgets and turns one template cell into 15 bag slots and 18 add slots. OpenTheView
 * and HandleAfterOpenView read the SoulMode singleton and fill the main panel and the current bag
 * page. ClickOnMove, OnAutoAddClick and OneAddSoul change the selection, which is held in three
 * lists kept in step: EatSoulList (ids), AddEatSoul (souls) and SoulMode's EatList. OnEatClick
 * sends the request; OnEatCallBack resets the selection, and ModeUpdateWithParam refreshes the
 * screen when the model changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Module.Soul;
using UnityEngine;
using Assets.Scripts.com.game.consts;
using com.game.Public.Message;
using com.game.data;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.Soul
{
    public class SoulEatView : BaseView<SoulEatView>
    {
        /// <summary>
        /// Number of bag slots built in Init, and also the stride that turns a page index into a
        /// list index in UpdateBagSoulInfo.
        /// </summary>
        public static int i_bagPageSize = 15;
        /// <summary>
        /// Number of add slots built in Init; it equals the literal cap of 18 that ClickOnMove and
        /// OnAutoAddClick apply to AddEatSoul, so UpdateEatListInfo never fills more slots than
        /// exist.
        /// </summary>
        public static int i_AddPageSize = 18;
        /// <summary>
        /// Fixed page count that the page buttons cycle through and that the page label shows as
        /// its total; it is not derived from the number of souls.
        /// </summary>
        public static int i_PageSize = 10;
        /// <summary>
        /// Decides whether a bag click in ClickOnMove picks the main soul or adds a soul to eat;
        /// InitMessage sets it to true or false depending on whether it was given data.
        /// </summary>
        private bool isHaveMain = false;
        private PSoul Info;//精魂信息
        /// <summary>
        /// Its GetRepos() value picks which m_AllSoulInfo list holds the main soul, is sent with
        /// the eat request, and must be 0 for ClearMineObj to release the main soul.
        /// </summary>
        SoulItem Mine;//主精魂
        /// <summary>
        /// Receives the list entry whose id matches Info, captured just before UpdateBagSoulInfo
        /// removes that entry from the bag list.
        /// </summary>
        private PSoul AfterEat;//玩家精魂吞噬后信息
        private uint AddExp;//玩家精魂增加的经验
        //======================================
        List<PSoul> soullist = new List<PSoul>();//玩家背包的所有精魂信息
        public List<PSoul> Infolist = new List<PSoul>();//调用刷新方法的精魂信息(当Mode内的All精魂信息改变时会被改变)
        List<PSoul> RemoveList = new List<PSoul>();//移除背包的列表
        /// <summary>
        /// The ids sent by request15; UpdateBagSoulInfo also uses membership here to show the
        /// "Choose" marker on bag slots.
        /// </summary>
        public List<uint> EatSoulList = new List<uint>();//计算吞噬经验列表
        /// <summary>
        /// Souls shown in the add slots, in the order set by comparison; its count is capped at 18
        /// and must be above zero for OnEatClick to send anything.
        /// </summary>
        public List<PSoul> AddEatSoul = new List<PSoul>();//添加吞噬列表
        List<GameObject> btnList = new List<GameObject>();
        //==========================================
        GameObject MainInfo;
        GameObject MainSoul;
        GameObject m_GridObj;
        GameObject m_GridObj2;
        UISlider NextExp;
        UISlider SoulExp;
        UILabel MainSoulName;
        UILabel Soullvl;
        UILabel SoulNowAttr;
        UILabel SoulNextAttr;
        UILabel ExpValue;
        UILabel NextLvl;
        Button btn_Close;
        Button btn_AutoAdd;
        Button btn_Eat;
        Button btn_lasePage;
        Button btn_NextPage;
        UIGrid m_bagGrid;
        UIGrid m_AddGrid;
        UILabel pageNum;
        SoulGameObject[] m_bagSoulList;
        SoulGameObject[] m_AddSoulList;
        /// <summary>
        /// Zero-based page shown in the bag grid; the page buttons wrap it within 0..i_PageSize-1.
        /// </summary>
        public int i_PageIndex = 0;
        List<PSoul> Infolist2 = new List<PSoul>();
        List<PSoul> delectSoul = new List<PSoul>();

        public override string url
        {
            get
            {
                return "UI/Soul/SoulEatView.assetbundle";
            }
        }
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopLayer;
            }
        }
        public override ViewType viewType
        {
            get
            {
                return ViewType.NormalView;
            }
        }
        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }
        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }
        protected override void Init()
        {
            btn_Close = FindInChild<Button>("btn_close");
            // Before closing, the main soul is put back into Infolist so it is not missing from
            // the bag list the view leaves behind.
            btn_Close.onClick = delegate(GameObject o)
            {
                if (Info != null)
                {
                    Infolist.Add(Info);
                }
                CloseView();
            };

            MainInfo = FindChild("MainInfo");
            MainSoul = NGUITools.FindChild(gameObject, "MainInfo/main");

            MainSoulName = FindInChild<UILabel>("MainInfo/name");
            Soullvl = FindInChild<UILabel>("MainInfo/lvl");
            SoulNowAttr = FindInChild<UILabel>("MainInfo/nowAttr");
            SoulNextAttr = FindInChild<UILabel>("MainInfo/nextAttr");
            SoulExp = FindInChild<UISlider>("MainInfo/Exp");
            NextExp = FindInChild<UISlider>("MainInfo/Exp/NextEcp");
            // The preview bar starts empty and NextLvl stays hidden until SetNextExp finds that
            // the pending experience reaches a level-up.
            NextExp.value = 0;
            ExpValue = FindInChild<UILabel>("MainInfo/Exp/value");
            NextLvl = FindInChild<UILabel>("MainInfo/NextLvl");
            NGUITools.SetActive(NextLvl.gameObject, false);
            
            pageNum = FindInChild<UILabel>("btn/pageNum");
            btn_lasePage = FindInChild<Button>("btn/btn_last");
            btn_lasePage.onClick = OnPageDO;
            btn_NextPage = FindInChild<Button>("btn/btn_next");
            btn_NextPage.onClick = OnPageUP;

            m_bagGrid = FindInChild<UIGrid>("soulsView/grid");
            // The template cell "hole0" becomes slot 0 itself, and the loop below clones it for
            // slots 1 to 14, giving exactly i_bagPageSize slots.
            m_GridObj = NGUITools.FindChild(m_bagGrid.gameObject, "hole0");
            m_bagSoulList = new SoulGameObject[i_bagPageSize];
            m_bagSoulList[0] = new SoulGameObject();
            m_bagSoulList[0].gameobject = m_GridObj;
            m_bagSoulList[0].gameobject.name = "0";
            NGUITools.FindChild(m_bagSoulList[0].gameobject, "background").GetComponent<UISprite>().spriteName = "frame_item3";
            // typeNum 153 marks a bag slot; ClickOnMove branches on the same value, and drag-drop
            // is removed so the slot is used only through clicks.
            m_bagSoulList[0].m_SoulItem.typeNum = 153;
            m_bagSoulList[0].Init(SoulRepos.bag);
            NGUITools.RemoveComponent<SoulDragDropItem>(m_bagSoulList[0].gameobject);
            for (int i = 1; i < m_bagSoulList.Length; i++)
            {
                m_bagSoulList[i] = new SoulGameObject();
                m_bagSoulList[i].gameobject = NGUITools.AddChild(m_bagGrid.gameObject, m_GridObj);
                NGUITools.FindChild(m_bagSoulList[i].gameobject, "background").GetComponent<UISprite>().spriteName = "frame_item3";
                m_bagSoulList[i].gameobject.name = "0";
                m_bagSoulList[i].m_SoulItem.typeNum = 153;
                m_bagSoulList[i].Init(SoulRepos.bag);
                NGUITools.RemoveComponent<SoulDragDropItem>(m_bagSoulList[i].gameobject);
            }
            // Lays out the cloned children in the grid; without it, the clones would keep the
            // template's position.
            m_bagGrid.Reposition();
            btn_AutoAdd = FindInChild<Button>("btn_autoadd");
            btn_AutoAdd.onClick = OnAutoAddClick;

            btn_Eat = FindInChild<Button>("btn_eat");
            btn_Eat.onClick = OnEatClick;

            m_AddGrid = FindInChild<UIGrid>("addView/grid");
            m_GridObj2 = NGUITools.FindChild(m_AddGrid.gameObject, "hole0");
            m_AddSoulList = new SoulGameObject[i_AddPageSize];
            m_AddSoulList[0] = new SoulGameObject();
            m_AddSoulList[0].gameobject = m_GridObj2;
            m_AddSoulList[0].gameobject.name = "0";
            NGUITools.FindChild(m_AddSoulList[0].gameobject,"background").GetComponent<UISprite>().spriteName = "frame_item3";
            // typeNum 152 marks an add slot, the value ClickOnMove treats as a request to remove
            // the soul from the selection.
            m_AddSoulList[0].m_SoulItem.typeNum = 152;
            m_AddSoulList[0].Init(SoulRepos.bag);
            NGUITools.RemoveComponent<SoulDragDropItem>(m_AddSoulList[0].gameobject);
            for (int i = 1; i < m_AddSoulList.Length; i++)
            {
                m_AddSoulList[i] = new SoulGameObject();
                m_AddSoulList[i].gameobject = NGUITools.AddChild(m_AddGrid.gameObject, m_GridObj2);
                // Only the clones are scaled to 0.8; the template used as slot 0 keeps its own
                // scale.
                m_AddSoulList[i].gameobject.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
                NGUITools.FindChild(m_AddSoulList[i].gameobject,"background").GetComponent<UISprite>().spriteName = "frame_item3";
                m_AddSoulList[i].gameobject.name = "0";
                m_AddSoulList[i].m_SoulItem.typeNum = 152;
                m_AddSoulList[i].Init(SoulRepos.bag);
                NGUITools.RemoveComponent<SoulDragDropItem>(m_AddSoulList[i].gameobject);
            }
            m_AddGrid.Reposition();
            m_AddSoulList[0].SetSoul(null);
        }
        //=========================以上为init及其相关方法=================================
        public void OpenTheView( PSoul data=null)
        {
            // Must be used instead of OpenView: it loads Mine and the bag list from SoulMode and,
            // when data is given, makes it the main soul before the view opens.
            Mine = Singleton<SoulMode>.Instance.obj;
            soullist = Singleton<SoulMode>.Instance.m_AllSoulInfo[0];                       
            if (data != null)
            {
                isHaveMain = true;
                Info = data;
            }
            Infolist = soullist;
            base.OpenView();
        }//视图打开调用的方法
        protected override void HandleAfterOpenView()
        {
            // Sends request1(99), which the trailing note calls a request for all soul data; the
            // list read on the next line is whatever the model holds when that line runs.
            Singleton<SoulControl>.Instance.request1(99);//请求所有精魂数据
            Infolist = Singleton<SoulMode>.Instance.m_AllSoulInfo[0];
            if (Info != null)
            {
                // The stored Info is drawn first, then redrawn from the bag entry with the same
                // id, so the panel shows that entry's values when it exists.
                InitMessage(Info);
                foreach (PSoul soul in Infolist)
                {
                    if (soul.id == Info.id)
                    {
                        InitMessage(soul);
                    }
                }
            }
            else
            {
                InitMessage();//针对左边main模型初始化

            }
            Singleton<SoulMode>.Instance.isFirstOpen = false;
            // Opens on page 0 of the bag.
            UpdateBagSoulInfo(0);//左边背包
           
        }
        protected override void HandleBeforeCloseView()
        {
            // Clears both the model's and the view's eat selection and drops the main soul, so a
            // later open starts without one unless OpenTheView is passed data.
            Singleton<SoulMode>.Instance.ClearEatList();
            EatSoulList.Clear();
            AddEatSoul.Clear();
            Info = null;

        }
        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler so that model notifications reach this view only
            // while it is registered.
            Singleton<SoulMode>.Instance.dataUpdatedWithParam += ModeUpdateWithParam;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<SoulMode>.Instance.dataUpdatedWithParam -= ModeUpdateWithParam;
        }
        void ModeUpdateWithParam(object sender, int code ,object obj)
        {
            if (sender == Singleton<SoulMode>.Instance)
            {
                // For UPDATE_18 the payload is a dictionary, so this cast gives null; the
                // UpdateBagSoulInfo call at the end reloads Infolist from the model in every case.
                Infolist = obj as List<PSoul>;
                // UPDATE_17 carries a list; the main panel is redrawn from the entry whose id
                // matches the current main soul.
                if (code == Singleton<SoulMode>.Instance.UPDATE_17)
                {
                    List<PSoul> list= obj as List<PSoul>;
                    if (Info != null)
                    {
                        foreach (PSoul soul in list)
                        {
                            if (soul.id == Info.id)
                            {
                                InitMessage(soul);
                            }
                        }
                    }
                }
                else if (code == Singleton<SoulMode>.Instance.UPDATE_18)
                {
                    List<PSoul> list=new List<PSoul>();
                    Dictionary<byte, List<PSoul>> Dic = obj as Dictionary<byte, List<PSoul>>;
                    // UPDATE_18 carries lists keyed by repository and is used only when the main
                    // soul does not come from repository 0; its entry is then found by id.
                    if (Info != null && Mine.GetRepos() != 0)
                    {
                        list = Dic[Mine.GetRepos()];
                        foreach (PSoul soul in list)
                        {
                            if (soul.id == Info.id)
                            {
                                InitMessage(soul);
                            }
                        }
                    }
                }
                UpdateBagSoulInfo(0);

            }

        }
        public void ClickOnMove(GameObject Mine,GameObject btn ,byte types, PSoul _Soul)
        {
            // 153 comes from a bag slot and 152 from an add slot. With no main soul, a bag click
            // selects the main soul, and souls at level 10 or above are refused. With a main soul,
            // the clicked soul must not be chosen yet and its color must not exceed the main
            // soul's color. A soul of equal color is also refused at level 10 or above: with main
            // color 3, a color-3 level-10 soul gets message 200, while a color-2 level-10 soul is
            // accepted.
            if (types == 153) {
                
                if (AddEatSoul.Count < 18)
                {
                    if (!isHaveMain)
                    {
                        if (_Soul.lvl >= 10)
                        {
                            MessageManager.Show(LanguageManager.GetWord("SoulEatView_100"));
                            return;
                        }
                        // The parameter Mine hides the field, so this.Mine is needed to store the
                        // clicked object's SoulItem as the main soul's source.
                        this.Mine = Mine.GetComponent<SoulItem>();
                        Info = _Soul;
                        InitMessage(_Soul);
                        UpdateBagSoulInfo(0);

                    }
                    else
                    {
                        SysSoul soulvo = BaseDataMgr.instance.GetDataById<SysSoul>(Info.soulId);
                        if (!EatSoulList.Contains(_Soul.id))
                        {
                            SysSoul vo = BaseDataMgr.instance.GetDataById<SysSoul>(_Soul.soulId);
                            if (soulvo.color >= vo.color)
                            {
                                if (_Soul.lvl >= 10 && vo.color >= soulvo.color)
                                {
                                    MessageManager.Show(LanguageManager.GetWord("SoulEatView_200"));
                                    return;
                                }
                                // The same soul goes into all three selection lists so that the
                                // ids sent, the add slots and the model's EatList stay in step.
                                this.EatSoulList.Add(_Soul.id);
                                Singleton<SoulMode>.Instance.EatList.Add(_Soul);
                                AddEatSoul.Add(_Soul);
                                UpdateBagSoulInfo(0);
                            }
                            else
                            {
                                MessageManager.Show(LanguageManager.GetWord("SoulEatView_300"));
                            }
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("SoulEatView_400"));
                        }
                    }
                    if (AddEatSoul.Count >= 2)
                    {
                        // Sorts by descending soulId, but UpdateEatListInfo sorts again with
                        // comparison, so comparison's order is the one shown.
                        AddEatSoul.Sort(delegate(PSoul o1, PSoul o2)
                        {
                            return (int)o2.soulId - (int)o1.soulId;
                        });
                    }
                    UpdateEatListInfo();
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("SoulEatView_500"));
                }
            } else if (types == 152) { 
                    // Removes the soul from all three lists in the same way it was added.
                    AddEatSoul.Remove(_Soul);
                    this.EatSoulList.Remove(_Soul.id);
                    Singleton<SoulMode>.Instance.EatList.Remove(_Soul);
                    if (AddEatSoul.Count >= 2)
                    {
                        AddEatSoul.Sort(delegate(PSoul a, PSoul b)
                        {
                            return b.soulId.CompareTo(a.soulId);
                        });
                    }
                    else if (AddEatSoul.Count == 0)
                    {
                        // Once nothing is selected to eat, the level preview and the preview bar
                        // are reset.
                        NGUITools.SetActive(NextLvl.gameObject, false);
                        NextExp.value = 0;
                    }
                    UpdateEatListInfo();
                    UpdateBagSoulInfo(0);
            }
            // SetNextExp reads Info.soulId, so it relies on a main soul being set when this line
            // is reached.
            SetNextExp();
        }
        private void SetNextExp()
        {
            // The total is the main soul's exp plus SoulMode.AddEatExp, the pending experience
            // held by the model. Below the current level's requirement, the bar shows the
            // fraction. Otherwise the bar is full and the loop subtracts each level's requirement,
            // starting at the current level. Example: level 3 with 50 exp, 200 pending, and
            // requirements 100, 120, 150 for levels 3, 4 and 5: 250-100=150 gives level 4,
            // 150-120=30 gives level 5, and 30-150<0 stops, so 5 is shown.
            SysSoul vo = BaseDataMgr.instance.GetDataById<SysSoul>(Info.soulId);
            SysSoulExp expvo = BaseDataMgr.instance.GetSoulExpVo(vo.color, Info.lvl);
            // The NGUI colour tag marks the predicted total, and the divisor is the current
            // level's requirement.
            ExpValue.text = string.Format("[1aba00]{0}[-]/{1}", Info.exp +Singleton<SoulMode>.Instance.AddEatExp, expvo.exp);

            if (Info.exp + Singleton<SoulMode>.Instance.AddEatExp >= expvo.exp) {
                List<uint> explist = new List<uint>();
                 NextExp.value= 1f;
                 List<SysSoulExp> list = BaseDataMgr.instance.GetDataListByType<SysSoulExp>();
                float addExp = Info.exp + Singleton<SoulMode>.Instance.AddEatExp;
                uint lvl = Info.lvl;
                // The loop runs at most 10 times, so the predicted level is never more than
                // Info.lvl+10.
                for (int i = 0; i < 10; i++) {
                    SysSoulExp soulExp = BaseDataMgr.instance.GetSoulExpVo(vo.color, lvl);
                    addExp -= soulExp.exp;
                    
                    if (addExp >=0)
                    {
                        lvl += 1;
                    }
                    else {
                        break;
                    }
                }
                NGUITools.SetActive(NextLvl.gameObject, true);
                
                NextLvl.text = lvl.ToString();
            }
            else {
                NextExp.gameObject.SetActive(true);
                NextExp.value = (Info.exp + Singleton<SoulMode>.Instance.AddEatExp) * 1f / expvo.exp;
                NGUITools.SetActive(NextLvl.gameObject, false);

            }
        }
        //============================以上为内部方法=======================================
        private void ClearIsNotMain()
        {
            // Turns off the collider of every button in btnList so they stop taking clicks.
            foreach (GameObject b in btnList)
            {
                b.GetComponent<BoxCollider>().enabled = false;
            }
        }

        public void ClearMineObj()
        {
            // The main soul can only be released when it comes from repository 0. It is pushed
            // back into Infolist, the eat selection is cleared everywhere, the panel is blanked,
            // and isHaveMain is set to false so the next bag click picks a new main soul.
            if (Mine.GetRepos() == 0)
            {
                NGUITools.SetActive(NextLvl.gameObject,false);
                if (Info != null)
                {
                    Infolist.Add(Info);
                    Singleton<SoulMode>.Instance.ClearEatList();
                }
                this.EatSoulList.Clear();
                AddEatSoul.Clear();
                Info = null;
                InitMessage();
                // The list is sorted by descending soulId only when it has more than two entries.
                if (Infolist.Count > 2)
                {
                    Infolist.Sort(delegate(PSoul a, PSoul b)
                    {
                        return b.soulId.CompareTo(a.soulId);
                    });
                }
                UpdateEatListInfo();
                UpdateBagSoulInfo(0);
                isHaveMain = false;
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SoulEatView_600"));
            }
        }

                public void InitMessage(PSoul data = null)
                {
                    // typeNum 155 marks the main-soul slot. With data, the name, level, current
                    // attributes and the next level's attributes are filled in, along with the exp
                    // bar. With null, the panel is blanked and the item cleared.
                    SoulItemBase soulitem = MainSoul.AddMissingComponent<SoulItemBase>();
                    soulitem.typeNum = 155;
                    if (data != null)
                    {
                        isHaveMain = true;
                        soulitem.Init(MainSoul,data);
                        SysSoul vo = BaseDataMgr.instance.GetDataById<SysSoul>(data.soulId);
                        SysSoulExp expvo = null;
                        expvo = BaseDataMgr.instance.GetSoulExpVo(vo.color,data.lvl);
                        MainSoulName.text = vo.name;
                        Soullvl.text = data.lvl.ToString();
                        // One dictionary is reused: it is filled for the current level, formatted,
                        // cleared, and then filled for the next level.
                        Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
                        Singleton<SoulMode>.Instance.GetSoulAttrDic(vo, data.lvl, ref dic);
                        SoulNowAttr.text = GetAttrStr(dic);
                        dic.Clear();
                        // Next-level attributes are shown only while the grow table has an entry
                        // at lvl+1. With a table length of 11, level 9 shows level 10's values;
                        // level 10 shows the SoulTipsView_200 text instead.
                        if (vo.grow[0][0].Length > (data.lvl + 1))
                        {
                            Singleton<SoulMode>.Instance.GetSoulAttrDic(vo, data.lvl + 1, ref dic);
                            SoulNextAttr.text = GetAttrStr(dic);
                        }
                        else
                        {
                            SoulNextAttr.text = LanguageManager.GetWord("SoulTipsView_200");
                        }
                        ExpValue.text = string.Format("{0}/{1}", data.exp, expvo.exp);
                        SoulExp.value = (float)(data.exp * 1f / expvo.exp);
                        // The exp bar is hidden from level 10 upward.
                        SoulExp.gameObject.SetActive(data.lvl < 10);
                    }
                    else
                    {
                        SoulNowAttr.text = string.Empty;
                        SoulNextAttr.text = string.Empty;
                        MainSoulName.text = string.Empty;
                        ExpValue.text = "0/0";
                        Soullvl.text = string.Empty;
                        SoulExp.value = 0;
                        NextExp.value = 0;
                        isHaveMain = false;
                        soulitem.OnDestory();
                        soulitem.ClearItem();
                    }
                }
        private string GetAttrStr(Dictionary<PropertyConst, int> dic)
        {
            string attrText = string.Empty;
            foreach (KeyValuePair<PropertyConst, int> kv in dic)
            {
                // Adds a newline only between entries, so the text has no leading or trailing
                // blank line.
                if (!string.IsNullOrEmpty(attrText))
                {
                    attrText += "\n";
                }
                attrText += VoUtils.RoleAttrFormat(kv.Key, (uint)kv.Value, false, true,false,"：",string.Empty,string.Empty);
            }
            return attrText;
        }
        private void OnAutoAddClick(GameObject go)
        {
            if (isHaveMain)
            {
                // Auto-fill needs a main soul. It takes every bag soul other than the main one
                // that is below level 10, in ascending soulId order, and adds each soul not yet
                // chosen whose color does not exceed the main soul's color, stopping once 18 are
                // selected.
                Infolist = Singleton<SoulMode>.Instance.m_AllSoulInfo[0];
                if (Info != null)
                {
                    for (int i = 0; i < Infolist.Count; i++)
                    {
                        if (Infolist[i].id == Info.id)
                        {
                            AfterEat = Infolist[i];
                        }
                    }

                }
                // FindAll returns a new list, so the sort below does not reorder Infolist.
                List<PSoul> items = Infolist.FindAll(delegate(PSoul o) { return o.id != Info.id && o.lvl < 10; });
                items.Sort(delegate(PSoul a, PSoul b)
                {
                    return a.soulId.CompareTo(b.soulId);
                });
                foreach (PSoul p in items)
                {
                    SysSoul soulVo = BaseDataMgr.instance.GetDataById<SysSoul>(Info.soulId);

                    if (!AddEatSoul.Contains(p) && p != Info && this.AddEatSoul.Count < 18)
                    {
                        SysSoul vo = BaseDataMgr.instance.GetDataById<SysSoul>(p.soulId);
                        if (soulVo.color >= vo.color)
                        {
                            if (p.lvl >= 10 && vo.color >= soulVo.color)
                            {
                                continue;
                            }
                            this.EatSoulList.Add(p.id);
                            AddEatSoul.Add(p);
                            Singleton<SoulMode>.Instance.EatList.Add(p);
                        }
                    }

                }
                // The preview is updated first, then the bag markers, then the add slots.
                SetNextExp();
                UpdateBagSoulInfo(0);
                UpdateEatListInfo();
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("SoulEatView_700"));
            }
        }
        public bool CheckSoulCanAdd(PSoul soul, uint color)
        {
            // Returns false and shows a message when the soul is exactly level 10 or its color is
            // below the given color; otherwise returns true.
            if (soul.lvl == 10)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulEatView_800"));
                return false;
            }
            SysSoul vo = BaseDataMgr.instance.GetDataById<SysSoul>(soul.soulId);
            if (vo.color < color)
            {
                MessageManager.Show(LanguageManager.GetWord("SoulEatView_900"));
                return false;
            }
            return true;
        }
        public void OneAddSoul(PSoul data)
        {
            // Puts the soul into the first empty add slot and records its id, but does not add it
            // to AddEatSoul or the model's EatList. The Remove acts on the list Infolist held
            // before the call, because UpdateBagSoulInfo then points Infolist at the model's bag
            // list, and that list is what gets sorted.
            for (int i = 0; i < m_AddSoulList.Length; i++)
            {
               if(m_AddSoulList[i].m_SoulItem.data == null)
               {
                   m_AddSoulList[i].SetSoul(data);
                   EatSoulList.Add(data.id);
                   Infolist.Remove(data);
                   UpdateBagSoulInfo(0);
                   Infolist.Sort(delegate(PSoul o1, PSoul o2)
                   {
                       return (int)o2.soulId - (int)o1.soulId;
                   });
                   break;
               }
            }
            
        }//按图标实现的单一加入方法，参数为选择的图标精魂数据
        private void OnEatClick(GameObject go)
        {
            // Nothing is sent when the selection is empty. Otherwise the request carries the main
            // soul's repository, its id and the chosen ids, so Mine and Info must both be set.
            if (AddEatSoul.Count > 0)
            {
                Singleton<SoulControl>.Instance.request15(Mine.GetRepos(), Info.id, EatSoulList);
            }
            else
            {
                return;
            }
        }
        public void OnEatCallBack()
        {

            // Runs after a successful eat. It clears the selection, empties the add slots, and
            // finds the main soul again by id in its repository's list, so Info takes that list's
            // current values.
            Singleton<SoulMode>.Instance.ClearEatList();

            for (int i = 0; i < m_AddSoulList.Length; i++)
            {
                m_AddSoulList[i].SetSoul(null);
            }
            Infolist = Singleton<SoulMode>.Instance.m_AllSoulInfo[0];
            Infolist2 = Singleton<SoulMode>.Instance.m_AllSoulInfo[Mine.GetRepos()];
            if (Mine.GetRepos() == 0)
            {

                foreach (PSoul t in Infolist)
                {
                    if (t.id == Info.id)
                    {
                        Info = t;
                    }
                }
            }
            else
            {
                foreach (PSoul t in Infolist2)
                {
                    if (t.id == Info.id)
                    {
                        Info = t;
                    }
                }
            }
            // Resets the preview and the selection before asking for fresh data and redrawing the
            // bag.
            NextExp.value = 0;
            AddExp = 0;
            NGUITools.SetActive(NextLvl.gameObject, false);
            EatSoulList.Clear();
            AddEatSoul.Clear();
            Singleton<SoulControl>.Instance.request1(99);
            UpdateBagSoulInfo(0);
            // A main soul that has reached level 10 or above is handed to ClearMineObj, which
            // releases it only when it comes from repository 0 and otherwise shows message 600.
            if (Info.lvl >= 10)
            {
                Singleton<SoulEatView>.Instance.ClearMineObj();
            }
        }//吞噬成功的回调，处理相关数据以及显示的游戏物体
        private void OnPageUP(GameObject o)//前翻一页
        {
            i_PageIndex++;
            // Wraps forward: from index 9 the increment gives 10, which resets to 0.
            i_PageIndex = i_PageIndex >= i_PageSize ? 0 : i_PageIndex;
            UpdateBagSoulInfo(0);
        }
        private void OnPageDO(GameObject o)//后翻一页
        {
            i_PageIndex--;
            // Wraps backward: from index 0 the decrement gives -1, which becomes i_PageSize-1,
            // that is 9.
            i_PageIndex = i_PageIndex < 0 ? i_PageSize - 1 : i_PageIndex;
            UpdateBagSoulInfo(0);
        }
        private void UpdateEatListInfo()//刷新add区域的精魂信息图
        {
            if (AddEatSoul != null)
            {
                // Sorts the selection with comparison, then clears all 18 slots before filling the
                // first Count of them, so slots from an earlier, larger selection do not keep
                // stale souls. Without a main soul, the slots are only cleared.
                AddEatSoul.Sort(delegate(PSoul j, PSoul k)
                {
                    return comparison(j, k);
                });
            }
            if (Info != null)
            {
                if (AddEatSoul.Count > 0)
                {

                    foreach (SoulGameObject t in m_AddSoulList)
                    {
                        t.m_SoulItem.OnDestory();
                        t.m_SoulItem.ClearItem();
                    }
                    for (int i = 0; i < AddEatSoul.Count; i++)
                    {
                        m_AddSoulList[i].SetSoul(AddEatSoul[i]);
                    }
                }
                else
                {
                    foreach (SoulGameObject t in m_AddSoulList)
                    {
                        t.m_SoulItem.OnDestory();
                        t.m_SoulItem.ClearItem();
                    }
                }
            }
            else
            {
                foreach (SoulGameObject t in m_AddSoulList)
                {
                    t.m_SoulItem.OnDestory();
                    t.m_SoulItem.ClearItem();
                }
            }
        }
        private int comparison(PSoul x,PSoul y){
	         
	         SysSoul xx=BaseDataMgr.instance.GetDataById<SysSoul>(x.soulId);
	         SysSoul yy=BaseDataMgr.instance.GetDataById<SysSoul>(y.soulId);

	         // Souls whose type is not 100 sort ahead of type 100. Ties are broken by higher color
	         // first, then higher type, then higher level. Example: x of type 100 against y of
	         // type 5 gives true.CompareTo(false)=1, so x is placed after y.
	         int result=(yy.type==100?false:true).CompareTo((xx.type==100?false:true));
	         if(result==0){
	             result = yy.color.CompareTo(xx.color);
	             if (result == 0)
	             {
	                 result = yy.type.CompareTo(xx.type);
	                 if (result == 0) {
	                     result = y.lvl.CompareTo(x.lvl);
	                 }
	             }
	         }
	         return result;
	     }
        private void UpdateBagSoulInfo(byte ropes, List<PSoul> list = null)
        {
            // Only repository 0, the bag, is drawn; any other value returns at once.
            if (ropes != 0 )
            {
                return;
            }
            pageNum.text = string.Format("{0}/{1}", i_PageIndex + 1, i_PageSize);
            if (list == null)
            {
                // Without an explicit list, the model's BagSoulList is used.
                Infolist = Singleton<SoulMode>.Instance.BagSoulList;
            }
            else
            {
                Infolist = list;
            }
            if (Info != null)
            {
                if (Infolist.Count > 0)
                {
                    // The main soul's entry is taken out of the bag list so it is not offered as
                    // food, and is kept in AfterEat.
                    for (int i = 0; i < Infolist.Count; i++)
                    {
                        if (Infolist[i].id == Info.id)
                        {
                            AfterEat = Infolist[i];
                            Infolist.Remove(Infolist[i]);
                        }
                    }
                }
                    
            }
            if (Infolist.Count != 0)
            {
                for (int i = 0; i < i_bagPageSize; i++)
                {
                    // Maps a slot to a list index: on the second page (index 1), slot 4 shows
                    // entry 1*15+4=19; slots past the end of the list are cleared.
                    int no = i_PageIndex * i_bagPageSize + i;
                    if (no < Infolist.Count)
                    {
                        UISprite sprite = NGUITools.FindInChild<UISprite>(m_bagSoulList[i].gameobject, "Choose");
                        m_bagSoulList[i].SetSoul(Infolist[no]);
                        // The "Choose" marker is shown only on souls whose id is in EatSoulList.
                        if (EatSoulList.Contains(Infolist[no].id))
                        {
                            NGUITools.SetActive(sprite, true);

                        }
                        else
                        {
                            NGUITools.SetActive(sprite, false);
                        }
                    }
                    else
                    {
                        UISprite sprite = NGUITools.FindInChild<UISprite>(m_bagSoulList[i].gameobject, "Choose");
                        m_bagSoulList[i].SetSoul(null);
                        NGUITools.SetActive(sprite, false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < i_bagPageSize; i++)
                {
                    UISprite sprite = NGUITools.FindInChild<UISprite>(m_bagSoulList[i].gameobject, "Choose");
                    m_bagSoulList[i].SetSoul(null);
                    NGUITools.SetActive(sprite, false);
                }
            }

        }//刷新到bag上的精魂信息
    }
}
