/*
 * Holds three copy panels (material, challenge and team) in one view and switches between them
 * with three toggles. Init builds the three panels and hides them. OpenView, or one of the guide
 * methods, sets OpenState before the view opens, and HandleAfterOpenView then selects the matching
 * toggle. When a toggle turns on, OnStateChage checks that copy type's open rule and puts the
 * toggles back if the rule fails. It then calls OpenStateWay, which shows one panel, hides the
 * other two and sets the title. Update refreshes the red tip sprite on each toggle from the
 * dungeon modes every frame.
 */
using System;
using Assets.Scripts.com.game.module.DungeonEnter;
using Com.Game.Module.Trump;
using com.game.module.test;
using Com.Game.Module.Copy;
using com.game.vo;
using com.game.module.map;
using com.game.module.TeamDungeon;

namespace Com.Game.Module.Copy
{
    public class OtherCopyView : BaseView<OtherCopyView>
    {
        #region 成员变量
        /// <summary>
        /// The values are fixed at 1, 2 and 3. OpenState starts on materials and keeps the last
        /// selected tab between openings.
        /// </summary>
        public enum OtherCopyType { materials = 1, challenge = 2, team = 3 }
        private OtherCopyType OpenState = OtherCopyType.materials;
        /// <summary>
        /// Set by the guide methods. OpenStateWay reads it once, then clears it, so later tab
        /// switches open panels normally.
        /// </summary>
        private bool isGuideByType;


        /// <summary>
        /// Returned by isDestroy. Only the close button sets it to true, and nothing in this class
        /// sets it back.
        /// </summary>
        public bool _isDestory;

        private UILabel title;

        private UIGrid Grid;
        private Button btn_Close;

        private UIToggle tog1;
        private UIToggle tog2;
        private UIToggle tog3;
        private MaterialCopyView MaterialCopy;
        private SubTeamCopyView TeamCopy;
        private ChallengeCopyView ChallengeCopy;

        private UISprite DailyCopRedTips;
        private UISprite ChallageHHHD;
        private UISprite TeamCopyRedTips;

        /// <summary>
        /// Only read when isGuideByType is set. Each field keeps its last value until a guide
        /// method replaces it.
        /// </summary>
        private MaterialCopyView.MaterialType M_Type= MaterialCopyView.MaterialType.Stren;
        private ChallengeCopyView.ChallengeType C_Type = ChallengeCopyView.ChallengeType.ClimbTower;
        private SubTeamCopyView.SubTeamType T_Type = SubTeamCopyView.SubTeamType.Marry;
        #endregion

        #region 重写父类方法
        public override string url
        {
            get { return "UI/Copy/OtherCopyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        { 
            get { return 280; } 
        }

        public override bool isDestroy
        {
            get { return _isDestory; }
        }


        protected override void Init()
        {

            btn_Close = FindInChild<Button>("panelTop/btn_close");
            btn_Close.onClick = (go) => 
            {
                
                _isDestory = true;
                CloseView();
            };

            // All three panels are built on their child objects and hidden right away, so none
            // shows until OpenStateWay picks one.
            MaterialCopy = new MaterialCopyView();
            TeamCopy = new SubTeamCopyView();
            ChallengeCopy = new ChallengeCopyView();

            MaterialCopy.buildView(FindChild("Material"));
            TeamCopy.buildView(FindChild("Team"));
            ChallengeCopy.buildView(FindChild("Challenge"));

            MaterialCopy.Hide();
            TeamCopy.Hide();
            ChallengeCopy.Hide();

            title = FindInChild<UILabel>("panelBottom/title");
            Grid = FindInChild<UIGrid>("panelTop/left/Grid");

            tog1 = FindInChild<UIToggle>("panelTop/left/Grid/1");
            tog2 = FindInChild<UIToggle>("panelTop/left/Grid/2");
            tog3 = FindInChild<UIToggle>("panelTop/left/Grid/3");

            DailyCopRedTips = tog1.FindInChild<UISprite>("hhhd");
            ChallageHHHD = tog2.FindInChild<UISprite>("hhhd");
            TeamCopyRedTips = tog3.FindInChild<UISprite>("hhhd");

            // One handler serves all three toggles and uses UIToggle.current to tell which toggle
            // fired.
            tog1.onStateChange = tog2.onStateChange = tog3.onStateChange = OnStateChage;

           
        }
        #endregion

        #region 对外接口
        /// <summary>
        /// The state is set before opening so that HandleAfterOpenView selects this tab.
        /// </summary>
        public void OpenView(OtherCopyType SubType)
        {
            OpenState = SubType;
            OpenView();
        }

        /// <summary>
        /// The sub panels are hidden before the base view is torn down.
        /// </summary>
        public override void Destroy()
        {
            MaterialCopy.Hide();
            TeamCopy.Hide();
            ChallengeCopy.Hide();
            base.Destroy();
        }

        /// <summary>
        /// The team tip needs the team copy to be open (checked with false as the argument) and at
        /// least one of three tip flags to be set.
        /// </summary>
        public override void Update()
        {
            NGUITools.SetActive(DailyCopRedTips, Singleton<DailyDungeonMode>.Instance.isShowDailyCopyRedTips);
            NGUITools.SetActive(ChallageHHHD, Singleton<CopyMode>.Instance.isShowGuardHhhd);
            NGUITools.SetActive(TeamCopyRedTips, Singleton<CopyMode>.Instance.IsOpenTeamCopy(false) && (
                Singleton<DailyDungeonMode>.Instance.isShowTeamCopyRedTips || Singleton<DailyDungeonMode>.Instance.isShowDailyTeamCopyRedTips || Singleton<TeamDungeonModel>.Instance.isShowHookRedTips));//挂机
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// Each guide method records the tab, the flag and a sub-type, then opens the view.
        /// Whichever panel OpenStateWay shows uses the flag.
        /// </summary>
        public void MaterialGuideByType(OtherCopyType MainType, MaterialCopyView.MaterialType Type)
        {
            OpenState = MainType;
            isGuideByType = true;
            M_Type = Type;
            OpenView();
        }
        public void ChallangeGuideByType(OtherCopyType MainType, ChallengeCopyView.ChallengeType Type)
        {
            OpenState = MainType;
            isGuideByType = true;
            C_Type = Type;
            OpenView();
        }
        public void TeamGuideByType(OtherCopyType MainType, SubTeamCopyView.SubTeamType Type)
        {
            OpenState = MainType;
            isGuideByType = true;
            T_Type = Type;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // If the trump view is open, its model is closed before this view finishes opening.
            if (Singleton<Com.Game.Module.Trump.TrumpView>.Instance.IsOpened)
            {
                Singleton<TrumpMode>.Instance.DataUpdate(TrumpMode.CLOSE_TRUMP_MODEL);
            }
            base.HandleAfterOpenView();
            // Selects the toggle that matches OpenState.
            if (OpenState == OtherCopyType.materials)
            {
                tog1.value = true;
            }
            else if (OpenState == OtherCopyType.challenge)
            {
                tog2.value = true;
            }
            else if (OpenState == OtherCopyType.team)
            {
              
                tog3.value = true;
            }

            // After returning from a copy, the current panel's data is refreshed and OpenStateWay
            // is called directly to show it.
            if (Singleton<CopyMode>.Instance.isOpenViewAfterCopy)
            {
                if (OpenState == OtherCopyType.materials)
                {
                    MaterialCopy.UpdateNewViewInfo();
                }
                else if (OpenState == OtherCopyType.challenge)
                {
                    ChallengeCopy.UpdateNewViewInfo();
                }
                else if (OpenState == OtherCopyType.team)
                {
                    TeamCopy.UpdateNewViewInfo();
                }
                OpenStateWay();
            }
           
        }

        protected override void HandleBeforeCloseView()
        {
        }

        private void OnStateChage(bool State)
        {
            // Toggles report both turning on and turning off, and only the toggle turning on is
            // handled.
            if (State == false) return;
            UIToggle tog = UIToggle.current;
             
            if (tog == tog1)
            {
                if (Singleton<CopyMode>.Instance.IsOpenMaterialCopy(true))
                {
                    OpenState = OtherCopyType.materials;
                }
                else
                {
                    // If the tab is locked, OpenState keeps its old value and OpenLast selects
                    // that tab again. For example, with materials open, picking a locked team tab
                    // sets tog1 on and tog3 off, and OpenStateWay shows the material panel again.
                    OpenLast(OpenState);
                }
                
            }
            else if (tog == tog2)
            {
                if (Singleton<CopyMode>.Instance.IsOpenChallengeCopy(true))
                {
                    OpenState = OtherCopyType.challenge;
                }
                else
                {
                    OpenLast(OpenState);
                }
            }
            else if (tog == tog3)
            {
                if (Singleton<CopyMode>.Instance.IsOpenTeamCopy(true))
                {
                    OpenState = OtherCopyType.team;
                }
                else
                {
                    OpenLast(OpenState);
                }
            }

            OpenStateWay();
            
        }


        /// <summary>
        /// For a valid type, exactly one toggle ends up on and the other two off.
        /// </summary>
        private void OpenLast(OtherCopyType Type)
        {
            tog1.value = Type == OtherCopyType.materials ? true : false;
            tog2.value = Type == OtherCopyType.challenge ? true : false;
            tog3.value = Type == OtherCopyType.team ? true : false;
        }

        /// <summary>
        /// Only the branch for the current OpenState runs. It shows that panel, by guide if the
        /// flag is set, hides the other two panels and sets the title text.
        /// </summary>
        private void OpenStateWay()
        {
            if (OpenState == OtherCopyType.materials)
            {
                if (isGuideByType)
                {
                    isGuideByType = false;
                    MaterialCopy.OpenByGuide(M_Type);
                }
                else
                {
                    MaterialCopy.Show();
                }
                ChallengeCopy.Hide();
                TeamCopy.Hide();
                title.text = LanguageManager.GetWord("OtherCopyView_100");
            }
            else if(OpenState == OtherCopyType.challenge)
            {
                if (isGuideByType)
                {
                    isGuideByType = false;
                    ChallengeCopy.OpenByGuide(C_Type);
                }
                else
                {
                    ChallengeCopy.Show();
                }
                
                MaterialCopy.Hide();
                TeamCopy.Hide();
                title.text = LanguageManager.GetWord("OtherCopyView_200");
            }
            else if (OpenState == OtherCopyType.team)
            {
                if (isGuideByType)
                {
                    isGuideByType = false;
                    TeamCopy.OpenByGuide(T_Type);
                }
                else
                {
                    TeamCopy.Show();
                }
                
                MaterialCopy.Hide();
                ChallengeCopy.Hide();
                title.text = LanguageManager.GetWord("OtherCopyView_300");
            }

        }
        #endregion

    }
}
