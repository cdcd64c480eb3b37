/*
 * Shows a list of material-return entries taken from GoodsSendMode.SendInfo and, for the selected
 * entry, a 3D preview, its explanation, its reward and an action button. HandleAfterOpenView
 * builds one grid row per entry and selects the first. DataUpdateWithParam refreshes those same
 * rows by index when the mode reports code 21. Each row's name holds its "type_id", which
 * onRewardClick parses to look up the config and the live state. UpdateRightView rebuilds the
 * model only when its id changes, and OnGetRewardClick acts on the selected entry's state, sending
 * request4 through GoodsSendControl when the entry is claimable.
 */
using System;
using System.Collections.Generic;
using com.game;
using UnityEngine;
using com.game.Public.Message;
using Com.Game.Module.Manager;
using com.game.utils;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using com.game.Public.UICommon;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;
using PCustomDataType;



namespace Com.Game.Module.GoodsSend
{

    public class BackMaterialsView : BaseView<BackMaterialsView>
    {
        private UIGrid _grid;
        private UIScrollView _leftView;
        private UILabel _lblTitle;
		/// <summary>
		/// Row template: rows after the first are cloned from it, and it is hidden before the list
		/// is filled.
		/// </summary>
		private GameObject _item;
        private Transform _modelContainer;
        private GameObject Model;

        private Button _btnGetReward;

        private UILabel _lblBtnGetReward;
        private Button _btnClose;

        private SpinWithMouse _modelSpin;

        private UILabel _lblExplain;
        /// <summary>
        /// Reward slot on the right; it gets an ItemContainer the first time UpdateRightView runs.
        /// </summary>
        private GameObject item;
        private byte _curId;
        private byte _curType;
        /// <summary>
        /// Model id of the preview now built. It starts at 0, so UpdateRightView builds nothing for
        /// a model id of 0 until another id has been shown.
        /// </summary>
        private uint _curMode;
        /// <summary>
        /// State of the entry shown on the right. The value 1, 2 or any other picks the button's
        /// label and action in UpdateRightView and OnGetRewardClick.
        /// </summary>
        private byte _curStatus = 1;

        /// <summary>
        /// The preview model. Each Update*Model call replaces it after ClearModel, and Destroy
        /// disposes it.
        /// </summary>
        private BaseDisplay display;

        public override string url
        {
            get { return "UI/GoodsSend/BackMaterialsView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override bool IsShowMoney
        {
            get { return true; }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get { return 290; }
        }


        /// <summary>
        /// Looks up the child widgets by path and wires both buttons; the title text is set only
        /// here.
        /// </summary>
        protected override void Init()
        {
            item = FindChild("item");
            _leftView = this.FindInChild<UIScrollView>("left");
            _grid = this.FindInChild<UIGrid>("left/grid");
            _lblTitle = this.FindInChild<UILabel>("title");
			_item = FindChild("left/grid/reward");
            _modelContainer = this.FindInChild<Transform>("modelContainer");
			_btnGetReward = this.FindInChild<Button>("btn_get");
			_btnClose = this.FindInChild<Button>("btn_close");
			_lblBtnGetReward = this.FindInChild<UILabel>("btn_get/label");
            _modelSpin = this.FindInChild<SpinWithMouse>("roleBg");
            _lblExplain = this.FindInChild<UILabel>("lbExplain");
            Model = this.FindChild("modelContainer");

            _lblTitle.text = LanguageManager.GetWord("BackMaterialsView.100");

			_btnClose.onClick = delegate(GameObject e) {
				this.CloseView();
			};

			_btnGetReward.onClick = delegate(GameObject e) {
				this.OnGetRewardClick();
			};
        }

        public override void OpenView()
        {
            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GoodsSendMode>.Instance.dataUpdatedWithParam += DataUpdateWithParam;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GoodsSendMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParam;
        }

        protected override void HandleAfterOpenView()
        {
            // The first entry reuses the grid's existing first child and also fills the right
            // side; each later entry gets a fresh clone of _item.
            bool bFirst = true;
			// Hides the template so it shows nowhere on its own; setInfo reactivates each row it
			// fills.
			_item.SetActive(false);

            List<PMaterialBack> datas = Singleton<GoodsSendMode>.Instance.SendInfo;
            foreach(PMaterialBack item in datas)
            {
				byte id = item.id;
				byte type = item.type;
                byte status = item.state;
                GameObject go;
                if(bFirst)
                {
                    go = _grid.transform.GetChild(0).gameObject;
                    setCurRightViewShow(type,id,status);
                    setInfo(go, type, id, status, bFirst);
                    bFirst = false;
                }
                else
                {
                    go = NGUITools.AddChild(_grid.gameObject, _item);
                    setInfo(go, type, id, status, bFirst);
                }
                // Runs on every pass but always marks child 0, so the first row stays highlighted
                // however many rows follow.
                setFirstHight();
            }

				// Resetting the scroll view after every grid reposition keeps the list in range as
				// rows are added.
				_grid.onReposition = (UIGrid.OnReposition)Delegate.Combine(_grid.onReposition, new UIGrid.OnReposition(_leftView.ResetPosition));
				_leftView.ResetPosition();

            // When every entry has state 3, the mode is told not to show this view again. An empty
            // list also meets this test, since 0 equals 0.
            if(datas.FindAll(o => o.state == 3).Count == datas.Count)
            {
                Singleton<GoodsSendMode>.Instance.isShowBackMaterialsView = false;
            }
        }

        /// <summary>
        /// Shows the highlight sprite and hides the plain background on the grid's first row,
        /// matching the toggle that setInfo turns on for that row.
        /// </summary>
        private void setFirstHight()
        {
			GameObject go = _grid.transform.GetChild(0).gameObject;
			UISprite hightlight = NGUITools.FindInChild<UISprite>(go, "hightlight");
			UISprite background = NGUITools.FindInChild<UISprite>(go, "background");

			hightlight.gameObject.SetActive(true);
			background.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stores the entry as current and shows its preview. show_id holds one model id per job,
        /// and getValueByJob picks the player's one.
        /// </summary>
        private void setCurRightViewShow(byte type, byte id, byte status)
        {
            _curType = type;
            _curStatus = status;
            _curId = id;
      		var vo= BaseDataMgr.instance.GetWingSendVo(type,id);
          	uint model = uint.Parse(getValueByJob(vo.show_id));
			UpdateRightView(model, vo, _curStatus);
        }

        /// <summary>
        /// Handles the mode's code 21 event by rewriting rows in place. Entry i goes to grid child
        /// i, so the grid must already hold at least as many rows as SendInfo has entries, as
        /// HandleAfterOpenView builds them. The first entry is again checked and shown on the
        /// right.
        /// </summary>
        public void DataUpdateWithParam(object sender, int code, object param)
        {
            if (Singleton<GoodsSendMode>.Instance == sender && code == 21)
            {
                List<PMaterialBack> datas = Singleton<GoodsSendMode>.Instance.SendInfo;
                bool bFirst = true;
                for (int i = 0; i < datas.Count; i++ )
                {
                    PMaterialBack item = datas[i];
                    GameObject go = _grid.transform.GetChild(i).gameObject;
                    if (bFirst)
                    {
                        setInfo(go, item.type, item.id, item.state, bFirst);
                        setCurRightViewShow(item.type, item.id, item.state);
                        bFirst = false;
                    }
                    else
                    {
                        setInfo(go, item.type, item.id, item.state, bFirst);
                    }
                }
                // Same all-claimed test as on open, so the view is flagged not to reappear once
                // the last entry reaches state 3.
                if (datas.FindAll(o => o.state == 3).Count == datas.Count)
                {
                    Singleton<GoodsSendMode>.Instance.isShowBackMaterialsView = false;
                }
            }
        }

        /// <summary>
        /// Fills one row from the config found by type and id. The row name becomes "type_id": type
        /// 2 with id 7 gives "2_7", which onRewardClick splits back into both bytes.
        /// </summary>
        private void setInfo(GameObject go, byte type, byte id, byte status, bool isFirst)
        {
			go.SetActive(true);
            var vo = BaseDataMgr.instance.GetWingSendVo(type, id);
            go.name = vo.type.ToString() + "_" + vo.id.ToString();

            var txtTitle = NGUITools.FindInChild<UILabel>(go, "title");
            txtTitle.text = vo.title;

            var lbContent = NGUITools.FindInChild<UILabel>(go, "content");

            // State 1 shows the explanation in red and any other state in green. State 3 then adds
            // the obtained icon, and states other than 1 and 3 replace the text with a fixed word.
            if(status != 1)
            {
                lbContent.text = string.Format("[1aba00]{0}[-]",vo.receive_explain);
            }
            else
            {
                lbContent.text = string.Format("[ee0001]{0}[-]", vo.receive_explain);
            }

            var obtainIcon = NGUITools.FindInChild<UISprite>(go, "geticon");
            if ((status == 3))
            {
                obtainIcon.gameObject.SetActive(true);
            }
            else if (status == 1)
            {
                obtainIcon.gameObject.SetActive(false);
            }
            else
            {
                lbContent.text = LanguageManager.GetWord("BackMaterialsView.102");
                obtainIcon.gameObject.SetActive(false);
            }

            var head = NGUITools.FindInChild<UISprite>(go, "head/icon");
            // icon holds one id per job. The atlas is CommonIcon only if it has a sprite of that
            // name; otherwise it is null.
            uint icon = uint.Parse(getValueByJob(vo.icon));
            head.atlas = GetAtlasFromeIconId(icon);
            var headBackground = NGUITools.FindInChild<UISprite>(go, "head/effect_background");
            // The frame sprite name is the frame name for the entry's color with "1" appended.
            headBackground.spriteName = UIUtils.getItemFrameNameByColor((int)vo.color) + "1";
            head.spriteName = getValueByJob(vo.icon);
            UIToggle toggle = go.GetComponent<UIToggle>();
            // Only the first row starts checked, and every row shares onRewardClick as its state
            // handler.
            toggle.value = isFirst;
            toggle.onStateChange = onRewardClick;
        }

      	/// <summary>
      	/// Returns the CommonIcon atlas when it exists and holds a sprite named by the icon id, and
      	/// null otherwise.
      	/// </summary>
      	public UIAtlas GetAtlasFromeIconId(uint iconId)
      	{
      		UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
      		if (atlas == null || atlas.GetSprite(iconId.ToString()) == null)
      			return null;
      		return atlas;
      	}

        /// <summary>
        /// Reads the toggle that changed from UIToggle.current. Turning a row on highlights it,
        /// makes its entry current from the name setInfo gave it, reads that entry's live state
        /// from the mode and refreshes the right side. Turning a row off only restores its plain
        /// background.
        /// </summary>
        private void onRewardClick(bool state)
        {
            GameObject go = UIToggle.current.gameObject;
            var hightlight = NGUITools.FindInChild<UISprite>(go, "hightlight");
            var background = NGUITools.FindInChild<UISprite>(go, "background");
            if (state)
            {
                string[] names = go.name.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                _curType = Convert.ToByte(names[0]);
                _curId = Convert.ToByte(names[1]);
                var vo = BaseDataMgr.instance.GetWingSendVo(_curType, _curId);
                uint model = uint.Parse(getValueByJob(vo.show_id));
       
                byte status = Singleton<GoodsSendMode>.Instance.GetStatusByTypeId(_curType,_curId);
                _curStatus = status;
				hightlight.gameObject.SetActive(true);
				background.gameObject.SetActive(false);
				UpdateRightView(model, vo, status);
            }
            else
            {
				hightlight.gameObject.SetActive(false);
				background.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Picks this player's value from a comma-separated per-job list, with job counted from 1.
        /// For "11,12,13" and job 2 it returns "12".
        /// </summary>
        private string getValueByJob(string str)
        {
            string[] strs = StringUtils.GetValueListFromString(str, ',');
            return strs[MeVo.instance.job - 1];
        }

        /// <summary>
        /// Rebuilds the preview only when the model id changes, choosing the builder by _curType: 1
        /// is wing, 2 fashion, 3 mount, 4 trump and 5 a role given the model through ChangeWing.
        /// Any other type only clears the old model.
        /// </summary>
        private void UpdateRightView(uint model, SysWingSendVo vo, byte status)
        {
			if (model != _curMode)
			{
				_curMode = model;
                ClearModel();
                switch (_curType)
                {
                    case 1:
                        UpdateWingModel(model);
                        break;
                    case 2:
                        UpdateFashionModel(model);
                        break;
                    case 3:
                        // The container stays hidden while the mount loads; UpdateMountModel shows
                        // it again one second later.
                        Model.SetActive(false);
                        UpdateMountModel(model);
                        break;
                    case 4:
                        UpdateTrumpModel(model);
                        break;
                    case 5:
                        UpdateHuanHuaModel(model);
                        break;
                }
			}

            // State 1 offers the go-to button only when the entry has a guide target in direction.
            // State 2 offers the claim button, and any other state hides the button.
            if (status == 1)
            {
                _lblBtnGetReward.text = LanguageManager.GetWord("BackMaterialsView.101");
                if (vo.direction != 0)
				{
					_btnGetReward.SetActive(true);
				}
				else
				{
					_btnGetReward.SetActive(false);
				}
            }
            else if (status == 2)
            {
                _lblBtnGetReward.text = LanguageManager.GetWord("BackMaterialsView.103");
				_btnGetReward.SetActive(true);
            }
            else
            {
				_btnGetReward.SetActive(false);
            }

            _lblExplain.text = vo.detail_explain;

			// The ItemContainer is added once and reused for later entries.
			if (item.GetComponent<ItemContainer>() == null)
			    item.AddComponent<ItemContainer> ().initContainer ();

			// reward[job - 1] is this job's pair: element 0 is the goods id and element 1 the
			// count.
			item.GetComponent<ItemContainer> ().setGoods (vo.reward [MeVo.instance.job - 1] [0], 0, true);
			item.GetComponent<ItemContainer> ().updateGoodsSprite (true);
			item.GetComponent<ItemContainer> ().setItemCount (vo.reward [MeVo.instance.job - 1] [1]);
        }

        /// <summary>
        /// Builds a role of the player's job with no other parts. In the load callback it puts the
        /// model on through ChangeWing, shows the weapons and plays "show" at once.
        /// </summary>
        private void UpdateHuanHuaModel(uint model)
        {
            RoleDisplay roleDisplay = new RoleDisplay();
            display = roleDisplay;
            roleDisplay.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, delegate(GameObject go)
            {
                roleDisplay.ChangeWing(model);
                roleDisplay.GoCloth.GetComponent<ActionMgr>().CheckIsShowCityState(100, 1, false);
                setModel(new Vector3(-30, -112f, 0f), new Vector3(180f, 180f, 180f), 185f);
                ShowWeapon(go.transform, true);

                var actionController = roleDisplay.GoCloth.GetComponent<ActionMgr>();
                if (null != actionController)
                {
                    actionController.SetImmediately("show");
                }
            });
        }

        /// <summary>
        /// Creating the pet returns a display at once; OnModelLoadBack replaces it with the loaded
        /// one and places it.
        /// </summary>
        private void UpdateTrumpModel(uint trumpId)
        {
            var vo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
            vo.ModelLoadCallBack += OnModelLoadBack;
            display = PetDisplay.CreatePet(vo);
        }

        /// <summary>
        /// Unsubscribes itself, so it runs once per load. It then scales the pet by model_radio2 on
        /// all three axes and plays "arder1".
        /// </summary>
        void OnModelLoadBack(BaseDisplay go)
        {
            display = go;
            go.GetVo().ModelLoadCallBack -= OnModelLoadBack;
            TrumpVo vo = display.GetMeVoByType<TrumpVo>();

            Vector3 eulerAngles = new Vector3(vo.SysTrump.model_radio2, vo.SysTrump.model_radio2, vo.SysTrump.model_radio2);
            setModel(new Vector3(-5f, -103f, 0f), eulerAngles, 158f);
            var actionController = go.GoCloth.GetComponent<ActionMgr>();
            if (null != actionController)
            {
                actionController.SetImmediately("arder1");
            }
        }

        /// <summary>
        /// Load callbacks can arrive after the view has closed, so placement is skipped in that
        /// case. Otherwise the model is parented to the container and made the spin target. It is
        /// turned rz degrees about the vertical axis, its cloth collider is disabled and it moves
        /// to the "Mode" layer.
        /// </summary>
        private void setModel(Vector3 pos, Vector3 scale, float rz)
        {
            if (!Singleton<BackMaterialsView>.Instance.IsOpened)
                return;

            display.GoBase.transform.parent = _modelContainer;
            _modelSpin.target = display.GoBase.transform;
            _modelSpin.speed = 3f;
            NGUITools.SetActive(display.GoBase, true);
            display.GoBase.transform.localPosition = pos;
            display.GoBase.transform.localRotation = Quaternion.AngleAxis(rz, Vector3.up);
            display.GoBase.transform.localScale = scale;
            display.GoCloth.GetComponent<BoxCollider>().enabled = false;
            NGUITools.SetLayer(display.GoBase, LayerMask.NameToLayer("Mode"));
        }

        /// <summary>
        /// Disposes the preview after the base teardown so the model does not outlive the view.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            DestroyRole();
        }

        public void DestroyRole()
        {
            if (null != display)
            {
                display.Dispose();
                display = null;
            }
        }

        /// <summary>
        /// Every part of the role body is hidden so only the mount shows once ChangeMount adds it.
        /// </summary>
        private void UpdateMountModel(uint id)
        {
            RoleDisplay roleDisplay = new RoleDisplay();
            display = roleDisplay;
            roleDisplay.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, delegate(GameObject go)
            {
                for (int i = 0; i < roleDisplay.GoCloth.transform.childCount; i++)
                {
                    roleDisplay.GoCloth.transform.GetChild(i).gameObject.SetActive(false);
                }
                roleDisplay.ChangeMount(id, 1, 0, 0, true, false);
                setModel(new Vector3(-5, -127f, 0f), new Vector3(135, 135, 135), 135f);

                SetMountCollider();

            });

            // Reveals the container that UpdateRightView hid, one second later.
            vp_Timer.In(1, delegate() { Model.SetActive(true); });
            
        }

        /// <summary>
        /// Polls once a second until the mount object exists under the container, then turns off
        /// its collider. The polling ends if the view closes.
        /// </summary>
        private void SetMountCollider()
        {
            vp_Timer.In(1, delegate()
            {
                if (!Singleton<BackMaterialsView>.Instance.IsOpened)
                    return;

                GameObject mount = FindChild("modelContainer/RoleDisplay/mount");
                if (mount == null)
                {
                    SetMountCollider();
                }
                else
                {
                    mount.GetComponent<BoxCollider>().enabled = false;
                }

            });

        }

        /// <summary>
        /// Builds the player's role wearing the wing id and the current weapon, then hands off to
        /// CreateRoleModelCallBack.
        /// </summary>
        private void UpdateWingModel(uint id)
        {
            display = new RoleDisplay();
            (display as RoleDisplay).CreateRole(MeVo.instance.job, MeVo.instance.WeaponId, 0, 0, 0, id, 0, delegate(GameObject go)
            {
                CreateRoleModelCallBack(go,true);


            });
        }

        /// <summary>
        /// Builds the role wearing the fashion id with no weapon id.
        /// </summary>
        private void UpdateFashionModel(uint id)
        {
            display = new RoleDisplay();
            (display as RoleDisplay).CreateRole(MeVo.instance.job, 0, 0, id, 0, 0, 0, delegate(GameObject go)
            {
                CreateRoleModelCallBack(go, false);
            });
        }


        /// <summary>
        /// Hides weapon objects found under the role's children whose names contain "Bip" and
        /// places the model. If an ActionMgr is present, it calls CheckIsShowCityState and plays
        /// "show".
        /// </summary>
        private void CreateRoleModelCallBack(GameObject go, bool showWeapon )
        {
            for (int i = 0; i < (display as RoleDisplay).GoCloth.transform.childCount; i++)
            {
                Transform child = (display as RoleDisplay).GoCloth.transform.GetChild(i);

                if (child.gameObject.name.IndexOf("Bip") != -1)
                {
                    ShowWeapon(child, false);
                }
            }

            setModel(new Vector3(-15f, -112f, 0f), new Vector3(180f, 180f, 180f), 170f);

            var actionController = (display as RoleDisplay).GoCloth.GetComponent<ActionMgr>();
            if (null != actionController)
            {
                actionController.CheckIsShowCityState(100, 1, false);
                actionController.SetImmediately("show");
            }
        }

        /// <summary>
        /// Walks the tree depth first. A child whose name contains "weapon" is set to show and its
        /// own children are left alone; any other child is searched further.
        /// </summary>
        private void ShowWeapon(Transform transform, bool show)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);

                if (child.gameObject.name.IndexOf("weapon") != -1)
                {
                    child.gameObject.SetActive(show);
                }
                else
                {
                    ShowWeapon(child, show);
                }
            }
        }

        /// <summary>
        /// Same disposal as DestroyRole, run before each new model is built so only one preview
        /// exists.
        /// </summary>
        private void ClearModel()
        {
            if (null != display)
            {
                display.Dispose();
                display = null;
            }
        }

        private void OnGetRewardClick()
        {
            // _curStatus is updated when setCurRightViewShow runs and when a row is selected by
            // click, so it follows the entry shown on the right.
            if (_curStatus == 1)
            {
                // State 1 closes the view and, if the entry has a direction, opens the guide
                // target it names.
                CloseView();
                var vo = BaseDataMgr.instance.GetWingSendVo(_curType, _curId);
                if (vo.direction != 0)
                {
                    UIGuideConst.openByUIGuideID(vo.direction);
                }
            }
            else if (_curStatus == 2)
            {
                // State 2 asks the server to claim the entry; the reply is handled in
                // GoodsSendControl.Fun_78_4.
                Singleton<GoodsSendControl>.Instance.request4(_curType, _curId);
            }
        }
    }
}
