/*
 * Shows the player's current PK mode and a pop-up list for changing it. Init wires the mode label
 * as a button that toggles the tips panel, and gives each grid child a click handler that sends
 * its 1-based index to RoleMode.SetPKMode. SetSelectList shows only the modes listed in the
 * current map's choice_pk, resizes the panel background and, after the grid lays itself out, moves
 * the selection marker onto the current mode. SetModeText refreshes the label when the view opens,
 * when RoleMode reports a PK mode update and when MapMode reports a scene change.
 * RegisterUpdateHandler and CancelUpdateHandler add and remove those two listeners as a pair.
 */
namespace com.game.module.battle
{
    using Com.Game.Module.Role;
    using com.game.module.map;
    using com.game.module.test;
    using com.game.vo;
    using UnityEngine;
    using XLua.LuaDLL;
    using XLua;

    public class PKModeView : BaseView<PKModeView>
    {
        private UIWidgetContainer btnMode;
        private GameObject tips;
        private UILabel labMode;
        private GameObject select;
        private UIWidgetContainer[] pkModesCont;
        private UIGrid grid;
        private UISprite bg;
        /// <summary>
        /// Entry i names PK mode i + 1; the keys are listed as 100, 300, 200, 400, 500, 600, so
        /// mode 2 shows the text of PKModeView_300.
        /// </summary>
        private string[] pkModeNames;
        private static DelegateBridge _c__Hotfix0_ctor;
        private static DelegateBridge __Hotfix0_get_layerType;
        private static DelegateBridge __Hotfix0_CancelUpdateHandler;
        private static DelegateBridge __Hotfix0_DataUpdated;
        private static DelegateBridge __Hotfix0_Init;
        private static DelegateBridge __Hotfix0_MapDataUpdated;
        private static DelegateBridge __Hotfix0_OnCloseTips;
        private static DelegateBridge __Hotfix0_OnPkModeChage;
        private static DelegateBridge __Hotfix0_HandleAfterOpenView;
        private static DelegateBridge __Hotfix0_OnOpenMode;
        private static DelegateBridge __Hotfix0_RegisterUpdateHandler;
        private static DelegateBridge __Hotfix0_SetModeText;
        private static DelegateBridge __Hotfix0_SetSelectList;

        public PKModeView()
        {
            // The names are filled before the bridge check, so they exist even when a hotfix
            // replaces the constructor body.
            this.pkModeNames = new string[] { LanguageManager.GetWord("PKModeView_100"), LanguageManager.GetWord("PKModeView_300"), LanguageManager.GetWord("PKModeView_200"), LanguageManager.GetWord("PKModeView_400"), LanguageManager.GetWord("PKModeView_500"), LanguageManager.GetWord("PKModeView_600") };
            DelegateBridge bridge = _c__Hotfix0_ctor;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
        }

        public override void CancelUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_CancelUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // Removal targets the same two instance methods that RegisterUpdateHandler added;
                // delegates with the same target and method compare equal, so the subscriptions
                // are removed.
                Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.DataUpdated);
                Singleton<MapMode>.Instance.dataUpdated -= new DataUpateHandler(this.MapDataUpdated);
            }
        }

        private void DataUpdated(object sender, int code)
        {
            DelegateBridge bridge = __Hotfix0_DataUpdated;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp48(this, sender, code);
            }
            else if (code == Singleton<RoleMode>.Instance.UPDATE_PK_MODE)
            {
                // Other RoleMode codes are ignored.
                this.SetModeText();
            }
        }

        protected override void Init()
        {
            DelegateBridge bridge = __Hotfix0_Init;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // The mode's label is its button too: a map without PK choices hides both.
                this.labMode = base.FindInChild<UILabel>("mode");
                this.btnMode = base.FindInChild<UIWidgetContainer>("mode");
                this.btnMode.onClick = new UIWidgetContainer.VoidDelegate(this.OnOpenMode);
                this.tips = base.FindChild("tips");
                this.tips.SetActive(false);
                this.select = base.FindChild("tips/select");
                this.grid = base.FindInChild<UIGrid>("tips/grid");
                this.bg = base.FindInChild<UISprite>("tips");
                base.FindInChild<UIWidgetContainer>("tips/close").onClick = new UIWidgetContainer.VoidDelegate(this.OnCloseTips);
                // One entry per grid child, and child i stands for PK mode i + 1.
                this.pkModesCont = new UIWidgetContainer[this.grid.transform.childCount];
                for (int i = 0; i < this.pkModesCont.Length; i++)
                {
                    this.pkModesCont[i] = this.grid.transform.GetChild(i).gameObject.GetComponent<UIWidgetContainer>();
                    // A fresh local is taken on each pass so every closure keeps its own mode
                    // number; for example child 0 sends 1. The loop variable i is shared across
                    // passes and would give every handler the final value.
                    byte index = (byte) (i + 1);
                    this.pkModesCont[i].onClick = delegate (GameObject o) {
                        this.OnPkModeChage(index);
                    };
                }
            }
        }

        private void MapDataUpdated(object sender, int code)
        {
            DelegateBridge bridge = __Hotfix0_MapDataUpdated;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp48(this, sender, code);
            }
            else if (code == MapMode.UPDATE_CHANGE_SCENE)
            {
                this.SetModeText();
            }
        }

        private void OnCloseTips(GameObject go)
        {
            DelegateBridge bridge = __Hotfix0_OnCloseTips;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, go);
            }
            else
            {
                this.tips.SetActive(false);
            }
        }

        private void OnPkModeChage(byte index)
        {
            DelegateBridge bridge = __Hotfix0_OnPkModeChage;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp128(this, index);
            }
            else
            {
                // The list closes after the request; the label changes later, when RoleMode raises
                // UPDATE_PK_MODE.
                Singleton<RoleMode>.Instance.SetPKMode(index);
                this.tips.SetActive(false);
            }
        }

        protected override void HandleAfterOpenView()
        {
            DelegateBridge bridge = __Hotfix0_HandleAfterOpenView;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                this.SetModeText();
            }
        }

        public void OnOpenMode(GameObject obj)
        {
            DelegateBridge bridge = __Hotfix0_OnOpenMode;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp21(this, obj);
            }
            else
            {
                // Opening or closing toggles the panel; the list is rebuilt only when the panel
                // has actually become visible.
                this.tips.SetActive(!this.tips.activeSelf);
                if (this.tips.activeInHierarchy)
                {
                    this.SetSelectList();
                }
            }
        }

        public override void RegisterUpdateHandler()
        {
            DelegateBridge bridge = __Hotfix0_RegisterUpdateHandler;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.DataUpdated);
                Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(this.MapDataUpdated);
            }
        }

        private void SetModeText()
        {
            DelegateBridge bridge = __Hotfix0_SetModeText;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                // The label is hidden on maps whose choice_pk is empty, but its text is still set.
                NGUITools.SetActive(this.labMode, MapParser.Instance.MapVo.choice_pk.Length > 0);
                // pkMode runs from 1, so it is shifted down by one to index the names array.
                this.labMode.text = this.pkModeNames[MeVo.instance.pkMode - 1];
            }
        }

        private void SetSelectList()
        {
            DelegateBridge bridge = __Hotfix0_SetSelectList;
            if (bridge != null)
            {
                bridge.__Gen_Delegate_Imp13(this);
            }
            else
            {
                int length = 0;
                foreach (UIWidgetContainer container in this.pkModesCont)
                {
                    container.SetActive(false);
                }
                // Every entry is hidden first, then only the map's allowed modes are shown; for
                // example choice_pk {1, 3} shows children 0 and 2 and counts 2.
                foreach (uint modeId in MapParser.Instance.MapVo.choice_pk)
                {
                    length++;
                    this.pkModesCont[modeId - 1].SetActive(true);
                }
                // The background grows with the number of visible rows plus 8 pixels; for example
                // a cellHeight of 40 with 2 modes gives 88.
                this.bg.height = ((int) (this.grid.cellHeight * length)) + 8;
                // The marker is placed after the layout pass, because row positions are only final
                // then; the callback is assigned before Reposition so this pass uses it.
                this.grid.onReposition = () => this.select.transform.position = this.pkModesCont[MeVo.instance.pkMode - 1].transform.position;
                this.grid.Reposition();
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                DelegateBridge bridge = __Hotfix0_get_layerType;
                if (bridge != null)
                {
                    return bridge.__Gen_Delegate_Imp37(this);
                }
                // The view reports NoneLayer to the base view unless a hotfix overrides it.
                return ViewLayer.NoneLayer;
            }
        }
    }
}
