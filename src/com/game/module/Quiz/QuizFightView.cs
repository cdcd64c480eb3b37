/*
 * A quiz-round screen inside a map instance. Init wires the widgets and starts async loads of two
 * scene markers, one per answer area, which the floating answer labels follow. HandleAfterOpenView
 * reads guide coordinates from the map's memo, shows the current question and a pre-start
 * countdown, and hides the main HUD. QuizMode's dataUpdated codes then drive new questions,
 * countdown refreshes, hiding and result reveals. Update ticks once per second: when a question's
 * timer runs out, CheckAnswer sends the answer chosen by how close the player stands to each
 * marker. HandleBeforeCloseView destroys the markers and restores the HUD.
 */
using UnityEngine;
using com.game.Public.Message;
using com.game;
using Assets.Scripts.com.game.utils.Tile;
using com.game.manager;
using com.game.utils;
using com.game.data;
using Proto;
using Assets.Scripts.com.game.module.GodnessLight;
using com.game.module.main;
using com.game.module.map;
using com.elrinia.bases.display.controler;
using com.game.autoroad;
using com.game.module.effect;
using com.game.module.test;
using com.game.Public.Confirm;
using com.elrinia.bases.controller;
using Com.Game.Module.Copy;

namespace com.game.module.Quiz
{
    class QuizFightView : BaseView<QuizFightView>
    {
        private Button zhiyin1;
        private Button zhiyin2;

        /// <summary>
        /// Marker objects stay null until their async load finishes; CheckAnswer does nothing until
        /// both exist.
        /// </summary>
        private GameObject item20000;
        private GameObject item20001;

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Quiz/QuizFightView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        private GameObject label;
        private UILabel labNum;
        private UILabel labDesc;
        private UILabel labA1;
        private UILabel labA2;
        private UILabel labAnswer1;
        private UILabel labAnswer2;
        private UILabel labTime;
        private UILabel labBinggo;
        private UILabel labTitleLabel;
        private UILabel labCountdown;

        private UISprite sa1, sa2;
        private SysQuizVo quizVo;
        private UISprite isOk;

        private Button btn;
        /// <summary>
        /// Index of the last question answered, so each question index is sent to QuizControl at
        /// most once.
        /// </summary>
        int AnswerIndex = 0;
        /// <summary>
        /// Read by UIFollowTargetCallBack to decide whether the floating answer labels are visible;
        /// false until ShowInfo fills in a question.
        /// </summary>
        bool showAnswer = false;
        /// <summary>
        /// Distance in world units within which the player counts as standing on a marker's answer.
        /// </summary>
        const float Answer_R = 3.5f;
        protected override void Init()
        {
			zhiyin1 = FindInChild<Button>("question/label/zhiyin1");
			zhiyin2 = FindInChild<Button>("question/label/zhiyin2");
			
            isOk = FindInChild<UISprite>("IsOk");
            NGUITools.SetActive(isOk, false);
            labA1 = FindInChild<UILabel>("question/label/a1");
            labA2 = FindInChild<UILabel>("question/label/a2");
            labAnswer1 = FindInChild<UILabel>("answer1");
            labAnswer2 = FindInChild<UILabel>("answer2");
            labNum = FindInChild<UILabel>("quit/num");

            btn = FindInChild<Button>("btn");
            btn.onClick = OnClickBtn;
            // Cleared here and filled by ShowInfo with the number of questions left.
            labNum.text = null;

            // The floating answer labels are put on the NGUI layer so the UI camera renders them
            // while they track world-space markers.
            NGUITools.SetLayer(labAnswer1.gameObject, LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(labAnswer2.gameObject, LayerMask.NameToLayer("NGUI"));
            sa1 = NGUITools.FindInChild<UISprite>(labA1.gameObject, "YN");
            sa2 = NGUITools.FindInChild<UISprite>(labA2.gameObject, "YN");
            sa1.gameObject.SetActive(false);
            sa2.gameObject.SetActive(false);
            NGUITools.SetActive(labAnswer1, false);
            NGUITools.SetActive(labAnswer2, false);
            showAnswer = false;

            label = FindChild("question/label");
            label.SetActive(false);
            labDesc = FindInChild<UILabel>("question/label/desc");
            labTime = FindInChild<UILabel>("question/label/timeLabel/time");
            labBinggo = FindInChild<UILabel>("question/label/binggoLabel/binggo");
            labTitleLabel = FindInChild<UILabel>("question/bg/title/Label");
            labCountdown = FindInChild<UILabel>("question/Countdown");
            NGUITools.SetActive(labCountdown, false);

            FindInChild<Button>("quit/btn_quit").onClick = (go) =>
                {
                    // The quit button only opens a confirm dialog; leaving the instance happens in
                    // the confirm callback.
                    ConfirmMgr.Instance.ShowSelectOneAlert(LanguageManager.GetWord("QuizFightView_100"), "SELECT_ONE", () =>
                   {
                       Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                   }, LanguageManager.GetWord("QuizFightView_200"), null, LanguageManager.GetWord("QuizFightView_300"));
                };

            // Marker loading starts here; the markers may still be missing when
            // HandleAfterOpenView runs.
            ShowItems();
        }

        private void OnClickBtn(GameObject go)
        {
            Singleton<GoddessLightView>.Instance.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            (AppMap.Instance.me.Controller.AiController as MeAiController).SetHalfAi(false);
            // The map's memo string is parsed into pairs; entry 0 and entry 1 hold the x and z of
            // the two guide targets. Both must exist, or the guide buttons throw at click time.
            SysMapVo map = BaseDataMgr.instance.GetDataById<SysMapVo>(MapParser.Instance.MapId);
            int[][] trapData = StringUtils.GetArrayStringToInt2(map.memo);
            zhiyin1.onClick = (go) =>
            {
                // The player auto-walks to (x, 1, z) of the first memo pair, for example memo pair
                // [12, 30] gives (12, 1, 30).
                Vector3 tag = new Vector3(trapData[0][0], 1, trapData[0][1]);
                AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, tag, 0);

            };
            
            zhiyin2.onClick = (go) =>
            {
                Vector3 tag = new Vector3(trapData[1][0] , 1, trapData[1][1]);
                AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler, tag, 0);
            };
            
            // Reset so the first question index above zero can be answered again in this session.
            AnswerIndex = 0;
            ShowInfo();
            // Seconds until the quiz starts, truncated toward zero: 4.7 s gives 4. A zero or
            // negative value leaves the countdown label as it was.
            ShowCountDown((int)(Singleton<QuizMode>.Instance.StartTime - Time.time));
            Singleton<MainTopLeftView>.Instance.CloseView();
            MainLeftView.Instance.Hide();
            Singleton<MainView>.Instance.SetQuitBtnVisible(false);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<QuizMode>.Instance.dataUpdated += UpateHandler;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<QuizMode>.Instance.dataUpdated -= UpateHandler;
        }

        /// <summary>
        /// Code 1 is a new question, 3 a new start time, 5 hides the question, and 4 reveals the
        /// result of the last answer. Other codes are ignored.
        /// </summary>
        private void UpateHandler(object sender, int code)
        {
            if (code == 1)
            {
                ShowInfo();
            }
            else if (code == 3)
            {
                ShowCountDown((int)(Singleton<QuizMode>.Instance.StartTime - Time.time));
            }
            else if (code == 5)
            {
                label.SetActive(false);
            }
            else if (code == 4)
            {
                if (quizVo == null) { return; }
                // bingo marks the correct answer: 1 puts the tick on answer 1, any other value
                // puts it on answer 2.
                if (quizVo.bingo == 1)
                {
                    sa1.gameObject.SetActive(true);
                    sa2.gameObject.SetActive(false);

                }
                else
                {
                    sa2.gameObject.SetActive(true);
                    sa1.gameObject.SetActive(false);
                }


                // Result and gold are copied into locals so the tween callback reports the values
                // from this update, not later ones.
                bool result = Singleton<QuizMode>.Instance.Result;
                uint gold = Singleton<QuizMode>.Instance.Gold;
                isOk.spriteName = (Singleton<QuizMode>.Instance.Result) ? "yes2" : "no2";
                // The result sprite starts at 10x scale and shrinks to 2x over 0.3 s. Only then
                // does it fade out over 0.5 s and show the summary message.
                isOk.transform.localScale = Vector3.one * 10;
                isOk.alpha = 1;

                var tweenScale = TweenScale.Begin(isOk.gameObject, 0.3f, Vector3.one * 2);
                // Clearing earlier callbacks stops a reused tween from firing the fade and message
                // more than once.
                tweenScale.onFinished.Clear();
                tweenScale.AddOnFinished(new EventDelegate(() =>
                {
                    TweenAlpha.Begin(isOk.gameObject, 0.5f, 0);
                    // The colour tag is gold for a correct answer and red for a wrong one,
                    // followed by the gold gained.
                    MessageManager.Show(LanguageManager.GetWord("QuizFightView_800") + (result ? string.Format("[FED600]{0}[-]", LanguageManager.GetWord("QuizFightView_900")) : string.Format("[ee0001]{0}[-]", LanguageManager.GetWord("QuizFightView_1000"))) + LanguageManager.GetWord("QuizFightView_1100") + gold);
                }));

                NGUITools.SetActive(isOk, true);


            }
        }

        private void ShowInfo()
        {
            QuizQuizInfoMsg_46_1 quizQuizInfoMsg_46_1 = Singleton<QuizMode>.Instance.QuizData;
            // Answer seconds are the time to ShowTime, truncated, minus 5. For example, ShowTime
            // 20.9 s ahead gives 20 - 5 = 15. With 1 or fewer left, the question is not shown,
            // leaving the earlier display in place.
            remainTime = (int)(Singleton<QuizMode>.Instance.ShowTime - Time.time) - 5;
            if (quizQuizInfoMsg_46_1 == null || remainTime <= 1)
            {
                return;
            }

            // Shows questions remaining out of 30: index 7 gives 23.
            labNum.text = LanguageManager.GetWord("QuizFightView_1300") + string.Format("[1aba00]{0}[-]", (30 - quizQuizInfoMsg_46_1.index));
            quizVo = BaseDataMgr.instance.GetDataById<SysQuizVo>(quizQuizInfoMsg_46_1.id);
            labA1.text = quizVo.answer_1;
            labA2.text = quizVo.answer_2;
            labDesc.text = quizQuizInfoMsg_46_1.index + "." + quizVo.question;
            NGUITools.SetActive(labAnswer1, true);
            NGUITools.SetActive(labAnswer2, true);
            label.SetActive(true);
            // A shown question replaces the pre-start countdown and clears the previous result
            // markers.
            NGUITools.SetActive(labCountdown, false);
            sa1.gameObject.SetActive(false);
            sa2.gameObject.SetActive(false);
            isOk.gameObject.SetActive(false);
            // From here on, the follow callback keeps the floating answer labels visible.
            showAnswer = true;
        }

        int remainTime;
        /// <summary>
        /// nextTime throttles the question timer and nextTime1 throttles the start countdown, each
        /// to one tick per second.
        /// </summary>
        float nextTime = 0;
        float nextTime1 = 0;
        float nextTime2 = 0;
       
        public override void Update()
        {
            // The question timer runs only while the question panel is shown and time remains. It
            // stops once remainTime reaches 0, so CheckAnswer is reached at most once per
            // ShowInfo.
            if (label.activeSelf && Time.time > nextTime && remainTime > 0)
            {
                nextTime = Time.time + 1;

                if (remainTime > 0)
                {
                    labTime.text = remainTime + LanguageManager.GetWord("QuizFightView_1400");
                }
                else
                {
                    labTime.text = remainTime + LanguageManager.GetWord("QuizFightView_1500");
                }
                // Counting down from 3 shows 3, 2 and 1 on successive seconds, then on the third
                // tick the value hits 0 and the answer is sent.
                remainTime--;
                if (remainTime <= 0)
                {
                    labTime.text = LanguageManager.GetWord("QuizFightView_1600");
                    CheckAnswer();
                }
                labBinggo.text = Singleton<QuizMode>.Instance.bingoNum.ToString();
                labTitleLabel.text = string.Format(LanguageManager.GetWord("QuizFightView_1800"), Singleton<QuizMode>.Instance.curQuizIndex);
            }

            // The start countdown ticks while its label is active. The tick that finds countDown
            // at 0 or below hides it, which ends further ticks.
            if (labCountdown.gameObject.activeSelf && Time.time > nextTime1)
            {
                nextTime1 = Time.time + 1;
                if (countDown > 0)
                {
                    labCountdown.text = countDown + LanguageManager.GetWord("QuizFightView_1700");
                }
                else
                {
                    NGUITools.SetActive(labCountdown, false);
                }
                labTitleLabel.text = string.Format(LanguageManager.GetWord("QuizFightView_1900"), Singleton<QuizMode>.Instance.curQuizIndex);
                countDown--;
            }
        }

        /// <summary>
        /// Sends the player's answer for the current question based on position, after the timer
        /// has expired.
        /// </summary>
        private void CheckAnswer()
        {
            // Both markers must have finished loading and the player's object must exist, or there
            // is no position to measure.
            if (item20000 == null || item20001 == null)
            {
                return;
            }
            if (AppMap.Instance.me == null || AppMap.Instance.me.GoBase == null)
	        {
                return;
	        }

            if (remainTime <= 0 && quizVo != null)
            {
                // The answer is sent only while the quiz is running, before ShowTime has passed,
                // and for a question index not yet answered.
                if (Singleton<QuizMode>.Instance.IsStart && Singleton<QuizMode>.Instance.ShowTime > Time.time &&
                    Singleton<QuizMode>.Instance.QuizData.index > AnswerIndex)
                {
                    // type is the answer sent, 1 or 2. Standing within Answer_R of marker 20000
                    // means answer 1, and within it of marker 20001 means answer 2. Standing near
                    // neither sends whichever answer bingo marks as wrong: bingo 1 with the player
                    // 5 units from marker 20000 sends 2.
                    byte type = 1;
                    if (quizVo.bingo == 1)
                    {
                        type = 2;
                        Vector3 pos = item20000.transform.position - AppMap.Instance.me.GoBase.transform.position;
                        if (pos.magnitude <= Answer_R)
                        {
                            type = 1;
                        }
                    }
                    else
                    {
                        type = 1;
                        Vector3 pos = item20001.transform.position - AppMap.Instance.me.GoBase.transform.position;
                        if (pos.magnitude <= Answer_R)
                        {
                            type = 2;
                        }
                    }
                    Singleton<QuizControl>.Instance.QuizAnswer(type);
                    // Recording the index blocks repeat answers for this question.
                    AnswerIndex = Singleton<QuizMode>.Instance.QuizData.index;

                    NGUITools.SetActive(isOk, false);
                }

            }
        }

        int countDown;

        /// <summary>
        /// Stores the seconds for Update to count down. A positive value hides the question panel
        /// and shows the countdown label with the starting number.
        /// </summary>
        private void ShowCountDown(int countDown)
        {
            this.countDown = countDown;
            if (countDown > 0)
            {
                label.SetActive(false);
                labCountdown.text = countDown.ToString();
                NGUITools.SetActive(labCountdown, true);
            }
        }


        /// <summary>
        /// Scans the map elements for variable items with ids 20000 and 20001 and loads one effect
        /// for each. Each loaded object becomes the marker that one floating answer label follows.
        /// </summary>
        private void ShowItems()
        {
            for (int i = 0; i < MapParser.Instance.mapDataVo.elements.Length; i++)
            {
                MapElementVo mapElemntVo = MapParser.Instance.mapDataVo.elements[i];
                if (mapElemntVo.itemType == (int)MapElementData.MapElement.MAP_VAR_ITEM)
                {
                    // The null check skips loading again when the marker already exists. The
                    // callback checks again in case another load finished first.
                    if (item20000 == null && mapElemntVo.id == 20000)
                    {
                        AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20036"), (obj) =>
                        {
                            if (item20000 == null && obj != null)
                            {
                                obj = GameObject.Instantiate(obj);
                                CommonEffectControler.DoGameObject(obj, UrlUtils.GetMainEffectUrl("20036"));
                                // The marker sits on the ground at the element's x and z.
                                obj.transform.position = new Vector3(mapElemntVo.x, 0, mapElemntVo.z);
                                obj.name = "MapItem";
                                item20000 = obj;
                                // A child point 1.6 units above the marker is the anchor the
                                // answer label follows on screen.
                                GameObject point = NGUITools.AddChild(obj);
                                point.transform.localPosition = new Vector3(0, 1.6f);
                                UIFollowTarget follow = NGUITools.AddMissingComponent<UIFollowTarget>(labAnswer1.gameObject);
                                follow.target = point.transform;
                                // The follow component calls back so label visibility can track
                                // showAnswer.
                                follow.handler = UIFollowTargetCallBack;
                            }
                        }, nextUseCache:false);
                    }
                    else if (item20001 == null && mapElemntVo.id == 20001)
                    {
                        AssetManager.Instance.LoadAsset<GameObject>(UrlUtils.GetMainEffectUrl("20037"), (obj) =>
                        {
                            if (item20001 == null && obj != null)
                            {
                                obj = GameObject.Instantiate(obj);
                                CommonEffectControler.DoGameObject(obj, UrlUtils.GetMainEffectUrl("20037"));
                                obj.transform.position = new Vector3(mapElemntVo.x, 0, mapElemntVo.z);

                                obj.name = "MapItem";
                                item20001 = obj;

                                GameObject point = NGUITools.AddChild(obj);
                                point.transform.localPosition = new Vector3(0, 1.6f);
                                UIFollowTarget follow = NGUITools.AddMissingComponent<UIFollowTarget>(labAnswer2.gameObject);
                                follow.target = point.transform;
                                follow.handler = UIFollowTargetCallBack;

                            }
                        }, nextUseCache:false);
                    }
                }
            }
        }

        /// <summary>
        /// Called by UIFollowTarget; both answer labels follow showAnswer, whichever marker
        /// triggered the callback.
        /// </summary>
        private void UIFollowTargetCallBack(UIFollowTarget target)
        {
            NGUITools.SetActive(labAnswer1, showAnswer);
            NGUITools.SetActive(labAnswer2, showAnswer);
        }

        protected override void HandleBeforeCloseView()
        {
            // Clearing QuizData stops a later ShowInfo from showing a stale question.
            Singleton<QuizMode>.Instance.QuizData = null;
            UnityEngine.GameObject.Destroy(item20000);
            UnityEngine.GameObject.Destroy(item20001);
            Singleton<MainTopLeftView>.Instance.OpenView();
            MainLeftView.Instance.Show();
            // The quit button comes back only on guild maps; other maps leave it hidden.
            if (MapParser.Instance.IsGuildMap)
            {
                Singleton<MainView>.Instance.SetQuitBtnVisible(true);
            }
        }
    }
}
