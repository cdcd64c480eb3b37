#if UNITY_EDITOR || UNITY_IPHONE || UNITY_ANDROID
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Trump;
using com.game.module.effect;
using Com.Game.Module.Role;
using com.game.vo;
using com.game.data;
using com.elrinia.bases.display.character;
using com.elrinia.bases.display;
using com.game.utils;
using com.game.module.Task;
using com.game.manager;
using com.game.consts;
using Com.Game.Module.Manager;
using com.game.module.RoleReborn;
using Com.Game.Module.Activity;

namespace com.game.module.main
{
    public class MainTrailer : BaseView<MainTrailer>
    {
        public MainTrailer()
        {
        }

        private UISprite spr_icon;
        private UILabel lab_name;
        private UILabel lab_level;
        private GameObject petWakeup = null;
        private GameObject obj_TrailerView;
        private UILabel lab_ViewName;
        private UILabel lab_ViewTxt;
        private UILabel lab_ViewCon;
        private UISprite spr_ViewIcon;
        override public ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        private GameObject modelContainer;
        private BaseDisplay display;
        private GameObject displayGO;
        private GameObject effectObj;
        protected override void Init()
        {
            pzk1 = this.FindInChild<UISprite>("trumpwakeup/item/icon/pzk");
            effectBg1 = this.FindInChild<UISprite>("trumpwakeup/item/icon/effectBg");
            pzk2 = this.FindInChild<UISprite>("view/item/pzk");
            effectBg2 = this.FindInChild<UISprite>("view/item/effectBg");
            modelBack = FindChild("trumpwakeup/item/background");
            icon = this.FindInChild<UISprite>("trumpwakeup/item/icon");
            NGUITools.SetActive(icon, false);
            petWakeup = FindChild("trumpwakeup");
            petWakeup.SetActive(false);
            modelContainer = petWakeup.FindChild("item/modelContainer");
            lab_level = petWakeup.FindInChild<UILabel>("level");
            lab_name = petWakeup.FindInChild<UILabel>("name");
			petWakeup.FindInChild<Button>().onClick = delegate(GameObject o) {
				ShowView ();
			};
			           
            obj_TrailerView = FindChild("view");
            obj_TrailerView.SetActive(false);
            lab_ViewName = obj_TrailerView.FindInChild<UILabel>("lab_name");
            lab_ViewTxt = obj_TrailerView.FindInChild<UILabel>("lab_txt");
            lab_ViewCon = obj_TrailerView.FindInChild<UILabel>("lab_condition");
            spr_ViewIcon = obj_TrailerView.FindInChild<UISprite>("item/icon");
            obj_TrailerView.FindInChild<Button>("btn_close").onClick = delegate(GameObject o) {
                obj_TrailerView.SetActive(false);
            };
            obj_TrailerView.FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject o) {
                obj_TrailerView.SetActive(false);
            };
        }

        private float updateTime;
        public override void Update()
        {
            float curTime = Time.time;
            if (curTime - updateTime < 0.1)
            {
                return;
            }
            updateTime = curTime;
            if (curType == 7 && display != null && display.GoWeapon != null && effect == null)
            {
                Transform trans = this.FindWeapon(display.GoWeapon.transform, "effect");
                if (trans != null) effect = trans.gameObject;
            }
            if (effect != null)
            {
                bool isActive = !ViewManager.HasOpen || Singleton<NpcDialog.NpcDialogView>.Instance.IsOpened;
                if (effect.activeSelf != isActive) effect.SetActive(isActive);
            }
        }
        private SysFunctionTrailerVo m_CurrTrailervo;
        private uint curType = 0, curMode = 0;
        private UISprite icon;
        private GameObject modelBack;
        private UISprite pzk1;
        private UISprite effectBg1;
        private UISprite pzk2;
        private UISprite effectBg2;
        private GameObject effect;
        private void UpdateModel(uint type, uint model)
        {

            if (curType != type || model != curMode)
            {
                curType = type;
                curMode = model;
                ClearModel();
                modelBack.SetActive(type != 100);
                NGUITools.SetActive(icon, type == 100);
                NGUITools.SetActive(pzk2, false);
                NGUITools.SetActive(effectBg2, false);
                switch (type)
                {
                    case 1:
                        UpdateTrumpModel(model);
                        break;
                    case 2:
                        UpdateMountModel(model);
                        break;
                    case 3:
                        UpdateWingModel(model);
                        break;
                    case 5:
                        UpdateFashionModel(model);
                        break;
                    case 6:
                        UpdateFightAwake(model);
                        break;
                    case 7:
                        UpdateRelicModel(model);
                        break;
                    case 8:
                        UpdateShouHu(model);
                        break;
                    case 9:
                        UpdateGamiModel(model);
                        break;
                    case 100:
                        UpdateIcon(model);
                        break;
                    default:

                        break;
                }
            }

        }

        void UpdateDetailIcon(string icon, UIAtlas atlas = null)
        {
            if (atlas == null)
            {
                atlas = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(uint.Parse(icon));
            }
            spr_ViewIcon.atlas = atlas;
            spr_ViewIcon.spriteName = icon;
        }

        private void UpdateGamiModel(uint GamiLvl)
        {
            SysShiShenVo gamivo = BaseDataMgr.instance.GetDataById<SysShiShenVo>(GamiLvl);
            string resourceid = gamivo.display.ToString();
            // effect
            if (effectObj != null)
            {
				UnityEngine.Object.Destroy(effectObj);
                effectObj = null;
            }
  
            EffectMgr.Instance.CreateUIEffect(resourceid, Vector3.zero, null, false, EffectCreateCallBack, false, false, true, true, true, true);
            UpdateDetailIcon("btn_qiri_1", Singleton<AtlasManager>.Instance.GetAtlas("common"));
        }

        private void EffectCreateCallBack(GameObject go)
        {
            effectObj = go;
            effectObj.GetComponentInChildren<Animator>().enabled = false;
            NGUITools.SetLayer(effectObj, LayerMask.NameToLayer("NGUI"));
            go.transform.parent = modelContainer.transform;
            go.transform.localPosition = new Vector3(-64, -72, 50);
            go.transform.localRotation = Quaternion.AngleAxis(320, Vector3.left);
            go.transform.localScale = new Vector3(120, 120, 120);
            go.SetActive(true);
        }

        private void UpdateShouHu(uint model)
        {
			ShouHuVo   shvo=new ShouHuVo();
			shvo.shouHuID=	(int)model;
			shvo.ModelLoadCallBack=LoadShouHuCallBack;
			display=DisplayCreater.CreateShouHu(shvo,false);
			UpdateDetailIcon(shvo.equipVo.icon.ToString());
        }
        private void LoadShouHuCallBack(BaseDisplay go)
        {
            display = go;
            go.GetVo().ModelLoadCallBack -= LoadShouHuCallBack;
            setModel(100, -28, 190);
        }


        public void UpdateIcon(uint icon)
        {
            UIAtlas at = Singleton<ItemManager>.Instance.GetAtlasFromeIconId(icon);
            this.icon.atlas = at;
			this.icon.spriteName = icon.ToString();
            int quality = 2;
            if (GoodsConst.IsEquip(icon))
            {
                var vo = BaseDataMgr.instance.getEquipVo(icon);
                if (vo != null)
                {
                    quality = vo.color;
                }
            }
            else
            {
                var vo = BaseDataMgr.instance.GetDataById<com.game.data.SysItemVo>(icon);
                if (vo != null)
                {
                    quality = vo.color;
                }
            }
            effectBg1.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(quality) + "1";
            pzk1.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(quality);
            UpdateDetailIcon(icon.ToString(),at);
            effectBg2.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(quality) + "1";
            pzk2.spriteName = com.game.Public.UICommon.UIUtils.getItemFrameNameByColor(quality);
            NGUITools.SetActive(pzk2, true);
            NGUITools.SetActive(effectBg2, true);
        }
        private void UpdateFightAwake(uint model)
        {
            SysFightAwakeVo spirit = BaseDataMgr.instance.GetDataById<SysFightAwakeVo>(model);
            DisplayCreater.CreateFightSpiritObj(spirit, delegate(GameObject go, RoleDisplay rm)
            {
                displayGO = go;
                var particleSystems = go.GetComponentsInChildren<ParticleSystem>(true);
                foreach (ParticleSystem ps in particleSystems)
                {
                    ps.startSize *= 0.25f;
                }
                setModel(65.0f, -28, 200, go, 0);
            });
            UpdateDetailIcon(spirit.icon.ToString());
        }

        private void ClearModel()
        {
            if (this.effect != null)
            {
                this.effect = null;
            }
            if (display != null)
            {
                display.Dispose();
                display = null;
            }
            if (displayGO != null)
            {
				UnityEngine.Object.Destroy(displayGO);
                displayGO = null;
            }
            if (effectObj != null)
            {
				UnityEngine.Object.Destroy(effectObj);
                effectObj = null;
            }
        }

        private void UpdateFashionModel(uint id)
        {
            Com.Game.Module.Role.RoleDisplay roleDisplay = new Com.Game.Module.Role.RoleDisplay();
            display = roleDisplay;
            roleDisplay.CreateRole(MeVo.instance.job, 0, 0, id, 0, 0, 0, delegate(GameObject go)
            {
                setModel(70.0f, -28, 200);
                roleDisplay.ShowHideWeapon(false);
                roleDisplay.ShowHideWing(false);

            }, 1, false, false);
            UpdateDetailIcon(BaseDataMgr.instance.GetDataById<SysWardrobeVo>(id).icon.ToString());
        }

        private void UpdateMountModel(uint id)
        {

            Com.Game.Module.Role.RoleDisplay roleDisplay = new Com.Game.Module.Role.RoleDisplay();
            display = roleDisplay;
            roleDisplay.CreateRole(MeVo.instance.job, 0, 0, 0, 0, 0, 0, delegate(GameObject go)
            {
                roleDisplay.ShowHideBody(false);
                roleDisplay.ChangeMount(id, 1, 0, 0, true, false);
                setModel(60.0f, -39, 270);
            }, 1, false, false);
            int grade = MountMode.GetGradeFromStar(id, 0) - 1;
            UpdateDetailIcon(BaseDataMgr.instance.GetDataById<SysMount>(id).head_pic[grade].ToString());

        }
        private void UpdateRelicModel(uint id)
        {

            Com.Game.Module.Role.RoleDisplay roleDisplay = new Com.Game.Module.Role.RoleDisplay();
            display = roleDisplay;
            roleDisplay.CreateRole(MeVo.instance.job, id, 0, 0, 0, 0, 0, delegate(GameObject go)
            {
                roleDisplay.ShowHideBody(false);
                if (MeVo.instance.job == 1)
                {
                    setModel(Vector3.one * 80.0f, new Vector3(65, 0f, 0f), new Vector3(0, 160f, 350f));
                }
                else if (MeVo.instance.job == 2)
                {
                    setModel(Vector3.one * 160.0f, new Vector3(-50f, -130, 0), new Vector3(0, 50f, 0f));
                }
                else if (MeVo.instance.job == 3)
                {
                    setModel(Vector3.one * 120.0f, new Vector3(-40f, -27, 0), new Vector3(52, 55f, 0f));
                }
            }, 1, false, true);
            SysRelicModel vo = BaseDataMgr.instance.GetDataById<SysRelicModel>(id);
            UpdateDetailIcon(vo.icon.ToString());
        }
        private Transform FindWeapon(Transform parent, string key)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform t = parent.transform.GetChild(i);
                if (t.name.IndexOf(key) != -1)
                {
                    return t;
                }
                else
                {
                    Transform ret = FindWeapon(t, key);
                    if (ret != null)
                    {
                        return ret;
                    }
                }
            }
            return null;
        }

        private void UpdateWingModel(uint id)
        {
            Com.Game.Module.Role.RoleDisplay roleDisplay = new Com.Game.Module.Role.RoleDisplay();
            display = roleDisplay;
            roleDisplay.CreateRole(MeVo.instance.job, 0, 0, 0, 0, id, 0, delegate(GameObject go) 
            {

                roleDisplay.ShowHideBody(false);
                roleDisplay.ShowHideWeapon(false);
                roleDisplay.ShowHideWing(true);
                setModel(80, -67,182);

            }, 1, false, false);
            UpdateDetailIcon(BaseDataMgr.instance.getEquipVo(id).icon.ToString());
        }

        

        private void UpdateTrumpModel(uint trumpId)
        {
            TrumpVo trumpvo = TrumpLogic.CreateTrumpVo(trumpId, 1, 0, 0);
            trumpvo.ModelLoadCallBack += OnModelLoadBack;
            display = PetDisplay.CreatePet(trumpvo);
            UpdateDetailIcon(trumpvo.SysTrump.icon.ToString());
        }
        private void OnModelLoadBack(BaseDisplay go)
        {
            display = go;
            go.GetVo().ModelLoadCallBack -= OnModelLoadBack;
            setModel(100, -28,190);
        }

        private void setModel(Vector3 scale, Vector3 pos, Vector3 rotation, GameObject go = null)
        {
            go = go == null ? display.GoBase : go;
            go.transform.parent = modelContainer.transform;
            go.transform.localPosition = pos;
            go.transform.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
            go.transform.localScale = scale;
            NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
        }

        private void setModel(float scaleValue = 100f, int posValue = -28, int angle = 270, GameObject go = null, int posx = 0)
        {
            Vector3 scale = Vector3.one, pos = Vector3.zero;
			float   z;
			scale.z=z=scaleValue;
            scale.y = z = z;
            scale.x = z;
            pos.y = posValue;
            pos.x = posx;
            go = go == null ? display.GoBase : go;
            go.transform.parent = modelContainer.transform;
            go.transform.localPosition = pos;
            go.transform.localRotation = Quaternion.Euler(go.transform.localRotation.x, angle, go.transform.localRotation.z);
            go.transform.localScale = scale;
            NGUITools.SetLayer(go, LayerMask.NameToLayer("NGUI"));
        }


        public void UpdateTrailer()
        {
            if (!gameObject) return;

            m_CurrTrailervo = null;
            List<SysFunctionTrailerVo> dataList = BaseDataMgr.instance.GetDataListByType<SysFunctionTrailerVo>();
            dataList.Sort(delegate(SysFunctionTrailerVo o1, SysFunctionTrailerVo o2)
            {
                return (int)(o1.id - o2.id);
            });

            bool bfind = true;
            foreach (SysFunctionTrailerVo trailerVo in dataList)
            {
                //排除个人剧情
                if (trailerVo.type == 0) continue;

                bfind = OpenLevelLimitManager.CheckOpenStateByCondition(trailerVo.lvl, trailerVo.condition, false);
                if (!bfind)
                {
                    m_CurrTrailervo = trailerVo;
                    break;
                }
            }

            if (m_CurrTrailervo == null)
            {

                petWakeup.SetActive(false);
                ClearModel();
                return;
            }



            uint id = 0;
            string[] stringList = com.game.utils.StringUtils.GetValueListFromString(m_CurrTrailervo.show_id, ',');
            id = uint.Parse(stringList[MeVo.instance.job - 1]);
            UpdateModel(m_CurrTrailervo.type, id);

            SysTask taskVo = BaseDataMgr.instance.GetDataById<SysTask>(m_CurrTrailervo.condition);
            string levelFormat = LanguageManager.GetWord("MainTrailer_100") + String.Format("[f96900]{0}[-]", m_CurrTrailervo.title);
            lab_level.text = String.Format(levelFormat, m_CurrTrailervo.lvl, TaskUtil.GetTaskTypeDesc((TaskType)taskVo.type));
			lab_name.text = m_CurrTrailervo.title;

			lab_ViewName.text = m_CurrTrailervo.title;
			lab_ViewTxt.text = m_CurrTrailervo.explain;

			if(m_CurrTrailervo != null){
				TaskVo noAcceptTaskVo = new TaskVo();
				noAcceptTaskVo.TaskId = m_CurrTrailervo.condition;
				noAcceptTaskVo.Statu = TaskStatu.StatuUnAccept;

				string autoConStr = string.Empty;
				if(!Singleton<TaskModel>.Instance.IsDoneTask(m_CurrTrailervo.condition))
				{
					autoConStr += ColorConst.RedText(String.Format(LanguageManager.GetWord("MainTrailer_200"), TaskUtil.GetTaskTypeDesc((TaskType)taskVo.type), String.Format("[ee0001]{0}[-]", noAcceptTaskVo.SysTaskVo.name))) + "\n";
				}
				if(m_CurrTrailervo.lvl > MeVo.instance.Level)
				{
					autoConStr+= ColorConst.RedText(String.Format(LanguageManager.GetWord("MainTrailer_300"), Singleton<RoleRebornMode>.Instance.GetRebornAndLv(m_CurrTrailervo.lvl)));
				}
				lab_ViewCon.text = autoConStr;
			}

            if (MapParser.Instance.IsCommonMap())
            {
                petWakeup.SetActive(true);
            }
            else
            {
                petWakeup.SetActive(false);
                needUpdateOnChangeScene = true;
            }
        }

        public void ChangeSceneOk()
        {
            if (petWakeup)
            {
                if (MapParser.Instance.IsCommonMap())
                {
                    if (needUpdateOnChangeScene)
                    {
                        petWakeup.SetActive(true);
                        needUpdateOnChangeScene = false;
                    }
                }
                else
                {
                    if (petWakeup.activeSelf)
                    {
                        petWakeup.SetActive(false);
                        needUpdateOnChangeScene = true;
                    }
                }
            }
            if (petWakeup && petWakeup.activeSelf && curType == 9)
            {
                curType = 0;
                UpdateTrailer();
            }
        }

        private bool needUpdateOnChangeScene = false;
		public void ShowView()
		{
			obj_TrailerView.SetActive (true);
		}

        protected override void HandleAfterOpenView()
        {
            UpdateTrailer();
        }

        protected override void HandleBeforeCloseView()
        {

        }
        public override void RegisterUpdateHandler()
        {
			Singleton<ActivityMode>.Instance.dataUpdated+=DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
			Singleton<ActivityMode>.Instance.dataUpdated-=DataUpdated;
        }
        public override void DataUpdated(object sender, int code)
        {
			if (sender == Singleton<ActivityMode>.Instance) {
				switch (code) {
				case (int)ActivityEvent.SEVERACTIVITY:
					break;
				}
			}
        }

    }
}
#endif
