/*
 * Shows a confirmation dialog that compares the medal tied to the player's current tower stage
 * with the medal for the next stage, and shows two reward items. LoadView either builds the view
 * from the cached prefab or loads the asset bundle and continues in LoadViewCallBack. CreateView
 * then runs Init, which finds the labels, star sprites and item containers, and UpdateInfo, which
 * fills them through UpdateMessage. OpenView skips the dialog for commands listed in NotTipsList
 * and calls the OK callback at once.
 */
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.battle;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.net;
using com.elrinia.bases.debug;
using Com.Game.Utils;
using Holoville.HOTween;
using Proto;
using UnityEngine;
using Object = UnityEngine.Object;
using com.game.utils;
using com.game.consts;
using Assets.Scripts.com.game.consts;

namespace com.game.Public.Confirm
{
    public class ConfirmView3 : ConfirmView
    {
        /// <summary>
        /// Static, so every instance shares the prefab once it is loaded, and later views are built
        /// from it without loading again.
        /// </summary>
        protected static GameObject viewPrefab3;
        // 解封物品
        private GameObject m_unlockGoodsObj;
        private GameObject m_unlockGoodsObj2;
        /// <summary>
        /// Commands for which OpenView acts as if OK were pressed instead of showing the dialog;
        /// static, so every instance shares it.
        /// </summary>
        private static List<String> NotTipsList = new List<string>();

        public ItemContainer m_unlockItemContainer;
        public ItemContainer m_unlockItemContainer2;

        private UILabel MedalName;
        private UILabel MedalAttr;
        private UILabel MedalNext;
        private UILabel NowAttr;
        private UILabel NowAdd;

        private GameObject starObj;
        private UILabel lbl_star;
        /// <summary>
        /// Filled in Init from the children named 1 through 9 of the stars object, so SetStars can
        /// light at most nine.
        /// </summary>
        private List<UISprite> stars = new List<UISprite>();
         
        private int sdCount;
        private string addCount;

        public ConfirmView3()
            : base()
        {
        }

        /// <summary>
        /// Asset bundle path that LoadView loads when no prefab is cached yet.
        /// </summary>
        protected static string url3
        {
            get
            {
                return "UI/Confirm/ConfirmView3.assetbundle";
            }
        }

        protected override void Init()
        {
            // Every label, container and star must be found here before UpdateMessage runs at the
            // end of Init, because it writes into them.
            starObj = NGUITools.FindChild( gameObject, "stars" );
            m_unlockGoodsObj = NGUITools.FindChild( gameObject, "item" );
            m_unlockGoodsObj.SetActive( true );
            m_unlockGoodsObj2 = NGUITools.FindChild(gameObject, "item2");
            m_unlockGoodsObj2.SetActive(true);
            m_unlockItemContainer = m_unlockGoodsObj.AddComponent<ItemContainer>();
            m_unlockItemContainer.initContainer();
            m_unlockItemContainer.labelNumber.effectStyle = UILabel.Effect.Outline;
        
            m_unlockItemContainer2 = m_unlockGoodsObj2.AddComponent<ItemContainer>();
            m_unlockItemContainer2.initContainer();
            m_unlockItemContainer2.labelNumber.effectStyle = UILabel.Effect.Outline;

            MedalName = NGUITools.FindInChild<UILabel>(m_unlockGoodsObj, "name");
            lbl_star = NGUITools.FindInChild<UILabel>(m_unlockGoodsObj, "name/star");
            MedalAttr= NGUITools.FindInChild<UILabel>(m_unlockGoodsObj, "attr");
            MedalNext = NGUITools.FindInChild<UILabel>(m_unlockGoodsObj, "next");
            NowAttr = NGUITools.FindInChild<UILabel>(m_unlockGoodsObj,"nowattr");
            NowAdd = NGUITools.FindInChild<UILabel>(m_unlockGoodsObj, "now");

            // Collects the sprites named "1" to "9" in order, so stars[0] is the one named "1".
            for (int i = 1; i < 10; i++)
            {
                UISprite star= NGUITools.FindInChild<UISprite>(starObj, i.ToString());
            
                stars.Add(star);

            }
      
            base.Init();

            UpdateMessage();




        }
        protected override void UpdateInfo()
        {
            UpdateMessage();
            base.UpdateInfo();  
          
        }


        /// <summary>
        /// 提示信息
        /// </summary>
        public void UpdateMessage()
        {
            // sys is the stage that the player's mapId points to, and sys2 is the stage after it;
            // only sys2 is checked for null below, so the current stage must resolve.
            SysThroughVo sys2 = BaseDataMgr.instance.GetTowerID(MeVo.instance.mapId + 1) as SysThroughVo;
            SysThroughVo sys = BaseDataMgr.instance.GetTowerID(MeVo.instance.mapId) as SysThroughVo;
            Dictionary<uint, object> medals = BaseDataMgr.instance.GetDicByType<SysMedal>();
            // The medal matching the current stage fills the now labels. The medal matching the
            // next stage fills the next labels, name, stars and rewards. The loop breaks on the
            // next-stage match, so a current-stage medal enumerated after it is never shown.
            foreach (KeyValuePair<uint, object> var in medals)
            {
                var data = var.Value as SysMedal;

                if (data.through == sys.id)
                {
                    Dictionary< Assets.Scripts.com.game.consts.PropertyConst, int> dic = 
                        new  Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>(); ;
                    // Each attr row is [property id, value]; rows [[a,50],[b,30]] give dic {a:50,
                    // b:30}. A repeated property id makes Add throw.
                    for (int i = 0, len =data.attr.Length; i < len; i++)
                    {
                        uint[] a = data.attr[i];
                        dic.Add((Assets.Scripts.com.game.consts.PropertyConst)((int)a[0]), (int)a[1]);
                    }
                    // The label shows the fight point computed from the whole dic; the text built
                    // below adds one colored "name:value" line per property, each ending in a
                    // newline.
                    NowAttr.text=GoodsConst.CalcFightPoint(dic).ToString();
                    string attrText = string.Empty;
                    foreach (Assets.Scripts.com.game.consts.PropertyConst key in dic.Keys)
                    {
                        attrText += "[8b7560]" + PlayerConst.getPropertyNameById(key) + ":[-]" + "[5e4641]" + dic[key] + "[-]\n";
                    }
                    NowAdd.text = attrText;
                 }

                if (sys2 != null && data.through == sys2.id)
                {
                    Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dic =
                        new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>(); ;
                    for (int i = 0, len = data.attr.Length; i < len; i++)
                    {
                        uint[] a = data.attr[i];
                        dic.Add((Assets.Scripts.com.game.consts.PropertyConst)((int)a[0]), (int)a[1]);
                    }
                    MedalAttr.text = GoodsConst.CalcFightPoint(dic).ToString();
                    string attrText = string.Empty;
                    foreach (Assets.Scripts.com.game.consts.PropertyConst key in dic.Keys)
                    {
                        attrText += "[8b7560]" + PlayerConst.getPropertyNameById(key) + ":[-]" + "[5e4641]" + dic[key] + "[-]\n";
                    }
                     
                    lbl_star.text = "[1aba00]" + data.star.ToString() + LanguageManager.GetWord("ConfirmView3_100");
                    MedalNext.text = attrText;
                

                    // ConvertColorFormat returns a format string, and string.Format places the
                    // medal name into it.
                    string color = GoodsConst.ConvertColorFormat(data.color);
                    MedalName.text =   string.Format(color, data.name); 
                    SetStars(data.star);


                    // Rewards come from the current stage, not the next one. spirit_point is
                    // parsed into rows indexed by job minus one, and each row holds the goods id
                    // at [0] and the count at [1]; for job 2 the second row is used.
                    int[][] stringToIntAll4 = StringUtils.GetArrayStringToInt4(sys.spirit_point);
                    m_unlockItemContainer.setGoods((uint)stringToIntAll4[MeVo.instance.job - 1][0], 0);
                    m_unlockItemContainer.setItemCount((uint)stringToIntAll4[MeVo.instance.job - 1][1]);
                    m_unlockItemContainer.updateGoodsSprite();
                    m_unlockItemContainer.labelNumber.effectColor =new Color( 0, 0, 0 );

                    // The second container always shows goods 900000, with the current stage's
                    // soul_point as its count.
                    m_unlockItemContainer2.setGoods(900000u, 0);
                    m_unlockItemContainer2.setItemCount((uint)sys.soul_point);
                    m_unlockItemContainer2.updateGoodsSprite();
                    m_unlockItemContainer2.labelNumber.effectColor = new Color(0, 0, 0);
                    break;
                }
            }

        }

        /// <summary>
        ///  设置星星数量
        /// </summary>
        /// <param name="num"></param>
        public void SetStars(int  num)
        {
          
            // Every star is reset to "star03", then the first num are set to "star07". For num =
            // 3, stars 1–3 use star07 and stars 4–9 use star03. num indexes stars directly, so it
            // must not exceed the nine stars found.
            if (num == 0)
            {
                foreach (var star in stars)
                {
                    star.spriteName = "star03";
                }
                return;
            }
            foreach (var star in stars)
            {
                star.spriteName = "star03";

            }
            for (int i = 0; i < num; i++)
            {
                stars[i].spriteName = "star07";

            }
        }
         protected override void OkOnClick(GameObject go)
        {
         
            base.OkOnClick(go);
        }
        protected override void OpenView()
        {

            // On a match the OK callback runs at once, if it is set, and the base view is never
            // opened.
            if (NotTipsList.IndexOf(cmd) != -1)
            {
                if (okClickedCallback != null)
                {
                    okClickedCallback();
                }
                return;
            }

            base.OpenView();
        }

        protected override void LoadViewCallBack(GameObject prefab)
        {
            // Only the first load stores the prefab and builds the view; when a prefab is already
            // cached, this call only moves the view to the viewport layer.
            if (null == viewPrefab3)
            {
                viewPrefab3 = prefab;
                CreateView();
            }
            SetToLayerViewport();
        }
        protected override void CreateView()
        {
            // Built under ViewTree.go. Init must come before UpdateInfo because UpdateInfo writes
            // to labels that Init finds, and AdjustButtons runs last on the finished view.
            this.gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab3);
            this.gameObject.SetActive(true);
           
            Init();
            UpdateInfo();
            AdjustButtons();
        }

        protected override void LoadView()
        {
            // With no cached prefab the asset loads asynchronously and creation continues in
            // LoadViewCallBack; otherwise the view is built at once.
            if (null == viewPrefab3)
            {
                AssetManager.Instance.LoadAsset<GameObject>(url3, LoadViewCallBack);
            }
            else
            {
                CreateView();
            }
        }

        public override void CloseView()
        { 
            base.CloseView();       
        }

     
    }
}
