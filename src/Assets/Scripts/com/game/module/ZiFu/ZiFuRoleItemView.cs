/*
 * Wraps one player card used in the ZiFu attack list and logs. The constructor finds its widgets
 * and adds three reward slots and four pet slots, and updateView fills them from a PZifuAttack.
 * The fight button checks the remaining attacks before opening the team setup view. The card type
 * picks the button and notice texts, and a card with no rewards shows the cannot-attack panel
 * instead of the bottom bar.
 */
using UnityEngine;
using System.Collections.Generic;
using PCustomDataType;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using Com.Game.Module.Manager;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuRoleItemView
    {
        public GameObject gameObject;
        GameObject bottomGo;
        GameObject cannotAttackGo;
        UILabel txtName;
        UILabel txtGuild;
        UILabel txtPetFightVlue;
        UILabel txtCanotAttack;
        UISprite head;
        public Button btnFight;

        List<ItemContainer> items;
        List<TrumpContainer> pets;

        /// <summary>
        /// Card layout; updateView keeps it unless it is given a type other than none.
        /// </summary>
        ZifuRoleItemType viewType;
        PZifuAttack data;

        public ZiFuRoleItemView(GameObject go, ZifuRoleItemType type)
        {
            viewType = type;
            items = new List<ItemContainer>();
            pets = new List<TrumpContainer>();
            gameObject = go;
            init();
        }

        public void init()
        {
            bottomGo = NGUITools.FindChild(gameObject, "bottom");
            cannotAttackGo = NGUITools.FindChild(gameObject, "canotAttack");
            btnFight = NGUITools.FindInChild<Button>(gameObject, "bottom/btn_fight");
            txtName = NGUITools.FindInChild<UILabel>(gameObject, "name");
            this.txtCanotAttack = NGUITools.FindInChild<UILabel>(gameObject, "canotAttack/txt1");
            txtGuild = NGUITools.FindInChild<UILabel>(gameObject, "guild");
            txtPetFightVlue = NGUITools.FindInChild<UILabel>(gameObject, "petFightValue/txt");
            head = NGUITools.FindInChild<UISprite>(gameObject, "head");
            head.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");

            // Slots are found by the child names 1 to 3 and 1 to 4, so the prefab needs those
            // children. These counts also limit how many rewards and pets are shown.
            for (int i = 1; i <= 3; i++)
            {
                items.Add(NGUITools.FindChild(gameObject, "bottom/items/" + i).AddComponent<ItemContainer>().initContainer());
            }
            for (int i = 1; i <= 4; i++)
            {
                this.pets.Add(NGUITools.FindChild(gameObject, "pets/" + i).AddComponent<TrumpContainer>().initContainer(0.5f));
            }
            this.btnFight.onClick = this.onFightClick;
        }

        public void updateView(PZifuAttack _data, ZifuRoleItemType type = ZifuRoleItemType.none)
        {
            this.gameObject.SetActive(true);
            this.data = _data;
            // Passing none keeps the layout from the constructor or from an earlier call.
            if (type != ZifuRoleItemType.none)
            {
                this.viewType = type;
            }
            changeViewByType();

            this.txtName.text = this.data.name;
            Singleton<global::com.game.module.RoleReborn.RoleRebornControl>.Instance.setLvView(this.data.lvl, this.gameObject, "[5e4641]");
            this.txtGuild.text = string.Format("[00EBFF]{0}[-]", LanguageManager.GetWord("ZiFuRoleItemView_900") + this.data.zifuLvl);
            this.head.spriteName = Singleton<Com.Game.Module.Role.RoleMode>.Instance.GetPlayerHeadSpriteName(this.data.job);
            // Rewards decide the layout: any reward shows the bottom bar with the fight button,
            // and none shows the cannot-attack notice.
            this.bottomGo.SetActive(this.data.reward.Count > 0);
            this.cannotAttackGo.SetActive(this.data.reward.Count <= 0);

            // Rewards beyond the third are not shown; spare slots are cleared and hidden.
            for (int i = 0; i < this.items.Count; i++)
            {
                if (i < this.data.reward.Count)
                {
                    items[i].SetActive(true);
                    items[i].setGoods(this.data.reward[i].id, 0, true);
                    items[i].SetBind(this.data.reward[i].bind);
                    items[i].updateGoodsSprite(true);
                    items[i].setItemCount(this.data.reward[i].count);
                }
                else
                {
                    items[i].Clear();
                    items[i].SetActive(false);
                }
            }

            // The fight value sums the snapshot fightPoint of the shown pets only, so pets beyond
            // the fourth are not counted; for example, 3000 and 2500 give 5500.
            ulong fightPoint = 0;
            for (int i = 0; i < this.pets.Count; i++)
            {
                if (i < this.data.trumpList.Count)
                {
                    this.pets[i].setTrumpVO(Com.Game.Module.Trump.TrumpLogic.CreateTrumpVo(this.data.trumpList[i].petSnapshot));
                    this.pets[i].setTipsData(this.data.trumpList[i]);
                    // The pixel-perfect resize is applied only when the child sprite exists.
                    if (this.pets[i].FindInChild<UISprite>("icon") != null)
                    {
                        this.pets[i].FindInChild<UISprite>("icon").MakePixelPerfect();
                    }
                    if (this.pets[i].FindInChild<UISprite>("effect_background") != null)
                    {
                        this.pets[i].FindInChild<UISprite>("effect_background").MakePixelPerfect();
                    }
                    //在自符日志界面 隐藏掉等级
                    if (Singleton<ZiFuLogView>.Instance.IsOpened && this.pets[i].FindChild("lv") != null)
                    {
                        this.pets[i].FindChild("lv").SetActive(false);
                    }
                    fightPoint += this.data.trumpList[i].petSnapshot.fightPoint;
                }
                else
                {
                    // Empty slots get a null trump, and their background atlas is cleared so no
                    // frame remains.
                    this.pets[i].setTrumpVO(null);
                    if (this.pets[i].FindInChild<UISprite>("effect_background") != null)
                    {
                        this.pets[i].FindInChild<UISprite>("effect_background").atlas = null;
                    }
                }
            }

            this.txtPetFightVlue.text = string.Format(LanguageManager.GetWord("ZiFuRoleItemView_200"), fightPoint);
        }
        /// <summary>
        /// 作用:挑战点击
        /// </summary>
        /// <param name="go"></param>
        void onFightClick(GameObject go)
        {
            // An attackMax of zero skips the check, so no limit applies. Otherwise the remaining
            // count is attackMax minus attackNum; for example, 5 - 5 = 0 shows the message and
            // stops.
            if (Singleton<ZiFuMode>.Instance.zifuAttackInfo.attackMax > 0)
            {
                if (Singleton<ZiFuMode>.Instance.zifuAttackInfo.attackMax - Singleton<ZiFuMode>.Instance.zifuAttackInfo.attackNum <= 0)
                {
                    global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("ZiFuRoleItemView_300"));
                    return;
                }
            }

            // The enemy is stored before the view opens, so the attack request sent after the team
            // save targets this card's player.
            Singleton<ZiFuMode>.Instance.NowSelectEnemyId = this.data.roleId;
            Singleton<ZiFuTeamSetView>.Instance.OpenView(ZiFuLogType.attack, 2);
        }

        private void choiceTrumpBack()
        {
            List<PTrumpSet> temp_list = Singleton<LingBaoGroupMode>.Instance.GetGroupPTrumpSetList(TRUMP_GROUP_TYPE.ZiFuAttack);
        }

        void changeViewByType()
        {
            // none and attack share the attack label. txtCanotAttack is set only for the log
            // types, so attack cards keep the notice text the prefab already has.
            switch (this.viewType)
            {
                case ZifuRoleItemType.none:
                case ZifuRoleItemType.attack:
                    this.btnFight.label.text = LanguageManager.GetWord("ZiFuRoleItemView_400");
                    break;
                case ZifuRoleItemType.attackLog:
                    this.txtCanotAttack.text = LanguageManager.GetWord("ZiFuRoleItemView_500");
                    this.btnFight.label.text = LanguageManager.GetWord("ZiFuRoleItemView_600");
                    break;
                case ZifuRoleItemType.defenseLog:
                    this.txtCanotAttack.text = LanguageManager.GetWord("ZiFuRoleItemView_700");
                    this.btnFight.label.text = LanguageManager.GetWord("ZiFuRoleItemView_800");
                    break;
            }
        }

        public void destroy()
        {
            // Drops references only; the GameObject and the components added to it stay in place.
            this.items = null;
            this.pets = null;
            this.data = null;
        }
    }
}
