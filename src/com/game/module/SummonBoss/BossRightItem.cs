/*
 * Drives one boss entry in the right-hand list of the boss-summon betting screen. The constructor
 * stores the entry's node, the sibling entries, the monster id and the current boss task.
 * InitItemData must run next: it finds the child widgets, loads the head icon and name, shows the
 * bet rate if this monster was already bet on, and hooks the click. Each click toggles the
 * selection mark, the shared selected list and the shared count in BossRandomMode, then passes the
 * count to BossRandomView. UpdateBetInfo resets the entry after a bet and also rewrites the
 * matching row in the left list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.game.manager;
using com.game.data;
using com.game.consts;
using com.game.module.test;
using Com.Game.Module.Manager;

namespace Com.Game.Module.SummonBoss
{
    public class BossRightItem
    {
        public GameObject item;              //当前跳转的节点
        private GameObject[] items;          //所有对象
        public GameObject gou;               //怪物选择标识
        public GameObject guessNum;          //倍数
        public string iconName;              //icon名字               
        public string num;                   //倍数                 
        public string bossName;              //怪物名字        

        private UISprite icon;

        private uint monsterId;

        private PCustomDataType.PRandomBoss randomBossInfo;  //当前随该任务的Boss信息
        private RightInfo rightInfo;         //右侧数据信息

        /// <summary>
        /// Copied from BossRandomMode.guessNum on each click and passed unchanged to SetMoney.
        /// </summary>
        private byte bitNum;                 //已经花费的钱
        /// <summary>
        /// Working copy of BossRandomMode.selectBossNum for one click; it is written back at the
        /// end of Selected.
        /// </summary>
        private byte bossNum;                //被选中的选项总个数

        private bool isGouShow = false;      //记录怪物选择标识显示状态

        public BossRightItem(GameObject item, GameObject[] items, uint monsterId, PCustomDataType.PRandomBoss randomBossInfo, RightInfo rightInfo)
        {
            this.item = item;
            this.items = items;
            this.monsterId = monsterId;
            this.randomBossInfo = randomBossInfo;
            this.rightInfo = rightInfo;
        }

        /// <summary>
        /// Must run after the constructor and before any click, since Selected and
        /// ChangeButtonState use the icon and gou found here.
        /// </summary>
        public void InitItemData()
        {
            SysMonsterVo monsterTabVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);

            guessNum = NGUITools.FindChild(item, "guess_num");
            guessNum.SetActive(false);

            icon = NGUITools.FindInChild<UISprite>(item, "boss_icon");

            // Falls back to a fixed default head icon id when the icon text is empty.
            if (string.IsNullOrEmpty(monsterTabVo.icon + ""))
                monsterTabVo.icon = 20001100;

            icon.atlas = Singleton<Com.Game.Module.Manager.AtlasManager>.Instance.GetAtlas("MonsterHeadAtlas");
            icon.spriteName = monsterTabVo.icon + "";
            icon.SetDimensions(68, 68);
            icon.color = new Color(1, 1, 1, 1);

            gou = NGUITools.FindChild(item, "gou");
            gou.SetActive(false);

            // The rate label is shown only when this monster is in the task's betBoss list, so
            // entries that were not bet on keep guess_num hidden.
            for (int i = 0; i < randomBossInfo.betBoss.Count; i++)
            {  
                if (randomBossInfo.betBoss[i] == monsterId)
                {
                    NGUITools.FindInChild<UILabel>(item, "guess_num/num").text = randomBossInfo.betRate.ToString();
                    guessNum.SetActive(true);
                }
            }
            NGUITools.FindInChild<UILabel>(item, "bossname").text = monsterTabVo.name;

            item.GetComponent<Button>().onClick = Selected;
        }

        private void Selected(GameObject go)
        {
            // A bet rate of 1 or more means the bet for this task is already placed, so a click
            // only shows a message and changes no selection.
            if (randomBossInfo.betRate >= 1)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("BossRightItem_100"));
                return;
            }
           
            bitNum = Singleton<BossRandomMode>.Instance.guessNum;
            bossNum = Singleton<BossRandomMode>.Instance.selectBossNum;

            // Dims the icon on every click; on a deselect ChangeButtonState restores full alpha on
            // the same sprite through the items array.
            icon.color = new Color(1, 1, 1, .5f);

            // Adds the monster to the shared selection list once; ChangeButtonState removes it
            // again if this click is a deselect.
            if (Singleton<BossRandomMode>.Instance.list_betBoss==null || !Singleton<BossRandomMode>.Instance.list_betBoss.Contains(monsterId))
            {
                Singleton<BossRandomMode>.Instance.list_betBoss.Add(monsterId);
            }
            // Each click is first counted as a selection, and ChangeButtonState subtracts 2 on a
            // deselect, so the net change is -1. Example: count 3, then a click on a marked entry
            // gives 3+1=4, then 4-2=2.
            bossNum += 1;

            ChangeButtonState(go);

            Singleton<BossRandomView>.Instance.SetMoney(bitNum, bossNum);

            Singleton<BossRandomMode>.Instance.selectBossNum = bossNum;
        }

        /// <summary>
        /// 改变boss选中状态
        /// </summary>
        private void ChangeButtonState(GameObject go)
        {
            // Finds the entry whose button is the clicked one; the click is a deselect only when
            // that entry's gou mark is already visible.
            for (int i = 0; i < items.Length; i++)
            {
                if (NGUITools.FindInChild<Button>(items[i], "bossItem(Clone)") == go.transform.GetComponent<Button>() && gou.activeSelf)
                {
                    if (Singleton<BossRandomMode>.Instance.list_betBoss.Contains(monsterId))
                    {
                        Singleton<BossRandomMode>.Instance.list_betBoss.Remove(monsterId);
                    }
                    NGUITools.FindInChild<UISprite>(items[i], "bossItem(Clone)/boss_icon").color = new Color(1, 1, 1, 1);

                    bossNum -= 2;

                    break;
                }
            }
            // The mark is flipped last, so the check above sees its state from before the click.
            gou.SetActive(!gou.activeSelf);
        }

        /// <summary>
        /// 更新投注信息
        /// </summary>
        public void UpdateBetInfo()
        {     
            // Clears the rate mark, the selection mark and the dimmed icon, then shows the rate
            // again only for monsters that were bet on.
            guessNum = NGUITools.FindChild(item, "guess_num");
            guessNum.SetActive(false);

            NGUITools.FindChild(item, "gou").SetActive(false);

            NGUITools.FindInChild<UISprite>(item, "boss_icon").color = new Color(1, 1, 1, 1);

            for (int i = 0; i < randomBossInfo.betBoss.Count; i++)
            {
                if (randomBossInfo.betBoss[i] == monsterId)
                {
                    NGUITools.FindInChild<UILabel>(item, "guess_num/num").text = randomBossInfo.betRate.ToString();
                    guessNum.SetActive(true);
                }
            }

            // Rewrites the reward and state labels of the left-list row named after the task id,
            // both in green text.
            GameObject.Find("left/ScrolView/grid/" + randomBossInfo.id + "/reward").GetComponent<UILabel>().text = ColorConst.GreenText( LanguageManager.GetWord("BossRightItem_200")+ randomBossInfo.rewardInfo);
            GameObject.Find("left/ScrolView/grid/" + randomBossInfo.id + "/state").GetComponent<UILabel>().text = ColorConst.GreenText(LanguageManager.GetWord("BossRightItem_300"));
        }
    }
}
