/*
 * Marks a map transfer point. When its script is attached it adds a MapPointController, then waits
 * one second before looking up the transfer point data by the vo's Id. From that data it builds
 * HUD labels under a child object named "name": a green name, plus a level line when a show level
 * is set. When the data's show flag is set it also adds a count item, whose label ShowRoleNum
 * fills later. Dispose releases the controller before the base display.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.elrinia.bases.controller;
using com.game.data;
using com.game.manager;
using com.game.module.hud;
using com.game.vo;

namespace com.elrinia.bases.display.effect
{
    public class MapPointDisplay : BaseDisplay
    {
        public string mapId = "";
        public uint jumpMapId = 0;

        public uint instance = 0;

        private MapPointController _mapPointControl;
        protected override void AddScript(GameObject go)
        {
            base.AddScript(go);
            // AddMissingComponent reuses a MapPointController already on the object rather than
            // adding a second one.
            this._mapPointControl = NGUITools.AddMissingComponent<MapPointController>(go);
            _mapPointControl.SetDisplay(this);
            // The coroutine runs on Controller, which is used only after base.AddScript has been
            // called.
            this.Controller.StartCoroutine(this.showNPCHeadInfo());
        }

        IEnumerator showNPCHeadInfo()
        {
            yield return new WaitForSeconds(1);
            SysTransPosVo posvo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)this.GetVo().Id);
            // With no matching data the coroutine ends and no HUD labels are created.
            if (posvo != null)
            {
                GameObject go = NGUITools.AddChild(this.Controller.gameObject);
                go.name = "name";
                Transform gotm = go.transform;
                gotm.localPosition = new Vector3(0, -0.0f, 0);
                string teminfo =string.Empty;
                string meslvl = string.Empty;
                    // The level text is red when the player is below lvl_show and white otherwise.
                    if (MeVo.instance.Level >= posvo.lvl_show)
                    {
                        meslvl = "[ffffff]";
                    }else{
                        meslvl = "[ff0000]";
                    }
                // A lvl_show of 0 leaves only the name, with no level line.
                if (posvo.lvl_show != 0)
                {
                    teminfo = "[00d124]" + posvo.name + "[-]\n" + meslvl + Changelvl((uint)posvo.lvl_show) + "[-]" ;
                }
                else {
                    teminfo = "[00d124]" + posvo.name + "[-]";
                }

                GameObject goname = HudView.Instance.AddItem(teminfo, gotm, HudView.Type.MapPoint, 18, new Vector3(0, 0, 0));
                this.Controller.GoName = goname;
                if (posvo.show)
                {
                    GameObject gonum = HudView.Instance.AddItem("player_num", gotm, HudView.Type.MapPoint, 18, new Vector3(0, 0, 0));
                    this.Controller.GoNpcNum = gonum;
                }
            }

        }

        /// <summary>
        /// Values above 100 split into hundreds and remainder: 250 gives "2" + word 100 + "50" +
        /// word 200, and 300 gives "2" + word 300. Values from 1 to 100 give the number plus word
        /// 500, and 0 gives an empty string.
        /// </summary>
        private string Changelvl(uint lvl)
        {
            int temp = 0;
            int tem = 0;
            if (lvl != 0)
            {
                if (lvl > 100)
                {
                    temp = (int)lvl / 100;
                    tem = (int)lvl % 100;
                    if (tem != 0)
                    {
                        return temp.ToString() + LanguageManager.GetWord("MapPointDisplay_100") + tem.ToString() + LanguageManager.GetWord("MapPointDisplay_200");
                    }
                    else {
                        return (temp - 1).ToString() + LanguageManager.GetWord("MapPointDisplay_300");
                    }
                }
                else if (lvl == 150)
                {
                    return LanguageManager.GetWord("MapPointDisplay_400");
                }
                else if (lvl < 150)
                {
                    return lvl.ToString() + LanguageManager.GetWord("MapPointDisplay_500");
                }
            }
            return string.Empty;
        }

        private UILabel fb_numlbl;
        /// <summary>
        /// The label lookup is cached once found; calls made before GoNpcNum exists do nothing and
        /// try the lookup again next time.
        /// </summary>
        public void ShowRoleNum(string str)
        {
            if (fb_numlbl == null && this.Controller != null && this.Controller.GoNpcNum != null)
            {
                fb_numlbl = NGUITools.FindInChild<UILabel>(this.Controller.GoNpcNum, "label");
            }
            if (fb_numlbl != null)
            {
                fb_numlbl.text = str;
            }
        }

        public override void Dispose()
        {
            if (this._mapPointControl != null)
            {
                this._mapPointControl.Dispose();
            }
            base.Dispose();
        }
    }
}
