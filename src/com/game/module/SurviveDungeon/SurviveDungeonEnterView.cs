/*
 * Entry panel for the survival dungeon, showing best time, entries left, rules and a rank list. On
 * open it hides itself, asks the server for info and rank, and fills in the rules. It listens to
 * SurviveDungeonMode: code 0 refreshes the labels, and code 1 shows the panel and rebuilds the
 * rank rows. The enter button goes straight to the dungeon scene while a free entry remains, and
 * otherwise asks the player to confirm a diamond price first.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.module.map;
using com.game.module.SurviveDungeon;
using com.game.module.test;
using com.game.Public.Message;
using Proto;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
namespace com.game.module.SurviveDungeon
{
    class SurviveDungeonEnterView : BaseView<SurviveDungeonEnterView>
    {
        UIGrid grids;
        UILabel labelTips;
        UILabel labelBestTime;
        UILabel labelTimesLeft;

        GameObject goTemplate;

        public override string url
        {
            get
            {
                return "UI/SurviveDungeon/SurviveDungeonEnterView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override int panelID
        {
            get
            {
                return 220;
            }
        }


        protected override void Init()
        {
            base.Init();

            grids = FindInChild<UIGrid>("scrollView/grids");
            labelTips = FindInChild<UILabel>("tips");
            labelBestTime = FindInChild<UILabel>("bestTime");
            labelTimesLeft = FindInChild<UILabel>("timesLeft");

            // Row 0, already in the grid, is the template for extra rank rows and is also reused
            // as the first row.
            goTemplate = FindChild("scrollView/grids/0");

            FindInChild<Button>("btn_close").onClick = (GameObject o) =>
            {
                CloseView();
            };

            FindInChild<Button>("btnEnter").onClick = onEnter;
        }

        void onEnter(GameObject go)
        {
            
            if (Singleton<SurviveDungeonMode>.Instance.HasFreeCount())
            {
                Singleton<MapMode>.Instance.changeScene(97102, true);
            }
            else
            {
                SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4775);
                int lastIndex = vo.diam.Length - 1;
                // The price is taken from the diam array, indexed by paid entries so far and
                // capped at its last element. Example: 3 prices and 3 free entries give index 1
                // after 4 entries and index 2 after 9.
                int index = (int)System.Math.Min(lastIndex, Singleton<SurviveDungeonMode>.Instance.EnterTimes - Singleton<SurviveDungeonMode>.Instance.TimesFree);

                ConfirmMgr.Instance.ShowCommonAlert(string.Format(LanguageManager.GetWord("SurviveDungeonEnterView_100"), vo.diam[index]), "OK_CANCEL", () =>
                {
                    // The scene changes only if the player confirms.
                    Singleton<MapMode>.Instance.changeScene(97102, true);
                });
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // The panel stays hidden until the rank reply arrives, when DataUpdated with code 1
            // shows it again.
            gameObject.SetActive(false);

            Singleton<SurviveDungeonControl>.Instance.GetInfo();
            Singleton<SurviveDungeonControl>.Instance.GetRank();

            setRule();
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();

            Singleton<SurviveDungeonMode>.Instance.dataUpdated += DataUpdated;
        }


        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();

            // Removes the handler added in RegisterUpdateHandler, so a closed view no longer
            // receives mode updates.
            Singleton<SurviveDungeonMode>.Instance.dataUpdated -= DataUpdated;
        }


        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            // Updates from other senders are ignored.
            if (sender == Singleton<SurviveDungeonMode>.Instance)
            {
                if (code == 0)
                {
                    updateInfo();
                }
                else if (code == 1)
                {
                    gameObject.SetActive(true);
                    updateRank(Singleton<SurviveDungeonMode>.Instance.ListRank);
                }
            }
        }


        void updateRank(List<PCustomDataType.PDungeonLiveRank> list)
        {
            int childCount = grids.transform.childCount;
            int listCount = list.Count;

            // Walks up to the larger of row count and list length: extra entries get new rows
            // cloned from the template, extra rows are hidden, and the rest are refilled. Example:
            // 3 rows and 5 entries clone rows 3 and 4; 5 rows and 2 entries hide rows 2 to 4.
            for(int i = 0, max = System.Math.Max(childCount, listCount); i < max; i++)
            {
                if(i >= childCount)
                {
                    GameObject go = NGUITools.AddChild(grids.gameObject, goTemplate);

                    setInfo(go, list[i], i);
                }
                else if(i >= listCount)
                {
                    grids.transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    setInfo(grids.transform.GetChild(i).gameObject, list[i], i);
                }
            }

            // Lays the grid out again after rows were added or hidden.
            grids.Reposition();
        }

        void setInfo(GameObject go, PCustomDataType.PDungeonLiveRank vo, int index)
        {
            // Alternates backgrounds: even indexes use liebiaodi1 and odd ones use liebiaodi2.
            go.GetComponent<UISprite>().spriteName = "liebiaodi" + (index % 2 + 1);

            NGUITools.FindInChild<UILabel>(go, "rank").text = vo.pos.ToString();
            NGUITools.FindInChild<UILabel>(go, "name").text = vo.name;
            NGUITools.FindInChild<UILabel>(go, "time").text = vo.record + "s";
        }

        void updateInfo()
        {
            labelBestTime.text = Singleton<SurviveDungeonMode>.Instance.BestTime + "s";

            // Free entries left, clamped at 0: 3 free and 1 used gives 2, and 3 free and 5 used
            // gives 0.
            int times = System.Math.Max((int)(Singleton<SurviveDungeonMode>.Instance.TimesFree - Singleton<SurviveDungeonMode>.Instance.EnterTimes), 0);

            labelTimesLeft.text = times.ToString();
        }


        void setRule()
        {
            // The rules text is looked up in the guide limit table by this panel's id, 220.
            SysGuideLimitVo vo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)panelID);

            labelTips.text = vo.rules;
        }
    }
}
