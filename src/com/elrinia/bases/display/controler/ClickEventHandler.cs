/*
 * Watches and dispatches the player's map interactions. Update runs every frame: it checks whether
 * the player's character stands on a transfer point, which may change scene or send a maze portal
 * request, and whether it is inside the goddess-light area, which starts or ends prayer. A clicked
 * display can be kept in the static _display through SaveClicker. IsHit tells when the character
 * has come close enough to it, and Call then clears that slot before handing the display to
 * hitCallback, which switches on the display's Type to open views or send requests. hitMapPoint is
 * a latch that stops the same transfer point from firing again every frame while the character
 * stays on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.map;
using Object=UnityEngine.Object;
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game;
using com.game.module.NpcDialog;
using com.game.module.test;
using com.game.module.main;
using com.game.module.fight.arpg;
using Com.Game.Module.Role;
using Com.Game.Module.Copy;
using Assets.Scripts.com.game.module.WaBao;
using Com.Game.Module.Guild;
using Assets.Scripts.com.game.utils.Tile;
using com.game.module.StarMaze;
using com.game.Public.Confirm;
using com.game.consts;
using Assets.Scripts.com.game.consts;
using com.game.module.WildBoss;
using com.game.utils;
using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;

namespace com.elrinia.bases.display.controler
{
    /// <summary>
    /// Has only static members, so every caller shares the saved clicker, the latch and the
    /// transfer callback.
    /// </summary>
    class ClickEventHandler
    {
        /// <summary>
        /// Saved by SaveClicker, read by IsHit and GetClicker, and cleared by both Call overloads
        /// and by RemoveClicker.
        /// </summary>
        static BaseDisplay _display;
        public delegate void MapPointHitCallback();
        // 转换点
        private static SysTransPosVo currHitTransferPosVO;
        /// <summary>
        /// Set true once a type 2 or type 4 point has fired. Update clears it when the character is
        /// off every transfer point, or on a point of another type (except in the running-open-copy
        /// case).
        /// </summary>
        private static bool hitMapPoint = false;
        /// <summary>
        /// The setter only assigns, with no side effects, so outside code can clear the latch, for
        /// example after a transfer callback.
        /// </summary>
        public static bool HitMapPoint
        {
            get { return hitMapPoint; }
            set
            {
                hitMapPoint = value;
            }
        }
        // 转换点回调
        private static MapPointHitCallback mapPointHitCallBack = null;

        /// <summary>
        /// Takes the saved display and clears the slot before dispatching, so a later Call cannot
        /// dispatch the same display twice.
        /// </summary>
        public static void Call()
        {
            BaseDisplay display = _display;
            _display = null;
            hitCallback(display);
        }

        // 捡物回调
        public static void PickDropthing()
        {
            // Walks the object list from the last index down to 0; with Count 3 it visits 2, 1 and
            // then 0. Only displays of Type 1, 2, 698 or 699 are handled.
            IList<BaseDisplay> displays = AppMap.Instance.ObjectList;
            int i = displays.Count - 1;
            while (i >= 0)
            {
                BaseDisplay display = displays[i];
                switch (display.Type)
                {
                    default:
                        break;

                    case 1:
                    case 2:
                    case 698:
                    case 699:
                        // Needs both GoBase and Controller. The drop component is looked up on the
                        // controller's gameObject, and a display without a DropGoodsController is
                        // skipped.
                        if (display.GoBase != null && display.Controller != null)
                        {
                            DropGoodsController drop = display.Controller.gameObject.GetComponent<DropGoodsController>();
                            if (drop != null)
                            {
                                drop.BePicked();
                            }
                        }
                        break;
                }

                i--;
            }
        }

        public static void Update()
        {
            // Nothing is checked while the scene is changing, or before the player display and its
            // Controller exist, because the position read below comes from Controller.transform.
            if (Singleton<MapMode>.Instance.IsChangingScene) return;
            if (AppMap.Instance.me == null) return;
            if (null == AppMap.Instance.me.Controller) return;
            // 碰转换点判断
            MapTransferVo transferVo = AppMap.Instance.CheckTransformPos(AppMap.Instance.me.Controller.transform.position);
            if (transferVo != null)
            {
                // Config is looked up by the transfer id; if none is found, the latch and the
                // current point are left as they were.
                SysTransPosVo transferData = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transferVo.id);
                if (transferData != null)
                {
                    currHitTransferPosVO = transferData;
                    // On the first frame on a type 2 point, HitCopyMapPoint changes scene and
                    // returns true; later frames on the same point skip it because of the latch.
                    if (transferData.type == 2)
                    {
                        if (!hitMapPoint)
                        {
                            hitMapPoint = HitCopyMapPoint(transferVo);
                        }
                    }
                    else if (transferData.type == 4)
                    {
                        if (!hitMapPoint)
                        {
                            // Fires when the maze Pos is 0 or equals sub_type. With Pos 3 and
                            // sub_type 3 the portal request is sent; with sub_type 5 nothing
                            // happens, the latch stays false, and the check repeats each frame.
                            if (Singleton<StarMazeMode>.Instance.Pos == 0 || transferData.sub_type == Singleton<StarMazeMode>.Instance.Pos)
                                hitMapPoint = HitStarMazePoint(transferData.sub_type);
                        }
                    }else
                    {
                        // For any other type, the latch and the current point are cleared, except
                        // when IsRunOpenCopy is set and the type is 1; then both are kept.
                        if (Singleton<CopyMode>.Instance.IsRunOpenCopy && transferData.type == 1)
                        {
                            //这里是地图中的传送阵 在运营副本界面点击副本快捷按钮 会触发传送事件 返回游戏场景就会切换到传送点坐标(现关闭碰撞体,走完传送回调再开启)
                            //于是判断是传送阵则不设置为false  传送回调后会设置为false
                        }
                        else
                        {
                            hitMapPoint = false;
                            currHitTransferPosVO = null;
                        }
                    }
                }
            }
            else
            {
                //离开触发点重置
                currHitTransferPosVO = null;
                hitMapPoint = false;
            }
            //主角接近女神点判断
            if (Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode>.Instance.IsBegin() && Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode>.Instance.IsEnoughLv())
            {
                // This runs each frame whatever the transfer result was, and only while IsBegin
                // and IsEnoughLv both hold. Inside the area with no bless begun, a Normal goddess
                // prays only if bless time is left, and a Special goddess always prays.
                if (Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode>.Instance.IsInArea())
                {
                    if (!Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode>.Instance.IsBlessBegin())
                    {
                        //普通女神 剩余祈福时间大于0 直接发送祈福
                        if (Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode>.Instance.type == Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode.Type.Normal)
                        {
                            if (Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode>.Instance.HasLeftBlessTime())
                            {
                                Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightControl>.Instance.BeginPray();
                            }
                        }
                        else if (Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode>.Instance.type == Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode.Type.Special)
                        {
                            Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightControl>.Instance.BeginPray();
                        }
                    }
                }
                else
                {
                    // Outside the area, prayer is ended only if a bless has begun.
                    if (Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightMode>.Instance.IsBlessBegin())
                    {
                        Singleton<Assets.Scripts.com.game.module.GodnessLight.GoddessLightControl>.Instance.EndPray();
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches the given display instead of the saved one, but still clears the slot, so any
        /// pending saved click is dropped.
        /// </summary>
        public static void Call(BaseDisplay bd)
        {
            _display = null;
            hitCallback(bd);
        }

        // 鼠标拾取剧情栽入点
        public static bool HitStarMazePoint(int subType)
        {
            // Returns true whatever happens to the request, so the caller's latch is set as soon
            // as the request is sent.
            Singleton<StarMazeControl>.Instance.ReqStarMazeEnterPortal(subType);
            return true;
        }

        // 鼠标拾取栽入点
        public static bool HitCopyMapPoint(MapTransferVo transferVo, MapPointHitCallback callBack = null)
        {
            // Stores the callback before openCopyPoint reads it. The null default replaces any
            // callback from an earlier call.
            mapPointHitCallBack = callBack;
            openCopyPoint(transferVo);
            return true;
        }

        public static bool monseClickEnable()
        {
            // UnityEngine.Object converts to false when null or destroyed, so this is true exactly
            // while UICamera reports a hovered object.
            if (UICamera.hoveredObject)
            {
                return true;
            }
            return false;
        }

        private static void openCopyPoint(MapTransferVo transferVo)
        {
            // The scene change is requested first; the stored callback then runs at once, within
            // the same call.
            Singleton<MapControl>.Instance.changeSceneByTransPoint(transferVo);
            if (mapPointHitCallBack != null)
            {
                mapPointHitCallBack();
            }
        }

        public static void hitCallback(BaseDisplay display)
        {
            // The Type selects the action; any type not listed does nothing.
            int type = display.Type;
            switch (type)
            {
                case 500:
                    // The transfer entry is found by the display's vo Id, and config is read only
                    // if the entry exists. The head and slider are hidden for every such click,
                    // but only a type 2 config changes scene, with no callback.
                    MapTransferVo data = MapParser.Instance.mapDataVo.getTransferVoById((int)display.GetVo().Id);
                    SysTransPosVo transferData = data != null ? BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)data.id) : null;

                    Singleton<MainTopLeftView>.Instance.HideOtherHead(0);
                    (Singleton<MainTopLeftView>.Instance.DEF_Slider).SetActive(false);
                    DamageCheck.Instance.ShowOtherHead = false;
                    if (data != null && transferData != null && transferData.type == 2)
                    {
                        //进入主城以外地图坐传送阵
                        HitCopyMapPoint(data);
                    }
                    break;
                case 200:
                    ulong npcId = display.GetVo().Id;
                    // Turns the clicked display to face the player and plays "arder1" when its
                    // action state is 0. This is skipped if the controller is not an
                    // ActionControler or the player display is missing.
                    ActionControler action = display.Controller as ActionControler;
                    if (action != null && AppMap.Instance.me != null && AppMap.Instance.me.GoBase != null)
                    {
                        action.SmoothAngleChange(AppMap.Instance.me.GoBase.transform.position);
                        if (action.ACTControler.State == 0)
                        {
                            action.ACTControler.SetImmediately("arder1");
                        }
                    }

                    if (npcId == 20000) //挖宝的小丑
                    {
                        // do nothing
                    }
                    else
                    {
                        // The current NPC and its config both come from the vo Id; they are set
                        // before OpenView so the view can read them.
                        Singleton<NpcDialogModel>.Instance.SetCurNpc((uint)npcId, 0, 200);
                        Singleton<NpcDialogModel>.Instance.CurrentNpcVo = BaseDataMgr.instance.GetDataById<SysNpcVo>((uint)display.GetVo().Id);
                        Singleton<NpcDialogView>.Instance.OpenView();
                    }

                    break;
                case 201:
                    // Uses NpcId from the NpcVo as the config id, while the vo Id is passed as the
                    // server id. Ids in DiggerModle.list_NpcId open MysticalFBView instead of the
                    // dialog.
                    uint RobId=display.GetMeVoByType<NpcVo>().NpcId;
                    ActionControler action1 = display.Controller as ActionControler;
                    if (action1 != null && AppMap.Instance.me != null && AppMap.Instance.me.GoBase != null)
                    {
                        action1.SmoothAngleChange(AppMap.Instance.me.GoBase.transform.position);
                        if (action1.ACTControler.State == 0)
                        {
                            action1.ACTControler.SetImmediately("arder1");
                        }
                    }
                    if (DiggerModle.list_NpcId.Contains((int)RobId))
                    {
                        Singleton<MysticalFBView>.Instance.OpenView(display);
                    }
                    else
                    {
                        Singleton<NpcDialogModel>.Instance.SetCurNpc(RobId, (uint)display.GetVo().Id, 201);
                        // ServerNpcId must be set before GetRobberMapInfo reads it and before the
                        // view opens.
                        Singleton<NpcDialogView>.Instance.ServerNpcId = (uint)display.GetVo().Id;
                        Singleton<NpcDialogModel>.Instance.CurrentNpcVo = BaseDataMgr.instance.GetDataById<SysNpcVo>(RobId);
                        Singleton<GuildMode>.Instance.GetRobberMapInfo(Singleton<NpcDialogView>.Instance.ServerNpcId);
                        Singleton<NpcDialogView>.Instance.OpenView();
                    }
                    break;

                case 100:
                    // The head panel is shown only when IsShowHead is nonzero. The info alert
                    // opens only for another player while the map type is 1; clicking your own
                    // player only logs a warning.
                    PlayerVo vo = display.GetVo() as PlayerVo;
                    if(Singleton<MapMode>.Instance.IsShowHead != 0 )
                    {
                        Singleton<MainTopLeftView>.Instance.GetPlayerInfo(vo);
                        Singleton<MainTopLeftView>.Instance.SetClikcTransform(display._footShadowGameObject.transform.parent.transform);
                        Singleton<MainTopLeftView>.Instance.ShowOtherHead();
                    }

                    if (vo.Id != MeVo.instance.Id && MapParser.Instance.MapVo.type == 1)
                        Singleton<SeeOtherInfoAlert>.Instance.OpenView(vo);
                    if (vo.Id == MeVo.instance.Id) Debug.LogWarning("click me");
                    break;

                case 400:
                    MonsterVo monsterVo = display.GetVo() as MonsterVo;
                    // Convert.ToUInt32 throws an OverflowException if the Id is above
                    // uint.MaxValue.
                    uint serverId = Convert.ToUInt32(display.GetVo().Id);
                    // monsterId selects the action. 980002 asks for confirmation first. Ids
                    // without a case show the head panel, unless mapId is 40001 or IsShowHead is
                    // 0.
                    switch (monsterVo.monsterId)
                    {
                        case 980004:
                            Singleton<WildBossControl>.Instance.RequestOpenBox(serverId);
                            break;
                        case 980001:
                            Singleton<DiggerModle>.Instance.Request67_3(serverId);
                            break;
                        case 980002:
                            SysMonsterVo vo67_6 = BaseDataMgr.instance.GetDataById<SysMonsterVo>(980002);
                            SysPriceVo sysPrice = BaseDataMgr.instance.GetDataById<SysPriceVo>(4900);
                            // goods_normal must give at least two ints: element 0 goes to
                            // GetNameColor, and element 1 goes into the message.
                            int[] arr67_6 = StringUtils.GetArrayStringToInt(vo67_6.goods_normal);
                            string name, colorStr;
                            GoodsConst.GetNameColor((uint)arr67_6[0], out name, out colorStr);
                            // The count is clamped at zero; a limit of 5 with boxTimes 7 gives -2,
                            // shown as 0. The format arguments are gold[0], arr67_6[1], name, the
                            // limit and this count.
                            int leftStr = Singleton<DiggerModle>.Instance.doubleLimitTimes-Singleton<DiggerModle>.Instance.boxTimes;
                            if (leftStr < 0) leftStr = 0;
                            ConfirmMgr.Instance.ShowOkCancelAlert2(string.Format(LanguageManager.GetWord("ClickEventHandler_100"),
                                                                                 sysPrice.gold[0],
                                                                                 arr67_6[1],name,
                                                                                 Singleton<DiggerModle>.Instance.doubleLimitTimes,
                                                                                 leftStr), "DIGGER_BOX", delegate()
                            {
                                // Runs only if the alert is confirmed; serverId is captured by the
                                // delegate.
                                Singleton<DiggerModle>.Instance.Request67_6(serverId);
                            });
                            break;
                        default:
                            if (MeVo.instance.mapId != 40001 && Singleton<MapMode>.Instance.IsShowHead != 0)
                            {
                                Singleton<MainTopLeftView>.Instance.GetMonsterInfo(monsterVo);
                                Singleton<MainTopLeftView>.Instance.ShowOtherHead();
                            }
                            break;
                    }
                    break;

                case 900:
                    UIGuideConst.openByUIGuideID(215);
                    break;

                //膜拜
                case 800:
                    if (display != null && display.GetVo() != null && Singleton<MapMode>.Instance.m_Worship != null)
                    {
                        // Only a positive worship type opens the view.
                        int type1 = Singleton<MapMode>.Instance.GetWorshipType(display.GetVo().Id);
                        if (type1 > 0)
                        {
                            Singleton<Worship>.Instance.OpenView(type1);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        #region 点击后保存的对象
        public static void SaveClicker(BaseDisplay clicker)
        {
            // A null argument is ignored, so an already saved clicker stays; RemoveClicker is the
            // way to clear it.
            if (clicker == null) 
                return;
            _display = clicker;
        }

        public static BaseDisplay GetClicker()
        {
            return _display;
        }

        public static void RemoveClicker()
        {
            _display = null;
        }
        #endregion

        #region 检测是否发生碰撞
        public static bool IsHit()
        {
            if (_display == null) 
                return false;
            // Measures from the mount when the player is mounted and from the cloth otherwise.
            // AppMap.Instance.me must not be null here.
            GameObject from = ( AppMap.Instance.me.GoMount == null ? AppMap.Instance.me.GoCloth : AppMap.Instance.me.GoMount);
            GameObject to = _display.GoCloth;
            if (from == null || to == null)
                return false;
            Vector3 start = from.transform.position;
            Vector3 end = to.transform.position;
            // Zeroing y keeps only horizontal distance. Comparing the squared length avoids a
            // square root, so the radius is about 1.2445. For example, start (1,5,0) and end
            // (2,0,0.5) give dir (-1,0,-0.5) and a squared length of 1.25, which counts as a hit.
            end.y = start.y = 0f;
            Vector3 dir = start - end;
            float dis = dir.sqrMagnitude;
            return dis <= 1.5488f;
        }
        #endregion


    }
}
