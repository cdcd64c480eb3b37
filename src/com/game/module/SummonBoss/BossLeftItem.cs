/*
 * Fills one row of the boss round list from a PRandomBoss record and ties the row's toggle to the
 * shared BossRandomMode selection. InitItemData builds the number, spawn time, reward and state
 * texts and writes them to the row's four labels. When the row is the selected one, it asks the
 * mode for that round's data and its right-side info. Selecting a row later sets the mode's id and
 * repeats the same two requests.
 */
using System;
using com.game.manager;
using com.game.data;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
namespace Com.Game.Module.SummonBoss
{
    public class BossLeftItem
    {
        private GameObject item;
        private UInt16 num;
        private string time;
        private string reward;
        private string state;

        private PRandomBoss p_ranboss;

        public BossLeftItem(GameObject item, PRandomBoss p_ranboss)
        {
            this.item = item;
            this.p_ranboss = p_ranboss;
        }

        public void InitItemData(bool isAutoUpdate)
        {
            num = p_ranboss.id;

            // Uses two-digit zero padding, so bornHour 9 and bornMin 5 give "09:05", followed by a
            // localized suffix.
            time = string.Format("{0:D2}", p_ranboss.bornHour) + ":" + string.Format("{0:D2}", p_ranboss.bornMin) +LanguageManager.GetWord("BossLeftItem_100");

            // Outside state 1, a born boss id above zero shows that monster's name; otherwise the
            // reward info text is shown.
            if (p_ranboss.bossState != 1 && p_ranboss.bornBoss > 0)
            {
                SysMonsterVo bossVo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(p_ranboss.bornBoss);
                reward = "[8b7560]BOSS: [-][5e4641]" + bossVo.name + "[-]";
            }
            else
            {
                reward = "[8b7560]"+LanguageManager.GetWord("BossLeftItem_200")+"[-][5e4641]" + p_ranboss.rewardInfo + "[-]";
            }

            switch (p_ranboss.bossState)
            {
                case 1:
                    if (p_ranboss.betRate == 0)
                    {
                        state = "[1aba00]"+LanguageManager.GetWord("BossLeftItem_300")+"[-]";
                    }
                    else
                    {
                        state = "[1aba00]"+LanguageManager.GetWord("BossLeftItem_400")+"[-]";
                        // In state 1 with a nonzero bet rate, the reward text is rebuilt with a
                        // different localized prefix, replacing the one chosen above.
                        reward = "[8b7560]"+LanguageManager.GetWord("BossLeftItem_500")+"[-][5e4641]" + p_ranboss.rewardInfo + "[-]";
                    }
                    break;

                case 2:
                    state = "[ee0001]"+LanguageManager.GetWord("BossLeftItem_600")+"[-]";
                    break;

                default:
                    state = "[ee0001]"+LanguageManager.GetWord("BossLeftItem_700")+"[-]";
                    break;
            }

            NGUITools.FindInChild<UILabel>(item, "num").text = num.ToString();
            NGUITools.FindInChild<UILabel>(item, "time").text = time;
            NGUITools.FindInChild<UILabel>(item, "reward").text = reward;
            NGUITools.FindInChild<UILabel>(item, "state").text = state;

            // This branch requests the round's data without setting the mode's id.
            if (num == Singleton<BossRandomMode>.Instance.SelectedBossId())
            {
                item.GetComponent<UIToggle>().value = true;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }

            // Attached after the toggle value is set above, so that assignment does not call this
            // item's handler.
            item.GetComponent<UIToggle>().onStateChange = CheckBoxStateChange;

            // Only with isAutoUpdate does an already-on toggle also write num into the mode's id
            // before requesting.
            if (item.GetComponent<UIToggle>().value && isAutoUpdate)
            {
                Singleton<BossRandomMode>.Instance.id = num;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
        }

        private void CheckBoxStateChange(bool state)
        {
            // Turning the toggle off does nothing; only the newly selected row updates the mode.
            if (state)
            {
                Singleton<BossRandomMode>.Instance.id = num;
                Singleton<BossRandomMode>.Instance.GetRandomBossData(num);
                Singleton<BossRandomMode>.Instance.RequestRightInfo(num);
            }
        }

        public void updateBetInfo()
        {

        }
    }
}
