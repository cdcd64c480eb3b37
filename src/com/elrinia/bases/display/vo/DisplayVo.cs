/*
 * Holds what is needed to draw one on-screen entity and turns its equipment, fashion, mount, wing
 * and relic ids into asset bundle paths and display values. Most id setters read static config
 * through BaseDataMgr or DisplayCreater and fill the derived fields as a side effect, so the order
 * of assignment matters: ModelID before fashionId, fashionId before FashionStar, and job before
 * WeaponId. MountId and MountGrade rebuild the mount fields from each other, so they can be set in
 * either order. UpdateWeaponFlow and ModelLoadCallBack let display code react to changes.
 */
using System;
using System.Diagnostics;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.elrinia.bases.display.character;
using UnityEngine;

namespace com.elrinia.bases.display.vo
{
    public class DisplayVo
    {
        public bool isFast = false;
        
        public uint dropId = 0;

        public ulong ownerId = 0;
        public ulong Id = 0;
        
        public string Name;

        public string ClothUrl;
        public string ModelID;
        public string Mapping;
        public bool NeedActionReplace;
        public byte job;
        public bool NpcUseRoleMode;

        public byte MountStar; 	    //坐骑等级
        public ushort Refine;     //装备精炼

        public string weaponUrl { get; private set; }

        public string weaponEffectUrl { get; private set; }

        public string wingModelUrl { get; private set; }

        public string wingMapping { get; private set; }

        public string mountUrl { get; private set; }

        public string mountMapping { get; private set; }

        public string mountBonePath { get; private set; }
        public string mountBonePath1 { get; private set; }

        private float _mountSpeed;
        public float MountSpeed
        {
            get 
            {
                // A stored speed is hidden while no mount is set, so callers always get 0 when the
                // entity is unmounted.
                if (_mountId > 0)
                    return _mountSpeed;
                return 0;
            }
            set { _mountSpeed = value; }
        }

        private float _buffMoveSpeedEndTimeId;
        public float BuffMoveSpeedEndTime
        {
            get { return _buffMoveSpeedEndTimeId; }
            set { _buffMoveSpeedEndTimeId = value; }
        }

        private float _buffMoveSpeedRateTimeId;
        public float BuffMoveSpeedRate
        {
            get { return _buffMoveSpeedRateTimeId; }
            set { _buffMoveSpeedRateTimeId = value; }
        }

        public byte mountType { get;private set; }

        public uint mountEffect { get; private set; }

        public bool ChangedBody;  //是否变身
        public int ChangedTriggerType; //变身触发条件
        public int ChangedTargetType; //变身目标条件
        public uint ChangeId; //变身模型ID
        public uint ChangeAttackRadio = 1; //变身攻击距离
        public uint OrgFashionId;
        public uint OrgWeaponId;
        public uint OrgWingId;
        public uint OrgMountId;
        public byte OrgMountGrade;

        public virtual String Key
        {
            // Combines the entity category with its id, so the key stays distinct when two
            // categories share an id; Type 100 with Id 42 gives "100_42".
            get { return Type + "_" + Id; }
        }

        private float _X;
        public float X
        {
            get { return _X; }
            set { _X = value; }
        }

        private float _Y;
        public float Y
        {
            get { return _Y; }
            set { _Y = value; }
        }
        public int Type;

        public uint MountId
        {
            get { return _mountId; }
            set
            {
                _mountId = value;
                // _mountId is unsigned, so this test only catches 0. In that case the mount path,
                // mapping, speed and effect are cleared, while mountType, the bone paths and the
                // ratio keep their earlier values.
                if (_mountId <= 0)
                {
                    MountSpeed = 0;
                    mountUrl = null;
                    mountMapping = null;
                    mountEffect = 0;
                    return;
                }
                // Loads the mount config record and throws if it is missing, because mount is used
                // without a null check.
                SysMount mount = BaseDataMgr.instance.GetDataById<SysMount>(_mountId);
                mountType = mount.type;

                if (_mountGrade > 0)
                {
                    // Clamping writes back into _mountGrade, so MountGrade also reports the
                    // clamped value; for example, grade 5 with three models becomes 3 and uses
                    // model[2].
                    if (_mountGrade > mount.model.Length)
                        _mountGrade = (byte) mount.model.Length;

                    mountUrl = "Model/Monster/" + mount.model[_mountGrade - 1] + "/Model/BIP.assetbundle";
                }

                mountBonePath = mount.bone_path;
                mountBonePath1 = mount.bone_path1;

                if (_mountGrade > 0)
                {
                    int index = _mountGrade - 1;
                    // Double mounts read speed, material, ratio and effect from the first entry at
                    // every grade, but the model path still follows the grade.
                    if (mount.isDouble)
                        index = 0;
                    // Config speed is stored scaled by 10000, so 12000 gives 1.2.
                    MountSpeed = (float)mount.speed[index] / 10000;
                    mountMapping = "Model/Monster/" + mount.model[_mountGrade - 1] + "/FBX/Materials/" +
                                   mount.mount_res[index] + ".assetbundle";
                    _mountRatio = (uint) mount.model_ratio[index];

                    // An empty effect array means the mount has no effect, and this check avoids
                    // an index error.
                    if (mount.effect.Length > 0)
                        mountEffect = mount.effect[index];
                    else
                    {
                        mountEffect = 0;
                    }
                }
                else
                {
                    mountEffect = 0;
                    MountSpeed = 0;
                    mountMapping = null;
                    // Without a grade there is no model to scale, so the ratio falls back to 1.
                    _mountRatio = 1;
                }
            }
        }

        private byte _mountGrade;
        public byte MountGrade
        {
            get { return _mountGrade; }
            set
            {
                _mountGrade = value;
                // A grade alone does nothing without a mount. It is kept and used when MountId is
                // set later.
                if (_mountId <= 0)
                {
                    mountUrl = null;
                    mountMapping = null;
                    return;
                }
                // Assigning the current id again runs the MountId setter, which rebuilds the path,
                // speed, mapping, ratio and effect for the new grade.
                MountId = _mountId;
            }
        }

        private uint _mountRatio;
        public uint MountRatio
        {
            get { return _mountRatio; }
            set
            {
                _mountRatio = value;
                    
            }
        }

        private bool _WeaponFlowVisible = true;
        public bool WeaponFlowVisible
        {
            get { return _WeaponFlowVisible; }
            set
            {
                // The callback fires only on a real change, so repeated assignments of the same
                // value do not reload the weapon flow effect.
                if (value != _WeaponFlowVisible)
                {
                    _WeaponFlowVisible = value;
                    if (UpdateWeaponFlow != null)
                        UpdateWeaponFlow();
                }
            }
        }
        public Action UpdateWeaponFlow;

        public int WeaponSpcID { get; private set; }

        public int[] WeaponSpcArg { get; private set; }

        private uint _mountId;
        private uint _weaponId;
        public uint WeaponId
        {
            get { return _weaponId; }
            set
            {
                // The special weapon data is reset on every change, so it never belongs to an
                // earlier weapon.
                WeaponSpcID = 0;
                WeaponSpcArg = null;
                _weaponId = value;
                // Players, these Type values and robot monsters resolve the weapon through
                // DisplayCreater using job, so job must be set first. Any other entity loads the
                // model directly by id.
                if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405
                    || Type == 200 || (this is MonsterVo && (this as MonsterVo).isRobot))
                {
                    weaponUrl = DisplayCreater.getWeaponUrl(_weaponId, this.job);
                    weaponEffectUrl = DisplayCreater.getWeaponEffectUrl(_weaponId);
                }
                else
                {
                    //默认武器
                    weaponUrl = "Model/Weapon/" + _weaponId + ".assetbundle";
                }
            }
        }

        private uint _fashionId;
        public uint fashionId
        {
            get { return _fashionId; }
            set
            {
                _fashionId = value;
                // This is reset first, so only a configured fashion on job 3 turns it on again.
                NeedActionReplace = false;
                // Nothing is derived until ModelID is known, so ModelID must be assigned before
                // fashionId.
                if(!string.IsNullOrEmpty(ModelID))
                {
                    SysWardrobeVo fashion = BaseDataMgr.instance.GetDataById<SysWardrobeVo>(_fashionId);
                    if (_fashionId > 0 && fashion == null)
                    {
                        // An unknown non-zero id is logged and then drops to the default branch
                        // below.
                        UnityEngine.Debug.LogError("无效的fashionId：" + fashionId);
                    }
                    if(_fashionId > 0 && fashion != null)
                    {
                        Mapping = "Model/Role/" + fashion.resource_id + "/FBX/Materials/" +fashion.print + ".assetbundle";
                        ClothUrl = "Model/Role/" + fashion.resource_id + "/Model/" + fashion.resource_id + ".assetbundle"; 

                        if(job == 3)
                        {
                            NeedActionReplace = true;
                        }
                    }

                    else
                    {
                        // Fashion 0 or an unknown fashion uses the base model; ModelID "1001"
                        // gives the material bundle
                        // "Model/Role/1001/FBX/Materials/100101.assetbundle".
                        Mapping = "Model/Role/" +ModelID + "/FBX/Materials/" +ModelID + "01.assetbundle";
                        ClothUrl = "Model/Role/" +ModelID + "/Model/" +ModelID + ".assetbundle"; 
                    }

                    
                }
            }
        }

        private string _fashionStrenEffectId;
        public string FashionStrenEffectId
        {
            get { return _fashionStrenEffectId; }
            private set
            {
                _fashionStrenEffectId = value;
            }
        }

        private string _weaponStrenEffectId;
        public string WeaponStrenEffectId
        {
            get { return _weaponStrenEffectId; }
            private set
            {
                _weaponStrenEffectId = value;
            }
        }

        private byte _fashionStar;

        public byte FashionStar
        {
            get { return _fashionStar; }
            set
            {
                _fashionStar = value;
                // The effect depends on the current fashionId, so set the fashion before its star.
                // Type 200 is not in this list, unlike the weapon, wing and relic setters.
                if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405)
                {
                    FashionStrenEffectId = DisplayCreater.getFashionStrenEffectId(fashionId, _fashionStar);
                }
            }
        }

        private byte _weaponStar;
        public byte WeaponStar
        {
            get { return _weaponStar; }
            set
            {
                _weaponStar = value;
                if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405)
                {
                    // A star of 12 or more turns on the weapon flow, and that runs
                    // UpdateWeaponFlow through the WeaponFlowVisible setter.
                    WeaponFlowVisible = _weaponStar >= 12;
                }
                    
            }
        }

        private byte _wingStar;
        public byte WingStar
        {
            get { return _wingStar; }
            set
            {
                _wingStar = value;

            }
        }

        private string _relicUrl;
        public string RelicUrl
        {
            get { return _relicUrl; }
            private set
            {
                _relicUrl = value;
            }
        }

        private string _relicEffectUrl;
        public string RelicEffectUrl
        {
            get { return _relicEffectUrl; }
            private set
            {
                _relicEffectUrl = value;
            }
        }

        public bool ShowRelic
        {
            // This depends only on the id, so clearing the id hides the relic even though the URLs
            // set earlier are kept.
            get { return RelicModelId != 0; }
        }

        private uint _relicId;
        public uint RelicModelId
        {
            get { return _relicId; }
            set
            {
                _relicId = value;
                // An id of 0 leaves RelicUrl and RelicEffectUrl as they were and relies on
                // ShowRelic to hide them.
                if (_relicId != 0)
                {
                    // Only players and these Type values get relic assets; other entities keep the
                    // id but have no URLs.
                    if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405
                    || Type == 200)
                    {
                        RelicUrl = DisplayCreater.GetRelicUrl(_relicId);
                        RelicEffectUrl = DisplayCreater.GetRelicEffectUrl(_relicId);
                    }
                }
            }
        }

        private bool _ShowCharger = false;
        public bool ModelShowCharger
        {
            get { return _ShowCharger; }
            set
            {
                _ShowCharger = value;
            }
        }

        public Action<BaseDisplay> ModelLoadCallBack;

        private uint _ModelShowChargerID;
        public uint ModelShowChargerID
        {
            get { return _ModelShowChargerID; }
            set
            {
                _ModelShowChargerID = value;
            }
        }

        private uint _changerId;
        public uint ChargerModelId
        {
            get { return _changerId; }
            set
            {
                _changerId = value;
            }
        }

        private uint _gamiId;
        public uint GamiId
        {
            get { return _gamiId; }
            set { _gamiId = value; }
        }

        private uint _wingId;
        public uint WingId
        {
            get { return _wingId; }
            set
            {
                _wingId = value;
                // Robot monsters are not included here, unlike WeaponId, so their wings get no
                // model or mapping URL.
                if (this is PlayerVo || Type == 100 || Type == 101 || Type == 405
                    || Type == 200)
                {
                    wingModelUrl = DisplayCreater.getWingModelUrl(_wingId);
                    wingMapping = DisplayCreater.getWingMappingUrl(_wingId);
                }
            }
        }
    }
}
