/*
 * Builds a role figure for screens from a job and equipment ids. CreateRole fills a fresh PlayerVo
 * and passes it to SetVo. Once the model is loaded, OnModelLoaded hangs empty weapon and wing
 * holders under GoCloth and hands GoBase to the caller's callback. The Change methods write new
 * ids into the same Vo. They add a missing holder, or replace the mount, only after GoCloth or
 * GoBase exists; before that they change the Vo alone.
 */
using com.elrinia.bases.display;
using com.game.data;
using com.game.manager;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.Role
{
    /// <summary>
    /// Told with the figure's root object once its model has loaded.
    /// </summary>
    public delegate void ModelControl(GameObject go);

    /// <summary>
    /// A role figure shown inside a screen (equipment panel, previews, rankings): the body of a
    /// job with weapon, fashion, wing, mount and charger, and no map behaviour.
    /// </summary>
    public class RoleDisplay : BaseDisplay
    {
        /// <summary>
        /// Holders made under GoCloth on load. Each stays null while its id is 0, and the show and
        /// hide methods allow for that.
        /// </summary>
        public GameObject GoWeapon;
        public GameObject GoWeapon02;
        public GameObject GoWing;

        /// <summary>
        /// Only the latest CreateRole's callback is kept; a second call before the first load
        /// replaces it.
        /// </summary>
        private ModelControl loadCallBack;

        /// <summary>
        /// Builds the figure; callBack gets the root once the model is there. modelType,
        /// showEffect and isRelic pick art variants, of which the placeholder art has none.
        /// </summary>
        public void CreateRole(int job, uint weapon, byte weaponStar, uint fashion, byte fashionStar, uint wing, byte wingStar, ModelControl callBack, int modelType = 1, bool showEffect = false, bool isRelic = false)
        {
            PlayerVo vo = new PlayerVo();
            vo.job = (byte)job;
            SysRoleBaseInfoVo info = BaseDataMgr.instance.GetSysRoleBaseInfo((uint)job);
            // Without base info for the job, the model id falls back to the job number as text,
            // e.g. job 3 gives "3".
            vo.ModelID = info != null ? info.Model : job.ToString();
            vo.WeaponId = weapon;
            vo.WeaponStar = weaponStar;
            vo.fashionId = fashion;
            vo.FashionStar = fashionStar;
            vo.WingId = wing;
            vo.WingStar = wingStar;
            vo.ModelLoadCallBack = OnModelLoaded;
            loadCallBack = callBack;
            SetVo(vo);
        }

        public void CraeteRoleWothCharger(int job, uint weapon, byte weaponStar, uint fashion, byte fashionStar, uint wing, byte wingStar, uint chargerId, ModelControl callBack, int modelType = 1, bool showEffect = false, bool isRelic = false, bool showCharger = true)
        {
            CreateRole(job, weapon, weaponStar, fashion, fashionStar, wing, wingStar, callBack, modelType, showEffect, isRelic);
            // With showCharger false, the fresh vo keeps its default ChargerModelId.
            if (showCharger)
            {
                ChangeCharger(chargerId);
            }
        }

        private void OnModelLoaded(BaseDisplay display)
        {
            // Parts follow the Vo as it stands at load time, so ids set by ChangeWeapon or
            // ChangeWing before the load are used here.
            GoWeapon = Vo.WeaponId != 0 ? AddPart("weapon") : null;
            GoWeapon02 = Vo.WeaponId != 0 ? AddPart("weapon02") : null;
            GoWing = Vo.WingId != 0 ? AddPart("wing") : null;
            if (loadCallBack != null)
            {
                loadCallBack(GoBase);
            }
        }

        private GameObject AddPart(string name)
        {
            // An empty holder at GoCloth's local origin. GoCloth must exist, which holds once the
            // model has loaded.
            GameObject part = new GameObject(name);
            part.transform.parent = GoCloth.transform;
            part.transform.localPosition = Vector3.zero;
            return part;
        }

        public void ChangeWeapon(uint weaponId, byte star)
        {
            Vo.WeaponId = weaponId;
            Vo.WeaponStar = star;
            // Before the load only the Vo changes, and OnModelLoaded builds the parts later. After
            // it, only a missing "weapon" holder is added, and a zero id leaves existing holders
            // in place.
            if (GoCloth != null && GoWeapon == null && weaponId != 0)
            {
                GoWeapon = AddPart("weapon");
            }
        }

        public void ChangeWing(uint wingId, byte star = 0, bool showEffect = true)
        {
            Vo.WingId = wingId;
            Vo.WingStar = star;
            // Same rule as ChangeWeapon: a "wing" holder is added only when the model is loaded
            // and none exists yet.
            if (GoCloth != null && GoWing == null && wingId != 0)
            {
                GoWing = AddPart("wing");
            }
        }

        /// <summary>
        /// Puts the figure on a mount (0: gets off).
        /// </summary>
        public void ChangeMount(uint mountId, byte grade = 1, byte star = 0, uint ratio = 0, bool force = true, bool showEffect = false)
        {
            Vo.MountId = mountId;
            Vo.MountGrade = grade;
            Vo.MountRatio = ratio;
            // The old mount object is destroyed first, so at most one exists, and an id of 0 ends
            // with none.
            if (GoMount != null)
            {
                Object.Destroy(GoMount);
                GoMount = null;
            }
            if (mountId != 0 && GoBase != null)
            {
                // The mount hangs under GoBase rather than GoCloth; without GoBase only the Vo
                // records it.
                GoMount = new GameObject("mount");
                GoMount.transform.parent = GoBase.transform;
                GoMount.transform.localPosition = Vector3.zero;
            }
        }

        public void ChangeCharger(uint chargerId)
        {
            Vo.ChargerModelId = chargerId;
        }

        public void ShowHideBody(bool show)
        {
            if (GoCloth != null)
            {
                GoCloth.SetActive(show);
            }
        }

        public void ShowHideWeapon(bool show)
        {
            if (GoWeapon != null)
            {
                GoWeapon.SetActive(show);
            }
            if (GoWeapon02 != null)
            {
                GoWeapon02.SetActive(show);
            }
        }

        public void ShowHideWing(bool show)
        {
            if (GoWing != null)
            {
                GoWing.SetActive(show);
            }
        }

        public void SetActive(bool active)
        {
            if (GoBase != null)
            {
                GoBase.SetActive(active);
            }
        }
    }
}
