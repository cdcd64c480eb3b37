/*
 * Popup that lists functions unlocked by a level-up, one description per click. CheckAndOpenTip
 * queues table entries whose unlock level falls in the new range. Opening the view shows the first
 * entry, and each acknowledge click shows the next until the list is empty and the view closes.
 */
using com.game.module.test;
using com.game.data;
using System.Collections.Generic;
using System;
using com.game.manager;

namespace com.game.module.Role.Equip  { 
    using System.Collections.Generic;
    using UnityEngine;

    class RoleUpgradeTip : BaseView<RoleUpgradeTip> {
        Button btnKnow;
        UILabel txtTips;
        /// <summary>
        /// Not cleared between calls, so entries from several level-ups accumulate until they are
        /// shown.
        /// </summary>
        List<SysFunctionOpen> list = new List<SysFunctionOpen>();

        
        public override string url{get{return "UI/Equip/RoleUpgradeTip.assetbundle";}}
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType {get{ return ViewLayer.TopUILabyer; }}
        public override ViewType viewType{ get {return ViewType.CityView; }}

        protected override void Init() {
            btnKnow=FindInChild<Button>("anchor/btn_know");
            txtTips=FindInChild<UILabel>("anchor/name");
            btnKnow.onClick=knowClick;
        }
        
        /// <summary>
        /// 是否是功能开启
        /// </summary>
        public void CheckAndOpenTip(int oldlevel,int level) {
            var dic = BaseDataMgr.instance.GetSysOpenFunction();

			int save = 0;
            //添加表中当前已经开放的功能
            foreach(KeyValuePair<uint,object> pair  in dic){
                SysFunctionOpen dataItem=pair.Value as SysFunctionOpen;
				// Takes entries with hid 0 and a level in (oldlevel, level], at most four per call
				// in dictionary order. Going from 9 to 11 picks entries at levels 10 and 11.
				if (dataItem.hid == 0 && dataItem.level > oldlevel && dataItem.level<=level) {
					if (++save <= 4) {
						list.Add (dataItem);
					}
				}
            }
            if(list.Count>0&&!IsOpened){
                OpenView();
            }
        }

        protected override void HandleAfterOpenView(){
            showItem();
        }

        private void showItem(){
            // Also closes when the label was never found.
            if(list.Count<=0||txtTips==null){
                CloseView();
                return;
            }
            SysFunctionOpen dataItem=list[0];
            list.RemoveAt(0);
            // Each shown entry is removed, so the next click advances to the following one.
            txtTips.text = dataItem.desc.Replace ('/', '\\');
        }

        private void knowClick(GameObject obj) {
            showItem();
        }

    }
}
