/*
 * Shows the history entry for the boss round currently selected in BossRandomMode. After the view
 * opens, it looks up that round in the mode's history dictionary and writes a title and a
 * multi-line summary into two labels of a scrolling panel. The summary lists the bet monsters, the
 * per-bet rate, the monster that was born, and two amounts computed from the bets through
 * getBetOkNum. The close button only calls CloseView.
 */
using System;
using System.Collections.Generic;
using com.game.manager;
using com.game.consts;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.SummonBoss;

namespace Assets.Scripts.com.game.module.SummonBoss
{
    public class BossHistoryView:BaseView<BossHistoryView>
    {
        private UILabel lbl_txt;
        private UILabel lbl_title;

        /// <summary>
        /// Taken from BossRandomMode each time the view opens; entries are matched on their id
        /// field rather than on the dictionary key.
        /// </summary>
        private Dictionary<UInt16, BOSSHistoryVo> dictHistory;
        public override string url
        {
            get
            {
                return "UI/SummonBoss/BossHistoryView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = go =>
            {
                this.CloseView();
            };
            lbl_txt = FindInChild<UILabel>("scroll/txt");
            // Cleared here so the text panel stays blank when no history entry matches the
            // selected round.
            lbl_txt.text = string.Empty;
            lbl_title = FindInChild<UILabel>("scroll/title");
        }

        protected override void HandleAfterOpenView()
        {
            dictHistory = Singleton<BossRandomMode>.Instance.dictHistory;
            if (dictHistory != null)
            {
                // Stops at the first entry whose id equals the mode's current id; if the
                // dictionary is null or nothing matches, neither label is written.
                foreach (BOSSHistoryVo bossHistory in dictHistory.Values)
                {
                    if (Singleton<BossRandomMode>.Instance.id == bossHistory.id)
                    {
                        setBetTxt(bossHistory);
                        break;
                    }
                }
            }
        }

        private void setBetTxt(BOSSHistoryVo bossHistory)
        {
            // The bracketed hex codes are NGUI color tags, and bossHistory.id fills any {0}
            // placeholder in the localized title text.
            lbl_title.text = string.Format("[8b7560]"+LanguageManager.GetWord("BossHistoryView_100")+"", bossHistory.id);
            // With no bets, the localized text for key 300 replaces the name list. The last figure
            // is bet_rateNum times the bet count minus getBetOkNum: a rate of 10 with three bets,
            // one of them on the born boss, gives 30 - 10 = 20.
            lbl_txt.text = ColorConst.Color4Text(LanguageManager.GetWord("BossHistoryView_200")+
                "[1aba00]"+(bossHistory.list_betBoss.Count > 0 ? getMonsterName(bossHistory.list_betBoss) : LanguageManager.GetWord("BossHistoryView_300"))+"[-]\n" +
                LanguageManager.GetWord("BossHistoryView_400") + bossHistory.bet_rateNum + "\n\n"+LanguageManager.GetWord("BossHistoryView_500")+
                getMonsterName(bossHistory.boren_boss) + "\n"+LanguageManager.GetWord("BossHistoryView_600")+
                getBetOkNum(bossHistory) + "\n"+LanguageManager.GetWord("BossHistoryView_700")+
                (bossHistory.bet_rateNum * bossHistory.list_betBoss.Count - getBetOkNum(bossHistory)));
        }

        /// <summary>
        /// Joins the names with "、 " between them and none after the last, so ids for A, B and C
        /// give "A、 B、 C". An empty list returns null; setBetTxt only calls this with a non-empty
        /// list.
        /// </summary>
        private string getMonsterName(List<UInt32> list_monsterId)
        {
            string name = null;
            for (int i = 0; i < list_monsterId.Count; i++)
            {
                SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(list_monsterId[i]);
                if (i != list_monsterId.Count - 1)
                {
                    name += vo.name+"、 ";
                }
                else
                {
                    name += vo.name;
                }
            }
            return name;
        }

        /// <summary>
        /// Returns an empty string when the id has no monster data, so an unknown born boss leaves
        /// a blank after its label.
        /// </summary>
        private string getMonsterName(UInt32 monsterId)
        {
            SysMonsterVo vo = BaseDataMgr.instance.GetDataById<SysMonsterVo>(monsterId);
            if (vo != null)
            {
                return vo.name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns bet_rateNum once if any bet id equals the born boss and 0 otherwise; several
        /// matching bets still count only once.
        /// </summary>
        private UInt32 getBetOkNum(BOSSHistoryVo bossHistory)
        {
            for (int i = 0; i < bossHistory.list_betBoss.Count; i++)
            {
                if (bossHistory.list_betBoss[i] == bossHistory.boren_boss)
                {
                    return bossHistory.bet_rateNum;
                }
            }
            return 0;
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        public override void CloseView()
        {
            base.CloseView();
        }
    }
}
