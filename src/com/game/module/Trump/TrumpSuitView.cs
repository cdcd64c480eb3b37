/*
 * Shows every configured trump suit in a scrolling grid and highlights the suits the caller
 * reports as active. OpenView stores the caller's active list before opening the base view. Init
 * caches the grid parts and copies all suit records from the data manager. HandleAfterOpenView
 * builds one row per suit the first time, sorts the suits so active ones come first, and then
 * colours each row. Rows, the sorted suit list and the active list are matched purely by position.
 */
using System.Collections.Generic;
using System.Linq;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Trump
{
    class TrumpSuitView : BaseView<TrumpSuitView>
    {

        override public string url { get { return "UI/Trump/TrumpSuitView.assetbundle"; } }
        override public ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
        override public bool IsShowMoney { get { return true; } }
        override public bool isDestroy { get { return true; } }

        UIScrollView scrollView;
        UIGrid grid;
        UnityEngine.GameObject baseGridItemGo;
        Button btnClose;

        /// <summary>
        /// Set once the rows exist, so reopening the view reuses them instead of appending more.
        /// </summary>
        bool hadInitGrid;

        /// <summary>
        /// Supplied through OpenView; its count decides how many rows at the top are drawn as
        /// active.
        /// </summary>
        List<SysTrumpSuit> activeSuits;
        List<SysTrumpSuit> sysSuits;
        List<UnityEngine.GameObject> girdItems;
        
        protected override void Init()
        {
            girdItems = new List<UnityEngine.GameObject>();
            scrollView = this.FindInChild<UIScrollView>("window/content/ScrollView");
            grid = this.FindInChild<UIGrid>("window/content/ScrollView/Grid");
            // Template row; because it is already named "0", initGrid reuses it as the first row
            // and clones it for the others.
            baseGridItemGo = FindChild("window/content/ScrollView/Grid/0");

            btnClose = FindInChild<Button>("btn_close");
            btnClose.onClick = delegate(GameObject go)
            {
                CloseView();
            };


            // Copies every suit record out of the data manager's dictionary, in whatever order the
            // dictionary yields until the sort below.
            var temp = BaseDataMgr.instance.GetDicByType<SysTrumpSuit>();
            sysSuits = new List<SysTrumpSuit>();
            foreach (var item in temp.Values)
            {
                sysSuits.Add((SysTrumpSuit)item);
            }

            hadInitGrid = false;
        }


        /// <summary>
        /// 刷新激活套装
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            initGrid();

            // After sorting, active suits fill the first activeSuits.Count slots, which is why the
            // loop marks rows by index alone.
            sysSuits.Sort(suitSortFunc);

            {
                for (int i = 0; i < girdItems.Count; i++)
                {
                    var go = girdItems[i];

                    var name = NGUITools.FindInChild<UILabel>(go, "name");
                    var desc = NGUITools.FindInChild<UILabel>(go, "desc");

                    var active = NGUITools.FindInChild<UISprite>(go, "active");

                    var pre = string.Empty;


                    // With 2 active suits out of 5, rows 0 and 1 show the active sprite and one
                    // colour tag, and rows 2 to 4 use the other.
                    if (i < activeSuits.Count)
                    {
                        NGUITools.SetActive(active, true);
                        pre = "[4eff00]";
                    }
                    else
                    {

                        NGUITools.SetActive(active, false);
                        pre = "[757575]";
                    }

                    // The prefix is an NGUI colour tag, applied to both the name and the effect
                    // skill description.
                    name.text = pre + sysSuits[i].name;
                    desc.text = pre + BaseDataMgr.instance.GetDataById<SysSkillBaseVo>((uint)sysSuits[i].effect_skill).desc;
                }
            }
        }

        void initGrid()
        {


            if (!hadInitGrid)
            {
                for (int i = 0; i < sysSuits.Count ; i++)
                {
                    // An existing child with the index name is reused, so the template becomes row
                    // 0; any missing row is cloned from the template.
                    var go = grid.FindChild(i.ToString());
                    if (go == null)
                    {
                        go = GameObject.Instantiate(baseGridItemGo);
                    }
                    go.name = i.ToString();
                    // Reparenting keeps the world transform, so the local position and scale are
                    // reset before grid.Reposition lays the rows out.
                    go.transform.parent = grid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.SetActive(true);

                    girdItems.Add(go);
                }
                grid.Reposition();
                hadInitGrid = true;
            }
        }


        /// <summary>
        /// Linear search by unikey; a null active list counts as containing nothing.
        /// </summary>
        bool activeSuitsContains(uint id)
        {
            if(activeSuits == null)
            {
                return false;
            }
            for (int i = 0; i < activeSuits.Count; i++)
            {
                if(activeSuits[i].unikey == id)
                {
                    return true;
                }
            }
            return false;
        }


        protected override void HandleBeforeCloseView()
        {
        }

        public override void Destroy()
        {
            // Only empties the cached lists; the row GameObjects are not destroyed here.
            sysSuits.Clear();
            girdItems.Clear();

        }

        public void OpenView(List<SysTrumpSuit> activeSuits)
        {
            // Stored before opening because the sort and the row colouring read it.
            this.activeSuits = activeSuits;
            base.OpenView();
        }


        /// <summary>
        /// Puts active suits before inactive ones and sorts each group by ascending unikey. For
        /// active ids 7 and 3 and inactive id 5, the order is 3, 7, 5. fb - fa is negative when
        /// only a is active, and 3 - 7 wraps as uint and casts back to int as -4.
        /// </summary>
        private int suitSortFunc(SysTrumpSuit a, SysTrumpSuit b)
        {
            var fa = activeSuitsContains(a.unikey) ? 1 : 0;
            var fb = activeSuitsContains(b.unikey) ? 1 : 0;

            if (fa - fb == 0)
            {
                return (int)( a.unikey - b.unikey);
            }
            else
            {
                return fb - fa;
            }
        }
    }
}
