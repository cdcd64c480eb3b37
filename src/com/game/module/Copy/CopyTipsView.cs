/*
 * Shows up to three staged tip panels during a timed dungeon map, with a countdown or a progress
 * message in each. Timing comes from MapMode.EndTimestamp minus the server timestamp: mapTime
 * holds the seconds left when timing starts, time holds the seconds left now, and mapTime - time
 * is the elapsed time. Show or OpenView leads to HandleAfterOpenView, which resets the panels,
 * picks the map type and runs the first stage tween. Update then runs a per-type method about once
 * a second, and that method moves the stage from 1 to 2 to 3 as thresholds are crossed. vp_Timer
 * callbacks reveal each panel's "30059" child and hide the panel before it, and the MapMode and
 * DailyDungeonMode events refresh the timing and the gold-map progress.
 */
using Com.Game.Utils;
using com.game.module.test;
using UnityEngine;
using com.game.module.DungeonEnter;
using com.game.Public.Message;
using System;
using com.game.module.map;
using Assets.Scripts.com.game.module.DungeonEnter;
using com.game.module.SystemData;
using com.game;
using com.game.utils;

namespace Com.Game.Module.Copy
{
    public class CopyTipsView : BaseView<CopyTipsView>
    {
        #region 成员变量

        /// <summary>
        /// Panel roots for stages 1 to 3, found in Init; each one also carries the matching label
        /// and alpha and position tweens below.
        /// </summary>
        private GameObject one;
        private GameObject two;
        private GameObject three;
        private UILabel oneLabel;
        private UILabel twoLabel;
        private UILabel threeLabel;
        /// <summary>
        /// Seconds left until MapMode.EndTimestamp. UpdateFuben and UpdateMaterial recompute it on
        /// every tick, and Update closes the view once it is zero or less.
        /// </summary>
        public float time = 0;
        /// <summary>
        /// Current stage, 1 to 3. HandleBeforeCloseView sets it to 0, which stops the per-tick
        /// label writes because they all check currentIndex != 0.
        /// </summary>
        private int currentIndex = 1;
        private TweenAlpha oneAlpha;
        private TweenAlpha twoAlpha;
        private TweenAlpha threeAlpha;
        /// <summary>
        /// Alpha tween of the panel being replaced. HideEventCopyTipsView deactivates its
        /// GameObject 0.5 s after a stage change.
        /// </summary>
        private TweenAlpha CurrentAlpha;
        private TweenPosition onePos;
        private TweenPosition twoPos;
        private TweenPosition threePos;
        private GameObject preGo;
        /// <summary>
        /// Panel of the current stage. ShowEventCopyTipsView looks up its "30059" child, so it must
        /// be set before that timer fires.
        /// </summary>
        private GameObject currentGo;
        private UILabel currentLabel;

        /// <summary>
        /// Gates the per-tick label refresh. Stage tweens clear it and ShowEventCopyTipsView sets
        /// it, so on time-based maps the countdown text starts only after the 5 s reveal.
        /// </summary>
        private bool isShowtime = false;
        /// <summary>
        /// Time.time value before which Update does nothing, which limits the work to about once a
        /// second.
        /// </summary>
        private float nextTime;
        /// <summary>
        /// Stage thresholds in elapsed seconds, parsed from the map's evaluation string. Index 0
        /// ends stage 1 and index 1 ends stage 2.
        /// </summary>
        private int[] timeList;
        /// <summary>
        /// Seconds left when timing started, so mapTime - time is the seconds elapsed since then.
        /// </summary>
        public int mapTime = 0;

        /// <summary>
        /// 当前地图类型
        /// </summary>
        private mapTYpe currentMapType = mapTYpe.fuben;
        /// <summary>
        /// One-shot flags so the stage 2 and stage 3 transitions run only once per open.
        /// HandleAfterOpenView resets both to true.
        /// </summary>
        private bool isShowTweenNew2 = true;
        private bool isShowTweenNew3 = true;
        /// <summary>
        /// Zero-padded minute and second text for countdowns. For example, 75 seconds left gives
        /// min 1, sec 15, which becomes "01" and "15".
        /// </summary>
        private string minstr = string.Empty;
        private string secstr = string.Empty;
        private string str = string.Empty;
        private int min;
        private int sec;

        /// <summary>
        /// Latest progress record from DailyDungeonMode event code 1. Only UpdateGold reads it.
        /// </summary>
        private DailyDungeonProcessVo dailyVo;

        #endregion

        #region 属性

        /// <summary>
        /// Asset bundle path, draw layer and close behaviour that BaseView uses to load and manage
        /// this view.
        /// </summary>
        public override string url { get { return "UI/Copy/CopyTipsView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }
        public override bool isDestroy { get { return true; } }
        public override bool IsCloseCantrol { get { return false; } }

        #endregion



        #region 成员方法

        protected override void Init()
        {
            // Caches the panels, labels and tweens by child path. The paths must match the prefab,
            // or the later calls on these fields will fail.
            one = FindChild("anch1/1");
            two = FindChild("anch2/2");
            three = FindChild("anch3/3");
            oneLabel = this.FindInChild<UILabel>("anch1/1/Label");
            twoLabel = this.FindInChild<UILabel>("anch2/2/Label");
            threeLabel = this.FindInChild<UILabel>("anch3/3/Label");

            oneAlpha = this.FindInChild<TweenAlpha>("anch1/1");
            twoAlpha = this.FindInChild<TweenAlpha>("anch2/2");
            threeAlpha = this.FindInChild<TweenAlpha>("anch3/3");
            onePos = this.FindInChild<TweenPosition>("anch1/1");
            twoPos = this.FindInChild<TweenPosition>("anch2/2");
            threePos = this.FindInChild<TweenPosition>("anch3/3");

        }

        /// <summary>
        /// Stores the starting stage and the remaining time. time is truncated to whole seconds for
        /// mapTime, and HandleAfterOpenView assigns both fields again.
        /// </summary>
        public void Show(int index, float time)
        {
            // Clearing isShowtime makes the first panel show its header text until the delayed
            // reveal.
            this.time = time;
            mapTime = (int)time;
            isShowtime = false;
            currentIndex = index;

            OpenView();
        }

        /// <summary>
        /// Runs each time the view opens. It recomputes the timing, hides all three panels, rewinds
        /// their alpha tweens with PlayReverse, parses the thresholds and then runs the stage tween
        /// that fits the map type.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            //添加到中间面板
            gameObject.GetComponent<UIPanel>().depth = 1000;

            // Both values come from the same difference, so elapsed time (mapTime - time) starts
            // at zero here.
            mapTime = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;

            // If the map has already ended, the view is only deactivated here. DataUpdates can
            // turn it back on when MapMode reports code 2.
            if (time <= 0)
            {
                gameObject.SetActive(false);
            }


            // Clears the stage references from a previous open so that no stale panel is faded or
            // revealed.
            CurrentAlpha = null;
            currentGo = null;
            currentLabel = null;

            isShowTweenNew2 = true;
            isShowTweenNew3 = true;
            one.SetActive(false);
            two.SetActive(false);
            three.SetActive(false);
            oneAlpha.PlayReverse();
            twoAlpha.PlayReverse();
            threeAlpha.PlayReverse();

            // timeList keeps its old value when evaluation is null. UpdateFuben and UpdateMaterial
            // read indexes 0 and 1, so they need at least two values there.
            if (MapParser.Instance.MapVo.evaluation != null)
            {
                timeList = com.game.utils.StringUtils.GetStringToInt(MapParser.Instance.MapVo.evaluation);
            }
            // Exp maps use the single-panel showTween2, and gold maps use ShowTween1, which is
            // driven by daily progress. Material, team and normal maps share ShowTween, but Update
            // gives normal maps UpdateFuben and the others UpdateMaterial.
            if (MapParser.Instance.IsExpCopy)
            {
                currentMapType = mapTYpe.exp;
                showTween2();
            }
            else if (MapParser.Instance.IsGoldCopy)
            {
                currentMapType = mapTYpe.gold;
                ShowTween1();
            }
            else if (MapParser.Instance.IsMaterialCopy)
            {
                currentMapType = mapTYpe.Material;
                ShowTween();
            }
            else if (MapParser.Instance.isTeamCopy)
            {
                currentMapType = mapTYpe.team;
                ShowTween();
            }
            else
            {
                currentMapType = mapTYpe.fuben;
                ShowTween();
            }
        }

        /// <summary>
        /// 组队
        /// </summary>
        private void ShowTween()
        {
            // Stage tween for time-based maps. Team maps and other maps differ only in their
            // header words. Each case resets the panel position, plays its position tween, writes
            // the header, hides "30059" and restarts the 5 s reveal timer.
            if (MapParser.Instance.isTeamCopy)
            {
                switch (currentIndex)
                {
                    case 1:
                        one.transform.localPosition = new Vector3(560, 178, 0);
                        one.SetActive(true);
                        onePos.PlayForward();
                        currentLabel = oneLabel;

                         // The header is wrapped in an NGUI color tag, so the text between the tag
                         // and "[-]" is drawn in that color.
                         oneLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_100"));
                        
                        currentGo = one;
                        NGUITools.FindChild(currentGo, "30059").SetActive(false);
                        // Clears any pending reveal before scheduling a new one, so that only the
                        // latest stage's 5 s delay calls ShowEventCopyTipsView.
                        vp_Timer.CancelAll("ShowEventCopyTipsView");
                        vp_Timer.In(5, ShowEventCopyTipsView);
                        break;
                    case 2:
                        two.transform.localPosition = new Vector3(560, 178, 0);
                        // Marks stage 2 as done so the update methods do not run this transition
                        // again on later ticks.
                        isShowTweenNew2 = false;
                        // Plays the stage 1 panel's alpha tween and records it. Half a second
                        // later HideEventCopyTipsView deactivates that panel.
                        oneAlpha.PlayForward();
                        CurrentAlpha = oneAlpha;
                        vp_Timer.In(0.5f, HideEventCopyTipsView);

                        two.SetActive(true);
                        twoPos.PlayForward();
                        currentLabel = twoLabel;

                        twoLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_200"));
                        
                        currentGo = two;
                        NGUITools.FindChild(currentGo, "30059").SetActive(false);
                        vp_Timer.CancelAll("ShowEventCopyTipsView");
                        vp_Timer.In(5, ShowEventCopyTipsView);
                        break;
                    case 3:
                        // Stage 3 replaces stage 2 in the same way: it plays twoAlpha and then
                        // hides panel two after 0.5 s.
                        three.transform.localPosition = new Vector3(560, 178, 0);
                        isShowTweenNew3 = false;
                        twoAlpha.PlayForward();
                        CurrentAlpha = twoAlpha;
                        vp_Timer.In(0.5f, HideEventCopyTipsView);

                        three.SetActive(true);
                        threePos.PlayForward();
                        currentLabel = threeLabel;

                        threeLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_300"));
                        
                        currentGo = three;
                        NGUITools.FindChild(currentGo, "30059").SetActive(false);

                        vp_Timer.CancelAll("ShowEventCopyTipsView");
                        vp_Timer.In(5, ShowEventCopyTipsView);
                        break;
                }
            }
            else
            {
                // Same staging for material and normal maps, with their own header words.
                switch (currentIndex)
                {
                    case 1:
                        one.transform.localPosition = new Vector3(560, 178, 0);
                        one.SetActive(true);
                        onePos.PlayForward();
                        currentLabel = oneLabel;

                        oneLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_400"));
                        
                        currentGo = one;
                        NGUITools.FindChild(currentGo, "30059").SetActive(false);
                        vp_Timer.CancelAll("ShowEventCopyTipsView");
                        vp_Timer.In(5, ShowEventCopyTipsView);
                        break;
                    case 2:
                        two.transform.localPosition = new Vector3(560, 178, 0);
                        isShowTweenNew2 = false;
                        oneAlpha.PlayForward();
                        CurrentAlpha = oneAlpha;
                        vp_Timer.In(0.5f, HideEventCopyTipsView);

                        two.SetActive(true);
                        twoPos.PlayForward();
                        currentLabel = twoLabel;

                        twoLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_500"));
                        
                        currentGo = two;
                        NGUITools.FindChild(currentGo, "30059").SetActive(false);
                        vp_Timer.CancelAll("ShowEventCopyTipsView");
                        vp_Timer.In(5, ShowEventCopyTipsView);
                        break;
                    case 3:
                        three.transform.localPosition = new Vector3(560, 178, 0);
                        isShowTweenNew3 = false;
                        twoAlpha.PlayForward();
                        CurrentAlpha = twoAlpha;
                        vp_Timer.In(0.5f, HideEventCopyTipsView);

                        three.SetActive(true);
                        threePos.PlayForward();
                        currentLabel = threeLabel;

                        threeLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_600"));
                        
                        currentGo = three;
                        NGUITools.FindChild(currentGo, "30059").SetActive(false);

                        vp_Timer.CancelAll("ShowEventCopyTipsView");
                        vp_Timer.In(5, ShowEventCopyTipsView);
                        break;
                }
            }

        }

        /// <summary>
        /// 日常副本小于等于10次
        /// </summary>
        private void ShowTween1()
        {
            // Stage tween for gold maps. It follows ShowTween's steps with gold-specific header
            // words, and UpdateGold picks the stage from the daily progress count.
            switch (currentIndex)
            {
                case 1:
                    one.transform.localPosition = new Vector3(560, 178, 0);
                    one.SetActive(true);
                    onePos.PlayForward();
                    currentLabel = oneLabel;

                    oneLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_700"));
                    
                    currentGo = one;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    vp_Timer.In(5, ShowEventCopyTipsView);
                    break;
                case 2:
                    two.transform.localPosition = new Vector3(560, 178, 0);
                    isShowTweenNew2 = false;
                    oneAlpha.PlayForward();
                    CurrentAlpha = oneAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView);

                    two.SetActive(true);
                    twoPos.PlayForward();
                    currentLabel = twoLabel;

                    twoLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_800"));
                    
                    currentGo = two;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    vp_Timer.In(5, ShowEventCopyTipsView);
                    break;
                case 3:
                    three.transform.localPosition = new Vector3(560, 178, 0);
                    isShowTweenNew3 = false;
                    twoAlpha.PlayForward();
                    CurrentAlpha = twoAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView);

                    three.SetActive(true);
                    threePos.PlayForward();
                    currentLabel = threeLabel;

                    threeLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_900"));
                    
                    currentGo = three;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    vp_Timer.In(5, ShowEventCopyTipsView);
                    break;
            }

        }

        /// <summary>
        /// Variant of the stage tween with no header text and no delayed reveal. It also cancels
        /// any pending reveal. In stage 1 it sets isShowtime at once, so the label refresh can
        /// begin on the next tick.
        /// </summary>
        private void ShowTween3()
        {
            switch (currentIndex)
            {
                case 1:
                    one.transform.localPosition = new Vector3(560, 178, 0);
                    one.SetActive(true);
                    onePos.PlayForward();
                    isShowtime = true;
                    currentLabel = oneLabel;
                    currentGo = one;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    break;
                case 2:
                    two.transform.localPosition = new Vector3(560, 178, 0);
                    isShowTweenNew2 = false;
                    oneAlpha.PlayForward();
                    CurrentAlpha = oneAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView);

                    two.SetActive(true);
                    twoPos.PlayForward();
                    currentLabel = twoLabel;
                    currentGo = two;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    break;
                case 3:
                    three.transform.localPosition = new Vector3(560, 178, 0);
                    isShowTweenNew3 = false;
                    twoAlpha.PlayForward();
                    CurrentAlpha = twoAlpha;
                    vp_Timer.In(0.5f, HideEventCopyTipsView);

                    three.SetActive(true);
                    threePos.PlayForward();
                    currentLabel = threeLabel;
                    currentGo = three;
                    NGUITools.FindChild(currentGo, "30059").SetActive(false);
                    vp_Timer.CancelAll("ShowEventCopyTipsView");
                    break;
            }
        }

        /// <summary>
        /// Timer callback: it turns on the current panel's "30059" child and enables the label
        /// refresh in the Update methods.
        /// </summary>
        private void ShowEventCopyTipsView()
        {
            isShowtime = true;
            NGUITools.FindChild(currentGo, "30059").SetActive(true);
        }

        /// <summary>
        /// Timer callback that deactivates the panel replaced by the last stage change.
        /// </summary>
        private void HideEventCopyTipsView()
        {
            CurrentAlpha.gameObject.SetActive(false);
        }


        /// <summary>
        /// Runs every frame but does work only once nextTime has passed. Each tick dispatches by
        /// map type, and team maps share UpdateMaterial with material maps.
        /// </summary>
        public override void Update()
        {
            // The time >= 0 check stops the ticks once the countdown has passed zero.
            if (Time.time > nextTime && time >= 0)
            {
                nextTime = Time.time + 1f;
                switch (currentMapType)
                {
                    case mapTYpe.fuben:
                        UpdateFuben();
                        break;
                    case mapTYpe.exp:
                        UpdateExp();
                        break;
                    case mapTYpe.gold:
                        UpdateGold(dailyVo);
                        break;
                    case mapTYpe.team:
                        UpdateMaterial();
                        break;
                    case mapTYpe.Material:
                        UpdateMaterial();
                        break;
                }

                // UpdateExp and UpdateGold do not change time, so for those maps this close
                // depends on time being set by HandleAfterOpenView or DataUpdates.
                if (time <= 0)
                {
                    CloseView();
                }
            }
        }

        /// <summary>
        /// p2 经验类型
        /// </summary>
        private void showTween2()
        {
            // Exp maps use one panel only. It shows its header, hides "30059" and reveals it after
            // 10 s. Unlike the other stage tweens, this one does not cancel an earlier pending
            // reveal first.
            one.transform.localPosition = new Vector3(560, 178, 0);
            one.SetActive(true);
            onePos.PlayForward();
            currentLabel = oneLabel;

            oneLabel.text = String.Format("[FAD22F]{0}[-]", LanguageManager.GetWord("CopyTipsView_1300"));
            
            currentGo = one;
            NGUITools.FindChild(currentGo, "30059").SetActive(false);

            isShowtime = false;
            vp_Timer.In(10, ShowEventCopyTipsView);
        }


        private void UpdateExp()
        {
            // After the reveal, this writes a fixed message over the exp header on every tick.
            if (gameObject != null && currentIndex != 0 )
            {
                if (isShowtime)
                {
                    oneLabel.text = LanguageManager.GetWord("CopyTipsView_1400");
                }
            }
        }

        /// <summary>
        /// p3
        /// </summary>
        /// <param name="vo"></param>
        private void UpdateGold(DailyDungeonProcessVo vo)
        {
            // Stages come from vo.extraParam. 0 keeps stage 1, 1 to 10 moves to stage 2 once, and
            // over 10 moves to stage 3 once. If the count jumps from 0 to 11, for example, stage 2
            // is skipped and stage 3 runs directly. When no progress has arrived yet, the stage
            // stays at 1.
            if (dailyVo != null)
            {
                if (vo.extraParam == 0)
                {
                    currentIndex = 1;
                }
                else if (vo.extraParam > 0 && vo.extraParam <= 10 && isShowTweenNew2)
                {
                    isShowtime = false;
                    currentIndex = 2;
                    ShowTween1();
                }
                else if (vo.extraParam > 10 && isShowTweenNew3)
                {
                    isShowtime = false;
                    currentIndex = 3;
                    ShowTween1();
                }
            }
            else
            {
                currentIndex = 1;
            }

            // In stage 1 the message is written once and then isShowtime is cleared. Stages 2 and
            // 3 rewrite their message on every tick.
            if (gameObject != null && currentIndex != 0 && isShowtime)
            {
                switch (currentIndex)
                {
                    case 1:
                        oneLabel.text = LanguageManager.GetWord("CopyTipsView_1500");
                        isShowtime = false;
                        break;
                    case 2:
                        twoLabel.text = LanguageManager.GetWord("CopyTipsView_1600");
                        break;
                    case 3:
                        threeLabel.text = LanguageManager.GetWord("CopyTipsView_1700");
                        break;
                }
            }
        }


        private void UpdateFuben()
        {
            // Recomputes the seconds left and compares the elapsed time against timeList. For
            // example, with mapTime 300 and timeList [60, 180], time 270 gives 30 elapsed, which
            // is stage 1. Time 200 gives 100 elapsed, which moves to stage 2 once. An elapsed
            // value exactly equal to a threshold matches no branch, so the stage stays the same
            // for that tick.
            time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            // min and sec computed here are overwritten below before any label uses them.
            min = (int)time / 60;
            minstr = min < 10 ? "0" + min : "" + min;
            sec = (int)time % 60;
            secstr = sec < 10 ? "0" + sec : "" + sec;
            if (mapTime - time < timeList[0])
            {
                currentIndex = 1;
            }
            else if (mapTime - time > timeList[0] && mapTime - time < timeList[1] && isShowTweenNew2)
            {
                // Entering a stage clears isShowtime, so the new panel shows its header until the
                // 5 s reveal starts the countdown.
                isShowtime = false;
                currentIndex = 2;
                ShowTween();
            }
            else if (mapTime - time > timeList[1] && isShowTweenNew3)
            {
                isShowtime = false;
                currentIndex = 3;
                ShowTween();
            }

            if (time <= 0)
            {
                CloseView();
            }
            // Stages 1 and 2 count down to their own threshold, and stage 3 counts down to the map
            // end. With the example above, 100 elapsed in stage 2 shows 180 - 100 = 80 s as
            // "01:20".
            if (gameObject != null && currentIndex != 0 && isShowtime)
            {
                switch (currentIndex)
                {
                    case 1:
                        min = (int)((timeList[0] - (mapTime - time))) / 60;
                        sec = (int)((timeList[0] - (mapTime - time))) % 60;
                        minstr = min < 10 ? "0" + min : "" + min;
                        secstr = sec < 10 ? "0" + sec : "" + sec;
                        oneLabel.text = string.Format(LanguageManager.GetWord("CopyTipsView_1800"), minstr + ":" + secstr);
                        break;
                    case 2:
                        min = (int)((timeList[1] - (mapTime - time))) / 60;
                        sec = (int)((timeList[1] - (mapTime - time))) % 60;
                        minstr = min < 10 ? "0" + min : "" + min;
                        secstr = sec < 10 ? "0" + sec : "" + sec;
                        twoLabel.text = string.Format(LanguageManager.GetWord("CopyTipsView_1900"), minstr + ":" + secstr);
                        break;
                    case 3:
                        min = (int)(time) / 60;
                        sec = (int)(time) % 60;
                        minstr = min < 10 ? "0" + min : "" + min;
                        secstr = sec < 10 ? "0" + sec : "" + sec;
                        threeLabel.text = string.Format(LanguageManager.GetWord("CopyTipsView_2000"), minstr + ":" + secstr);
                        break;
                }
            }
        }

        /// <summary>
        /// 材料、队伍副本
        /// </summary>
        private void UpdateMaterial()
        {
            // Same threshold logic as UpdateFuben, but entering stage 2 or 3 sets isShowtime to
            // true. The countdown text is written on the same tick, before the 5 s reveal.
            time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
            min = (int)time / 60;
            minstr = min < 10 ? "0" + min : "" + min;
            sec = (int)time % 60;
            secstr = sec < 10 ? "0" + sec : "" + sec;
            if (mapTime - time < timeList[0])
            {
                currentIndex = 1;
            }
            else if (mapTime - time > timeList[0] && mapTime - time < timeList[1] && isShowTweenNew2)
            {
                isShowtime = true;
                currentIndex = 2;
                ShowTween();
            }
            else if (mapTime - time > timeList[1] && isShowTweenNew3)
            {
                isShowtime = true;
                currentIndex = 3;
                ShowTween();
            }

            if (time <= 0)
            {
                CloseView();
            }


            // Team maps and material maps use the same countdown math and differ only in the words
            // they format.
            if (MapParser.Instance.isTeamCopy)
            {
                if (gameObject != null && currentIndex != 0 && isShowtime)
                {
                    switch (currentIndex)
                    {
                        case 1:
                            // Remaining seconds to the stage 1 threshold. For example, timeList[0]
                            // 60 with 45 elapsed gives 15, which shows as "00:15".
                            min = (int)((timeList[0] - (mapTime - time))) / 60;
                            sec = (int)((timeList[0] - (mapTime - time))) % 60;
                            minstr = min < 10 ? "0" + min : "" + min;
                            secstr = sec < 10 ? "0" + sec : "" + sec;
                            oneLabel.text = string.Format(LanguageManager.GetWord("CopyTipsView_2100"), minstr + ":" + secstr);
                            break;
                        case 2:
                            min = (int)((timeList[1] - (mapTime - time))) / 60;
                            sec = (int)((timeList[1] - (mapTime - time))) % 60;
                            minstr = min < 10 ? "0" + min : "" + min;
                            secstr = sec < 10 ? "0" + sec : "" + sec;
                            twoLabel.text = string.Format(LanguageManager.GetWord("CopyTipsView_2200"), minstr + ":" + secstr);
                            break;
                        case 3:
                            // The last stage counts down to the map end. For example, time 125
                            // gives "02:05".
                            min = (int)(time) / 60;
                            sec = (int)(time) % 60;
                            minstr = min < 10 ? "0" + min : "" + min;
                            secstr = sec < 10 ? "0" + sec : "" + sec;
                            threeLabel.text = string.Format(LanguageManager.GetWord("CopyTipsView_2300"), minstr + ":" + secstr);
                            break;
                    }
                }
            }
            else
            {
                if (gameObject != null && currentIndex != 0 && isShowtime)
                {
                    switch (currentIndex)
                    {
                        case 1:
                            min = (int)((timeList[0] - (mapTime - time))) / 60;
                            sec = (int)((timeList[0] - (mapTime - time))) % 60;
                            minstr = min < 10 ? "0" + min : "" + min;
                            secstr = sec < 10 ? "0" + sec : "" + sec;
                            oneLabel.text = string.Format(LanguageManager.GetWord("CopyTipsView_2400"), minstr + ":" + secstr);
                            break;
                        case 2:
                            min = (int)((timeList[1] - (mapTime - time))) / 60;
                            sec = (int)((timeList[1] - (mapTime - time))) % 60;
                            minstr = min < 10 ? "0" + min : "" + min;
                            secstr = sec < 10 ? "0" + sec : "" + sec;
                            twoLabel.text = string.Format(LanguageManager.GetWord("CopyTipsView_2500"), minstr + ":" + secstr);
                            break;
                        case 3:
                            min = (int)(time) / 60;
                            sec = (int)(time) % 60;
                            minstr = min < 10 ? "0" + min : "" + min;
                            secstr = sec < 10 ? "0" + sec : "" + sec;
                            threeLabel.text = string.Format(LanguageManager.GetWord("CopyTipsView_2600"), minstr + ":" + secstr);
                            break;

                    }
                }
            }
        }




        protected override void HandleBeforeCloseView()
        {
            // Setting the stage to 0 stops the label writes. Both timer callbacks are cancelled so
            // they cannot touch hidden panels after the view closes.
            currentIndex = 0;
            one.SetActive(false);
            two.SetActive(false);
            three.SetActive(false);
            vp_Timer.CancelAll("ShowEventCopyTipsView");
            vp_Timer.CancelAll("HideEventCopyTipsView");
        }

        public override void RegisterUpdateHandler()
        {
            // Subscribes to daily-dungeon progress and map timing events. CancelUpdateHandler
            // removes the same two handlers, so the pair must be kept matched.
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam += DataUpdatedWithParam;
            Singleton<MapMode>.Instance.dataUpdated += DataUpdates;

            
        }

        public override void CancelUpdateHandler()
        {
            Singleton<DailyDungeonMode>.Instance.dataUpdatedWithParam -= DataUpdatedWithParam;
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdates;
        }

        /// <summary>
        /// 时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        private void DataUpdates(object sender, int code)
        {
            // On code 2, the timing is rebased to the new end time, so elapsed time starts again
            // from zero. The view is also reactivated in case HandleAfterOpenView hid it. The
            // stage flags are not reset here.
            if (code == 2)
            {
                //进度改变
                time = MapMode.EndTimestamp - ServerTime.Instance.Timestamp;
                mapTime = (int)time;
                gameObject.SetActive(true);

            }
        }

        /// <summary>
        /// 日常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="code"></param>
        /// <param name="param"></param>
        private void DataUpdatedWithParam(object sender, int code, object param)
        {
            // Only code 1 from DailyDungeonMode is used. The "as" cast gives null for any other
            // payload type, and UpdateGold then treats that as stage 1.
            if (sender == Singleton<DailyDungeonMode>.Instance)
            {
                if (code == 1)
                {
                    dailyVo = param as DailyDungeonProcessVo;
                }
            }
        }

        #endregion

    }
}
