/*
 * Shows the function buttons for the NPC whose dialog is open and sends each click to the matching
 * game system. SetData must run first: it stores the NPC record and the NpcDialogView singleton
 * that ShowView and the click handlers read. ShowView parses the NPC's function string into
 * integer IDs. It either builds one team-dungeon entry button or one button per opened guide-limit
 * ID, reusing children of btnList and cloning the template when it runs out. Clicks map the
 * button's name back to an index in that same parsed array, then close the dialog.
 */
namespace com.game.module.NpcDialog
{
    using com.game.data;
    using com.game.manager;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using System.Collections.Generic;
    using UnityEngine;
    using Com.Game.Module.Guild;
    using Assets.Scripts.com.game.module.Shop;
    using Com.Game.Module.TeamDungeon;
    using com.game.Public.Message;
    using com.game.module.map;
    using com.game.Public.LocalVar;
    using Assets.Scripts.com.game.consts;
    using com.game.module.Task;
    using com.game;
    using Assets.Scripts.com.game.module.Convoy;
    using com.game.module.GuildSiege;
    using com.game.module.marry;
    using com.game.module.StarMaze;
    using com.game.module.main;
    using com.game.module.Convoy;

    public class NpcFunctionView : SimpleView
    {
        /// <summary>
        /// Parent of every function button; its child index lines up with the index into the parsed
        /// function array.
        /// </summary>
        private GameObject _btnListGo;
        /// <summary>
        /// Template button found as child "0" of btnList, so it also serves as the button for index
        /// 0 whenever that index is shown.
        /// </summary>
        private Button _btnTemplate;
        /// <summary>
        /// Robber buttons keyed by the dialog's server NPC id, so UpdateRobberButtonInfo can
        /// relabel the button of the NPC now in the dialog.
        /// </summary>
        private IDictionary<uint, Button> guildRobberBtns = new Dictionary<uint, Button>();
        private int _currentNpcId;
        private SysNpcVo _currentSysNpcVo;
        private NpcDialogView npcDialogView;

        /// <summary>
        /// Hides the template at start; ShowView re-activates only the children it needs.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            this._btnListGo = base.FindChild("btnList");
            this._btnTemplate = base.FindInChild<Button>("btnList/0");
            this._btnTemplate.SetActive(false);
        }

        /// <summary>
        /// Must be called before ShowView, since ShowView and the click handlers dereference both
        /// the stored record and npcDialogView without null checks.
        /// </summary>
        public void SetData(SysNpcVo _currentSysNpcVo)
        {
            this._currentSysNpcVo = _currentSysNpcVo;
            this._currentNpcId = _currentSysNpcVo.npcId;
            // Two specific NPC ids preset the shop's OpenNum1 to 0 or 1 before any shop is opened
            // from this dialog.
            if (_currentSysNpcVo.npcId == 100025)
            {
                Singleton<ShopView>.Instance.OpenNum1 = 0;
            }
            else if (_currentSysNpcVo.npcId == 100032)
            {
                Singleton<ShopView>.Instance.OpenNum1 = 1;
            }
            this.npcDialogView = Singleton<NpcDialogView>.Instance;
        }

        /// <summary>
        /// Click handler for the team-dungeon button that ShowView builds when the function string
        /// parses to exactly two values with the first being 0.
        /// </summary>
        private void OnTeamDungeonTask(GameObject go)
        {
            // Index 1 holds the map id, the same value ShowView used to look up the button's map
            // name.
            int[] stringToInt = StringUtils.GetStringToInt(this._currentSysNpcVo.function);
            uint mapId = (uint)stringToInt[1];
            Singleton<TeamDungeonControl>.Instance.RequestEnterMap(mapId);
            this.npcDialogView.CloseView();
            // Shows the main view again after the dialog closes, if its GameObject exists.
            if (Singleton<MainView>.Instance.gameObject)
            {
                Singleton<MainView>.Instance.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Rebuilds the button column each time it is called; it shows nothing when the raw
        /// function string has two or fewer characters.
        /// </summary>
        public void ShowView()
        {
            if (this._currentSysNpcVo.function.Length <= 2)
            {
                return;
            }
            this.Show();
            // Deactivates every existing child first, so buttons left over from a previous NPC do
            // not stay visible.
            for (int k = 0; k < this._btnListGo.transform.childCount; k++)
            {
                this._btnListGo.transform.GetChild(k).gameObject.SetActive(false);
            }
            bool anyShown = false;
            Button btn = null;
            int[] stringToInt = StringUtils.GetStringToInt(this._currentSysNpcVo.function);
            int shownCount = 0;
            // A two-value array beginning with 0 means a single map-entry button, labelled with
            // the SysMapVo name for the map id in slot 1.
            if (stringToInt.Length == 2 && (stringToInt[0] == 0))
            {
                SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>((uint)stringToInt[1]);
                if (0 < this._btnListGo.transform.childCount)
                {
                    btn = this._btnListGo.transform.GetChild(0).GetComponent<Button>();
                }
                else
                {
                    btn = NGUITools.AddChild(this._btnListGo, this._btnTemplate.gameObject).GetComponent<Button>();
                    btn.name = 0.ToString();
                }
                btn.SetActive(true);
                btn.transform.localPosition = new Vector3((float)0f, (float)0f, (float)0f);
                btn.label.text = mapVo.name;
                btn.onClick = new UIWidgetContainer.VoidDelegate(this.OnTeamDungeonTask);
                shownCount++;
                anyShown = true;
            }
            else
            {
                // Otherwise each parsed value is a guide-limit id; unopened functions and ids with
                // no SysGuideLimitVo get no button.
                for (int i = 0; i < stringToInt.Length; i++)
                {
                    SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)stringToInt[i]);
                    if (!GameConfig.isFuncOpen(stringToInt[i]))
                    {
                        continue;
                    }
                    if (limitVo != null)
                    {
                        // Reuses the child at index i when it exists; otherwise it clones the
                        // template and names the clone i, which onFunctionClick parses back into
                        // an index.
                        if (i < this._btnListGo.transform.childCount)
                        {
                            btn = this._btnListGo.transform.GetChild(i).GetComponent<Button>();
                        }
                        else
                        {
                            btn = NGUITools.AddChild(this._btnListGo, this._btnTemplate.gameObject).GetComponent<Button>();
                            btn.name = i.ToString();
                        }
                        btn.SetActive(true);
                        // Rows stack upward in steps of 65 by count of visible buttons, not by
                        // index, so skipped ids leave no gaps: the third visible button sits at y
                        // = 130.
                        btn.transform.localPosition = new Vector3(0, (0x41 * shownCount), 0);
                        btn.label.text = limitVo.name;
                        this.BtnChange(btn, limitVo);
                        btn.onClick = new UIWidgetContainer.VoidDelegate(this.onFunctionClick);
                        // BtnChange may have hidden the button, and a hidden button does not take
                        // a row.
                        if (btn.gameObject.activeSelf)
                        {
                            shownCount++;
                        }
                        anyShown = anyShown || btn.gameObject.activeInHierarchy;
                    }
                }
            }
            // With exactly one function id from the listed set, the button is clicked
            // automatically after one second. btn is null when that single id was skipped, which
            // prevents the auto-click.
            if (stringToInt.Length == 1 && btn != null)
            {
                if ((stringToInt[0] == 0x9f) || (stringToInt[0] == 0x9b) || ((stringToInt[0] == 0xaf) || (stringToInt[0] == 0xb8)))
                {
                    vp_Timer.In(1f, delegate
                    {
                        // The dialog may have closed during the delay, so the auto-click only
                        // fires while it is still open.
                        if (this.npcDialogView.IsOpened && this.npcDialogView.gameObject != null)
                        {
                            this.onFunctionClick(btn.gameObject);
                        }
                    }, null);
                }
            }
        }

        /// <summary>
        /// Adjusts a freshly set-up button for specific guide ids: it swaps the label by marriage,
        /// order or maze state, registers robber buttons, or hides the button.
        /// </summary>
        private void BtnChange(Button btn, SysGuideLimitVo sysGuideLimitVo)
        {
            if (sysGuideLimitVo.ID == 110)
            {
                if (MeVo.instance.IsLover || MeVo.instance.IsMarry)
                {
                    btn.label.text = LanguageManager.GetWord("NpcDialogView_100");
                }
            }
            if (sysGuideLimitVo.ID == 0x6f)
            {
                if (Singleton<MarryMode>.Instance.IsOrder && !Singleton<MarryMode>.Instance.IsOver)
                {
                    btn.label.text = LanguageManager.GetWord("NpcFunctionView_300");
                }
                else
                {
                    btn.label.text = LanguageManager.GetWord("NpcFunctionView_400");
                }
            }
            else if (sysGuideLimitVo.ID == 0x8a)
            {
                // Remove before Add replaces any earlier button for the same server NPC id; Add
                // alone would throw on a duplicate key.
                this.guildRobberBtns.Remove(this.npcDialogView.ServerNpcId);
                this.guildRobberBtns.Add(this.npcDialogView.ServerNpcId, btn);
                this.UpdateRobberButtonInfo();
            }
            else if (sysGuideLimitVo.ID == 0xa6)
            {
                // The button is hidden when MeVo reports IsSingleDog, and ShowView then leaves it
                // out of the row count.
                btn.SetActive(!MeVo.instance.IsSingleDog);
            }
            else if ((sysGuideLimitVo.ID == 156u) && Singleton<StarMazeMode>.Instance.TodayPass)
            {
                btn.label.text = LanguageManager.GetWord("NpcFunctionView_100");
            }
        }

        /// <summary>
        /// Relabels the current server NPC's robber button with GuildMode's text, but only while
        /// the dialog is active in the hierarchy and a button is registered for that id.
        /// </summary>
        public void UpdateRobberButtonInfo()
        {
            if (((this.npcDialogView != null) && (this.npcDialogView.gameObject != null)) && this.npcDialogView.gameObject.activeInHierarchy)
            {
                Button btn;
                if (this.guildRobberBtns.ContainsKey(this.npcDialogView.ServerNpcId))
                {
                    btn = this.guildRobberBtns[this.npcDialogView.ServerNpcId];
                    btn.label.text = Singleton<GuildMode>.Instance.GetRobberStr(this.npcDialogView.ServerNpcId);
                }
            }
        }

        /// <summary>
        /// Resolves the clicked button's name to an index, reads the function id at that index, and
        /// dispatches it. Each branch has a special handler, and other ids go to
        /// UIGuideConst.openByUIGuideID2.
        /// </summary>
        private void onFunctionClick(GameObject go)
        {
            if ((this._currentSysNpcVo != null) && (this._currentSysNpcVo.function.Length > 2))
            {
                // Depends on the button names set in ShowView; a name that is not an integer would
                // make int.Parse throw.
                int funcIndex = int.Parse(go.name);
                int[] stringToInt = StringUtils.GetStringToInt(this._currentSysNpcVo.function);
                if (stringToInt[funcIndex] == 0x8a)
                {
                    Singleton<MapMode>.Instance.changeScene(97100u, true, 0f, 0f, this.npcDialogView.ServerNpcId, null);
                }
                else if (stringToInt[funcIndex] == 0xce)
                {
                    Singleton<MapMode>.Instance.changeScene(0x4a39, true, 0f, 0f, 0, null);
                }
                else if (stringToInt[funcIndex] == 0xad)
                {
                    Singleton<GuildMode>.Instance.FightGuildRobberForTeam(this.npcDialogView.ServerNpcId);
                }
                else if ((stringToInt[funcIndex] == 0x9f) || (stringToInt[funcIndex] == 160))
                {
                    // Opens the guide only for the first in-progress task whose NPC matches the
                    // current NPC id, passing that task along.
                    List<TaskVo> doingTaskTZNPC = Singleton<TaskModel>.Instance.GetDoingTaskTZNPC();
                    foreach (TaskVo task in doingTaskTZNPC)
                    {
                        SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(task.SysTaskVo.npcMid));
                        if (npc.npcId == this._currentNpcId)
                        {
                            UIGuideConst.openByUIGuideID2(stringToInt[funcIndex], task);
                            break;
                        }
                    }
                }
                else if (stringToInt[funcIndex] == 0xb8)
                {
                    if (Singleton<ConvoyMode>.Instance.IsConvoying)
                    {
                        Singleton<Assets.Scripts.com.game.module.Convoy.ConvoyControl>.Instance.SubMit();
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("NpcFunctionView_200"), MessageManager.ShowType.NORMAL, 0, null, null);
                    }
                }
                // A second dispatch chain that runs after the first, so an id can be handled by
                // both chains.
                if (stringToInt[funcIndex] == 0x164)
                {
                    // The collect request is sent only on a guild-siege map with a non-zero
                    // Collect value; otherwise a message is shown.
                    if (MapParser.Instance.IsGuildSiege && (MeVo.instance.Collect != 0))
                    {
                        Singleton<GuildSiegeControl>.Instance.Send113_8();
                    }
                    else
                    {
                        MessageManager.Show(LanguageManager.GetWord("NpcFunctionView_500"), MessageManager.ShowType.NORMAL, 0, null, null);
                    }
                }
                else if ((stringToInt[funcIndex] == 0x9f) || (stringToInt[funcIndex] == 160))
                {
                    List<TaskVo> doingTaskTZNPC = Singleton<TaskModel>.Instance.GetDoingTaskTZNPC();
                    foreach (TaskVo task in doingTaskTZNPC)
                    {
                        SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(uint.Parse(task.SysTaskVo.npcMid));
                        if (npc.npcId == this._currentNpcId)
                        {
                            UIGuideConst.openByUIGuideID2(stringToInt[funcIndex], task);
                            break;
                        }
                    }
                }
                else if ((stringToInt[funcIndex] == 0x9c) && Singleton<StarMazeMode>.Instance.TodayPass)
                {
                    Singleton<StarMazeControl>.Instance.RequestSaoDang();
                }
                else
                {
                    // Fallback for any id this chain does not match; no task is passed.
                    UIGuideConst.openByUIGuideID2(stringToInt[funcIndex], null);
                }
                // Every path through the function-string check closes the dialog after
                // dispatching.
                this.npcDialogView.CloseView();
            }
        }
    }
}
