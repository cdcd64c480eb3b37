/*
 * Shows a top-layer prompt for one daily activity and lets the player jump straight to it. A
 * caller passes a SysDailyActivityVo to OpenTheView. That method drops the request unless the
 * player, the current map and the open views all allow it, caches the activity's name,
 * description, id and icon-item sprite and color in fields, and then calls OpenView. After the
 * view opens, HandleAfterOpenView reads those cached fields to fill the labels and icon, so they
 * must be set before OpenView. The go button closes every view and sends the player on by activity
 * id.
 */
using com.game.module.test;
using Proto;
using com.game.vo;
using com.game.manager;
using com.game.data;
using com.game.module.RoleReborn;
using Com.Game.Module.Copy;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.MapView;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.ZiFu;
using PCustomDataType;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module.fight.arpg;
using Com.Game.Module.Manager;
using Com.Game.Module.ActivitySystem;
using com.game.Public.UICommon;
using Com.Game.Module.Tips;
using com.game.module.GuildSiege;
using com.game.module.StarMaze;
using com.game.utils;
using Com.Game.Module.SummonBoss;
using UnityEngine;

namespace com.game.module.Experience
{
    public class ActivityOpenHintView : BaseView<ActivityOpenHintView>
    {
        private Button btn_close;

        private Button btn_go;

        private Button btn_return;

        private UILabel title_name;
        private UILabel desc;

        private UISprite icon;
        private UISprite effect_background;

        /// <summary>
        /// Filled by OpenTheView and read by SetNameAndDesc after the view opens; they keep the
        /// last shown activity until the next accepted call.
        /// </summary>
        private string ActivityName = string.Empty;
        private string ActivityDesc = string.Empty;
        private int ActivityId;
        private int IconId;
        private int color;

        public override string url
        {
            get
            {
                return "UI/Experience/ActivityOpenHintView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Looks up child widgets by their paths in the loaded asset. Close and return only close
        /// this view, while the confirm button runs OnGoClick.
        /// </summary>
        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_go = FindInChild<Button>("btn_queding");
            btn_return = FindInChild<Button>("btn_quxiao");
            title_name = FindInChild<UILabel>("item/name");
            icon = FindInChild<UISprite>("item/icon");
            effect_background = FindInChild<UISprite>("item/effect_background");
            desc = FindInChild<UILabel>("desc");

            btn_close.onClick = delegate (GameObject e)
            {
                CloseView();
            };

            btn_return.onClick = delegate (GameObject e)
            {
                CloseView();
            };
            btn_go.onClick = (OnGoClick);
        }

        /// <summary>
        /// Returns silently, leaving the view closed and the fields unchanged, if the player is
        /// below level 101, the activity is not unlocked, MapView is open or no map is loaded.
        /// </summary>
        public void OpenTheView(SysDailyActivityVo vo)
        {
            if (MeVo.instance.Level < 101)
            {
                return;
            }

            if (!OpenLevelLimitManager.CheckOpenState(vo.id))
            {
                return;
            }
            if (Singleton<MapView>.Instance.IsOpened)
            {
                return;
            }
            if (MapParser.Instance.MapVo == null)
            {
                return;
            }
            // Only map types 4, 1 and 2 show the prompt; any other map type returns without
            // opening.
            if (MapParser.Instance.MapVo.type == 4 || MapParser.Instance.MapVo.type == 1 || MapParser.Instance.MapVo.type == 2)
            {
                ActivityName = vo.name;
                ActivityDesc = vo.des_limit;
                ActivityId = vo.id;
                // vo.icon is used as an item id, so the shown sprite and frame color come from
                // that item's table entry, not from the activity itself.
                SysItemVo item = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)vo.icon);
                IconId = item.icon;
                color = item.color;
                OpenView();
            }
            else
            {
                return;
            }
        }

        protected override void HandleAfterOpenView()
        {
            SetNameAndDesc();
        }

        /// <summary>
        /// Picks a title suffix by activity id; ids 62, 178 and 181 share one suffix.
        /// </summary>
        private void SetNameAndDesc()
        {
            if (ActivityId == 62 || ActivityId == 178 || ActivityId == 181)
            {
                title_name.text = ActivityName + LanguageManager.GetWord("ActivityOpenHintView_200");
            }
            else if (ActivityId == 74)
            {
                title_name.text = ActivityName + LanguageManager.GetWord("ActivityOpenHintView_300");
                // For id 74 the title starts with the _300 suffix and switches to _400 at the
                // first boss entry whose bossState is 2. A null list keeps _300.
                if (Singleton<BossRandomMode>.Instance.List_RandomBossInfo != null)
                {
                    foreach (var item in Singleton<BossRandomMode>.Instance.List_RandomBossInfo)
                    {
                        if (item.bossState == 2)
                        {
                            title_name.text = ActivityName + LanguageManager.GetWord("ActivityOpenHintView_400");
                            break;
                        }
                    }
                }
            }
            else if (ActivityId == 287)
            {
                // For id 287 a suffix is added only while the activity is unlocked. IsActOpen is
                // checked before IsActFight, and the open case also clears isShowBaoMing.
                if (OpenLevelLimitManager.CheckOpenState(287))
                {
                    if (GuildSiegeMode.IsActOpen)
                    {
                        title_name.text = ActivityName + LanguageManager.GetWord("ActivityOpenHintView_500");
                        Singleton<GuildSiegeMode>.Instance.isShowBaoMing = false;
                    }
                    else if (GuildSiegeMode.IsActFight)
                    {
                        title_name.text = ActivityName + LanguageManager.GetWord("ActivityOpenHintView_600");
                    }
                }
            }
            else
            {
                title_name.text = ActivityName;
            }
            desc.text = ActivityDesc;
            icon.atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId((uint)IconId);
            icon.spriteName = IconId.ToString();
            // The frame sprite name is the frame name for the item color with "1" appended.
            effect_background.spriteName = UIUtils.getItemFrameNameByColor(color) + "1";
        }

        /// <summary>
        /// Every path starts by closing all views, including this one, so each branch below runs
        /// with no other screen open.
        /// </summary>
        private void OnGoClick(GameObject go)
        {
            ViewManager.CloseAllView();
            // On map type 2 the player only gets a message and is not routed anywhere.
            if (MapParser.Instance.MapVo.type == 2)
            {
                ViewManager.CloseAllView();
                MessageManager.Show(LanguageManager.GetWord("ActivityOpenHintView_100"));
                return;
            }
            // Id 158 opens StarMazeActivityView directly, id 181 goes through ExperienceMode, and
            // all other ids go to UIGuideConst.openByUIGuideID2.
            if (ActivityId == 158)
            {
                Singleton<StarMazeActivityView>.Instance.OpenView();
                return;
            }
            if (ActivityId == 181)
            {
                Singleton<ExperienceMode>.Instance.OpenExperieItem(ActivityId);
                return;
            }
            // For id 287 any pending isShowBaoMing flag is cleared before the guide entry opens.
            if (ActivityId == 287)
            {
                if (Singleton<GuildSiegeMode>.Instance.isShowBaoMing)
                {
                    Singleton<GuildSiegeMode>.Instance.isShowBaoMing = false;
                }
                UIGuideConst.openByUIGuideID2(ActivityId);
            }else
            UIGuideConst.openByUIGuideID2(ActivityId);
        }


    }
}
