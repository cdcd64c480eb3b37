/*
 * Battle overlay listing up to four team members with their damage in a team copy. It is opened
 * through TryOpen only on a team copy map. On open and on TeamCopyMode update code 5, the rows are
 * filled from damageList. When a teammate is a robot, Update also rebuilds the rows from
 * ListDamages once per second, sorted by total damage.
 */
using UnityEngine;
using com.game.module.test;
using System;
using System.Collections.Generic;
using com.game.module.battle;
using com.game.module.fight.arpg;
using com.game.vo;
using PCustomDataType;
using com.game.data;
namespace Com.Game.Module.TeamCopy
{
    public class TeamCopyTipsView : BaseView<TeamCopyTipsView>, BattleViewNode
    {
        private UISprite TipsBg;
        /// <summary>
        /// Four name and damage label pairs; index i maps to the nodes under "list/" + (i + 1).
        /// </summary>
        UILabel[] labTopList;
        UILabel[] labDamageList;
        /// <summary>
        /// Time.time when the next robot refresh is due; reset to 0 on open so the first Update
        /// refreshes at once.
        /// </summary>
        float changeTime;
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        protected override void Init()
        {
            TipsBg = FindInChild<UISprite>("my/time_");
            TipsBg.SetDimensions(252, 30);

            labTopList = new UILabel[4];
            labDamageList = new UILabel[4];
            for (int i = 0; i < 4;++i )
            {
                labTopList[i] = FindInChild<UILabel>("list/" + (i + 1) + "/name");
                labTopList[i].text = null;
                labDamageList[i] = FindInChild<UILabel>("list/" + (i + 1) + "/num");
                labDamageList[i].text = null;
            }
        }

        protected override void HandleAfterOpenView()
        {
            changeTime = 0;
            
            UpdateDamageList();
            
        }

        public override void RegisterUpdateHandler()
        {

            Singleton<TeamCopyMode>.Instance.dataUpdated += UpdateTeamcopyHandler;
        }

        public override void CancelUpdateHandler()
        {

            Singleton<TeamCopyMode>.Instance.dataUpdated -= UpdateTeamcopyHandler;
        }

        private void UpdateTeamcopyHandler(object sender, int code)
        {
            switch (code)
            {
                case 5:
                    {
                        UpdateDamageList();
                    }
                    break;
            }
        }

        /// <summary>
        /// Rows past the end of damageList are cleared, so a shorter list leaves no stale entries.
        /// </summary>
        private void UpdateDamageList()
        {
            for (int i = 0; i < 4; i++)
            {
                if (i < TeamCopyMode.Instance.damageList.Count)
                {
                    PMemberDamage mem = TeamCopyMode.Instance.damageList[i];
                    labTopList[i].text = mem.name;
                    labDamageList[i].text = mem.damage.ToString();
                }
                else
                {
                    labTopList[i].text = null;
                    labDamageList[i].text = null;
                }
            }
        }

        public override void Update()
        {
            
            if (Time.time > changeTime)
            {
                //机器人做账.
                if (TeamCopyMode.Instance.IsTeammateRobot())
                {
                    List<CacheDamageVo> vars = TeamCopyMode.Instance.ListDamages;
                    if (vars.Count != 0)
                    {
                        // Sorts the shared list in place, descending by DamageAll through the
                        // negated CompareTo. Example: 500 and 1200 become 1200 and 500.
                        vars.Sort((CacheDamageVo a, CacheDamageVo b) =>
                        {
                            return -a.DamageAll.CompareTo(b.DamageAll);
                        });

                        // i is the label row and ij the index into vars; myNum counts entries
                        // carrying the player's own name.
                        int myNum = 0;
                        int ij = 0;
                        for (int i = 0; ij < vars.Count; i++)					
                        {
                            if (i >= 4)
                                break;

                            // ij runs ahead of i when the player's own name appears more than
                            // once. From the second match on, that entry is skipped and the next
                            // one is shown. The loop stops once ij reaches the end of vars.
                            CacheDamageVo v = vars[ij];
                            if (vars[ij].Name == MeVo.instance.Name)
                            {
                                myNum++;
								if(myNum > 1)
								{
									if(vars[ij] != null)
									{
										ij +=1;
										if (ij >= vars.Count)
											break;
										v = vars[ij];
									}
								}							
                            }

                            // An entry with DamageReal of 0 or less leaves the row's previous
                            // text, as do rows the loop never reaches.
                            if (v.DamageReal > 0)
                            {
                                labTopList[i].text = v.Name;
                                labDamageList[i].text = v.DamageReal + "";
                            }
							ij +=1;
                        }
                    }
                }
                changeTime = Time.time + 1;
            }
        }

        /// <summary>
        /// Returns whether the overlay opened. On other maps it closes itself so that it does not
        /// stay on screen.
        /// </summary>
        public bool TryOpen(BattleView battle)
        {
            if (TeamCopyMode.Instance.IsTeamCopyMap())
            {
                battle.OpenTopView(); 
                OpenView();
                ChangeCamaraTORView.Instance.OpenView();
                return true;
            }
            else
            {
                CloseView();
                return false;
            }
        }
    }
}
