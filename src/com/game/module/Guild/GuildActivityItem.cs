/*
 * Drives one row of the guild activity list. Init caches the row's labels, buttons, red-dot
 * sprites and icon slot. SetInfo then fills them from a SysGuildListVo, choosing which button
 * shows and its caption from the activity id and from live state read from GuildMode and
 * GuildMonsterInvadeMode. Both buttons share one click handler, which acts on the stored
 * memberInfo rather than on which button was pressed: it opens a UI guide, requests a dice roll,
 * or walks the player to a scene point. Init must run before SetInfo, and SetInfo before any
 * click.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.data;
using Com.Game.Module.Guild;
using com.game.Public.Message;
using com.game.Public.Confirm;
using Proto;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display.controler;
using Com.Game.Module.Waiting;
using Com.Game.Module.Manager;
using com.game.Public.UICommon;
using com.game.consts;
using com.game.module.map;
using com.game.autoroad;
using Assets.Scripts.com.game.consts;

namespace Com.Game.Module.Guild
{
public class GuildActivityItem
{

    public GameObject guildMemberGameObejct;
    /// <summary>
    /// Set only by SetInfo. The click handler and SetItemIcon read it, so it stays null until
    /// SetInfo has run.
    /// </summary>
    public com.game.data.SysGuildListVo memberInfo;

    private GameObject item;
    private UILabel labName;
    private UILabel labOpen;
    private Button btnSee;
    private Button btnOpen;
    private UILabel labTime;
    private UILabel labDesc;
    private UILabel labExt;

    /// <summary>
    /// Red-dot sprites under the open and see buttons. SetInfo shows or hides them only for certain
    /// activity ids.
    /// </summary>
    private UISprite hhhd;
    private UISprite btnsee_hhhd;

    /// <summary>
    /// Stores the row root that every later lookup searches under, then resolves the child widgets
    /// and wires both buttons.
    /// </summary>
    public void Init(GameObject obj)
    {
        guildMemberGameObejct = obj;
        initView();
    }

    private void initView()
    {
        labOpen = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "open");
        labName = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "name");
        labTime = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "time");
        labDesc = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "desc");
        labExt = NGUITools.FindInChild<UILabel>(guildMemberGameObejct, "ext");
        btnSee = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_see");
        btnsee_hhhd = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "btn_see/hhhd");
        btnOpen = NGUITools.FindInChild<Button>(guildMemberGameObejct, "btn_open");
        hhhd = NGUITools.FindInChild<UISprite>(guildMemberGameObejct, "btn_open/hhhd");
        item = NGUITools.FindChild(guildMemberGameObejct, "item");

        btnSee.onClick = ButtonOnClick;
        btnOpen.onClick = ButtonOnClick;

        // Schedules the label styling through vp_Timer with zero delay instead of running it here.
        // SetInfo also applies it directly on every call, so the styling is in place whether or
        // not the timer has fired yet.
        vp_Timer.In(0, OnButtonFontSizeEvent);

    }

    /// <summary>
    /// Restyles both button labels, whether or not they are active. MakePixelPerfect runs after the
    /// font size change so the label widgets resize to the new text size.
    /// </summary>
    private void OnButtonFontSizeEvent()
    {
        btnSee.label.fontSize = 20;
        btnSee.label.effectDistance = new Vector2(1.2f, 1.2f);
        btnOpen.label.fontSize = 20;
        btnOpen.label.effectDistance = new Vector2(1.2f, 1.2f);
        btnSee.label.MakePixelPerfect();
        btnOpen.label.MakePixelPerfect();
    }

    /// <summary>
    /// Copies the plain fields first, then picks the button layout by id. Ids 7, 9, 12, 14, 8, 11,
    /// 13, 18 and 20 have their own branches, and every other id gets the open button. Id 14 also
    /// gets a red-dot pass after the branches. The order matters: the branch can overwrite labTime,
    /// which was already set from info.time.
    /// </summary>
    public void SetInfo(com.game.data.SysGuildListVo info)
    {
        this.memberInfo = info;
        labName.text = info.name;
        labDesc.text = info.desc;
        labTime.text = "[5e4641]" + info.time + "[-]";
        labOpen.text = info.lvl;
        // Hidden for every id, so that only the id 7 branch can reveal the extra line.
        NGUITools.SetActive(labExt, false);
        if (info.id == 7)
        {
            btnOpen.SetActive(true);
            btnSee.SetActive(false);
            btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_100");
            NGUITools.SetActive(labExt, true);

            GuildShakeInfoMsg_31_47 luckDiceInfo = GuildMode.Instance.LuckDiceInfo;
            // With no dice data yet, labTime keeps info.time and labExt is shown with whatever
            // text it already had.
            if(luckDiceInfo != null)
            {
                labTime.text = string.Format("[5e4641]" + LanguageManager.GetWord("GuildActivityItem_200"), ColorConst.PurpleText(luckDiceInfo.luckyNo.ToString()));
                labExt.text = string.Format("[8b7560]" + LanguageManager.GetWord("GuildView_3300"), "[5e4641]"+luckDiceInfo.count, luckDiceInfo.max + "[-]");
                // The red dot appears only while count is nonzero. For example, count 0 with max 3
                // hides it, and count 2 shows it.
                NGUITools.SetActive(hhhd, luckDiceInfo.count != 0);
            }

        }
        else if (info.id == 9 || info.id == 12 || info.id == 14)
        {
            btnOpen.SetActive(false);
            btnSee.SetActive(true);
            btnSee.label.text = LanguageManager.GetWord("GuildActivityItem_300");
        }
        else if (info.id == 8 || info.id == 11 || info.id == 13 || info.id == 18)
        {
            btnOpen.SetActive(false);
            btnSee.SetActive(false);
        }
        else if(info.id == 20)
        {
            if(GuildMonsterInvadeMode.Instance.isGuileMonsterTime)
            {
                btnOpen.SetActive(false);
                btnSee.SetActive(true);
                btnSee.label.text = LanguageManager.GetWord("GuildActivityItem_300");
                NGUITools.SetActive(btnsee_hhhd, true);
            }
            else
            {
                btnOpen.SetActive(true);
                btnSee.SetActive(false);
                btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_500");
                NGUITools.SetActive(btnsee_hhhd, false);
            }
        }
        else
        {
            btnOpen.SetActive(true);
            btnSee.SetActive(false);
            if (info.id == 6)
            {
                NGUITools.SetActive(hhhd, GuildMode.Instance.ShowQiFuRedPoint);
                btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_400");
            }
            else
            {
                btnOpen.label.text = LanguageManager.GetWord("GuildActivityItem_500");
            }
        }

        // Runs after the branch chain so it overrides any red-dot state set earlier for the see
        // button.
        if (info.id == 14)
        {
            NGUITools.SetActive(btnsee_hhhd, GuildMode.Instance.CheckAnimal() || GuildMode.Instance.isShowAnimalGoodsFeed);
        }

        SetItemIcon();
        OnButtonFontSizeEvent();
        // Zero padding makes the names compare in reorder order as strings. For example, reorder 3
        // with id 7 gives "0003_7", which sorts before "0012_9", whereas "3_7" would sort after
        // "12_9".
        guildMemberGameObejct.name = memberInfo.reorder.ToString().PadLeft(4, '0') + "_" + memberInfo.id;
        guildMemberGameObejct.SetActive(true);
    }

    /// <summary>
    /// Chooses between two icon modes. A positive goods id uses an ItemContainer; otherwise the
    /// icon comes from the CommonIcon atlas.
    /// </summary>
    private void SetItemIcon()
    {
        if (memberInfo.goods > 0)
        {
            ItemContainer goodReoper = item.GetComponent<ItemContainer>();
            // The container is added and initialised only once per row. A reused row keeps it and
            // only receives new goods.
            if (goodReoper == null)
            {
                goodReoper = item.AddComponent<ItemContainer>();
                goodReoper.initContainer();
            }
            goodReoper.setGoods((uint)memberInfo.goods, 0);
            goodReoper.updateGoodsSprite(true);
        }
        else
        {
            if (item.GetComponent<ItemContainer>() != null)
            {
                NGUITools.RemoveComponent<ItemContainer>(item);
            }
            UISprite icon = NGUITools.FindInChild<UISprite>(item, "icon");
            icon.atlas = AtlasManager.Instance.GetAtlas("CommonIcon");
            icon.spriteName = memberInfo.icon[0].ToString();
            UISprite pzk = NGUITools.FindInChild<UISprite>(item, "pzk");
            pzk.spriteName = UIUtils.getItemFrameNameByColor(memberInfo.icon[1]);
            UISprite bg = NGUITools.FindInChild<UISprite>(item, "effect_background");
            bg.spriteName = UIUtils.getItemFrameNameByColor(memberInfo.icon[1]) + "1";
        }
    }

    /// <summary>
    /// A positive direction takes priority over every id check. Ids 7, 12 and 14 act only when
    /// direction is not positive, and any other id with no direction does nothing.
    /// </summary>
    private void ButtonOnClick(GameObject go)
    {
        if (memberInfo.direction > 0)
        {
            if (memberInfo.id == 20)
            {
                // Id 20 needs guild level 2 or more. Below that, a message is shown and nothing
                // opens. At level 2 or more, it enters scene 42000 while the monster flag is set
                // and otherwise opens the guide.
                GuildBasicInfoMsg_31_6 guild = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);
                if (guild.info.lvl < 2)
                {
                    MessageManager.Show(LanguageManager.GetWord("GuildActivityItem_700"));
                    return;
                }
                if (GuildMonsterInvadeMode.Instance.isGuileMonsterTime)
                {
                    MapMode.Instance.changeScene(42000, false);
                }
                else
                {
                    Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(memberInfo.direction);
                }
            }
            else
            {
                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(memberInfo.direction);
            }
        }
        else if (memberInfo.id == 7)
        {
            GuildShakeInfoMsg_31_47 luckDiceInfo = GuildMode.Instance.LuckDiceInfo;
            // A roll is sent only if dice data exists and count is above zero. WaitingView opens
            // after the request.
            if (luckDiceInfo != null && luckDiceInfo.count > 0)
            {
                GuildMode.Instance.GetLuckDice();
                WaitingView.Instance.OpenView();
            }
            else
            {
                MessageManager.ShowError(LanguageManager.GetWord("GuildActivityItem_600"));
            }
        }
        else if (memberInfo.id == 12)
        {
            // Already on map 42000, the guild view closes before pathing starts. Otherwise the
            // move is deferred to the scene-change callback.
            if (MeVo.instance.mapId == 42000)
            {
                GuildView.Instance.CloseView();
                AutoRoad.intance.moveTo(new RunPathVo(42000, 0f, 0f, "100134", "n", 1), null, false);
            }
            else
            {
                MapMode.Instance.changeScene(42000, false, 0f, 0f, 0, delegate ()
                {
                    // The map id is checked again in the callback, so pathing starts only if the
                    // player actually arrived in 42000.
                    if (MeVo.instance.mapId == 42000)
                    {
                        AutoRoad.intance.moveTo(new RunPathVo(42000, 0f, 0f, "100134", "n", 1), null, false);
                    }
                });
            }
        }
        else if(memberInfo.id == 14)
        {
            GuildBasicInfoMsg_31_6 guild = GuildMode.Instance.GetGuildItem(MeVo.instance.guildId);
            if (guild.info.lvl >= 2)//等级2以上才有动物园
            {
                if (MeVo.instance.mapId == 42000)
                {
                    GuildView.Instance.CloseView();
                    // On arrival at the path's end, moveTo calls OpenAnimalView. The same call is
                    // repeated in the scene-change callback below.
                    AutoRoad.intance.moveTo(new RunPathVo(42000, 18f, 29f, "0", "n", 4), OpenAnimalView, false);
                }
                else
                {
                    MapMode.Instance.changeScene(42000, false, 0f, 0f, 0, delegate ()
                    {
                        if (MeVo.instance.mapId == 42000)
                        {
                            AutoRoad.intance.moveTo(new RunPathVo(42000, 18f, 29f, "0", "n", 4), OpenAnimalView, false);
                        }
                    });
                }
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildActivityItem_800"));
            }
        }


    }

    /// <summary>
    /// The optional BaseControler parameter lets this method serve directly as moveTo's arrival
    /// callback. The argument is ignored.
    /// </summary>
    public void OpenAnimalView(BaseControler it = null)
    {
        GuildAnimalView.Instance.OpenView();
    }

}
}
