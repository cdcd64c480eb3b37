/*
 * Runs a year, month and day picker whose three columns scroll by drag and wrap around at their
 * ends. OpenView stores a callback and the starting date. Init wires each column's drag to OnItem
 * and draws its labels through InstantiateData. The select fields hold the current choice, which
 * the drag handlers update and OnOk sends to the callback before closing.
 */
namespace com.game.module.Community {
	using com.game.module.test;
	using System;
	using UnityEngine;

	internal class CommunityTimeSetView : BaseView<CommunityTimeSetView> {
		private UILabel[] labYears;
		private UILabel[] labMonths;
		private UILabel[] labDays;
		private int selectYear;
		private int selectMonth;
		private int selectDay;
		private CommunityTimeSetView.SetDataCallBack callback;

		public CommunityTimeSetView() {
			// The starting date is year 2000, month 8, day 8, and OpenView replaces all three
			// values.
			this.selectYear = 0x7d0;
			this.selectMonth = 8;
			this.selectDay = 8;
			return;
		}

		public override string url {
			get {
				return "UI/Community/CommunityTimeSetView.assetbundle";
			}
		}

		public override bool isDestroy {
			get {
				return true;
			}
		}

		public override ViewLayer layerType {
			get {
				return ViewLayer.MiddleLayer;
			}
		}

		protected override void Init() {
			this.FindInChild<Button>("btn_ok").onClick = new UIWidgetContainer.VoidDelegate(this.OnOk);
			// The lambda reads labYears only when a drag fires, so assigning the array on the next
			// line is still in time. Years run from 1949 to the current year.
			UIEventListener.Get(base.FindChild("year")).onDrag = new UIEventListener.VectorDelegate((GameObject o, Vector2 d) => {
				this.OnItem(o, d, this.labYears, ref this.selectYear, 1949, DateTime.Now.Year);
			});
			this.labYears = base.FindChild("year").GetComponentsInChildren<UILabel>();
			this.InstantiateData(this.labYears, this.selectYear, 1949, DateTime.Now.Year);
			UIEventListener.Get(base.FindChild("month")).onDrag = new UIEventListener.VectorDelegate((GameObject o, Vector2 d) => {
				this.OnItem(o, d, this.labMonths, ref this.selectMonth, 1, 12);
			});
			this.labMonths = base.FindChild("month").GetComponentsInChildren<UILabel>();
			this.InstantiateData(this.labMonths, this.selectMonth, 1, 12);
			UIEventListener.Get(base.FindChild("day")).onDrag = new UIEventListener.VectorDelegate((GameObject o, Vector2 d) => {
				this.OnItem(o, d, this.labDays, ref this.selectDay, 1, 31);
			});
			this.labDays = base.FindChild("day").GetComponentsInChildren<UILabel>();
			// Days always span 1 to 31, whatever month is selected.
			this.InstantiateData(this.labDays, this.selectDay, 1, 0x1f);
			return;
		}

		private void InstantiateData(UILabel[] labs, int dat, int min, int max) {
			int step;
			int i;
			// Steps back four times with wraparound so the selected value lands on the fifth
			// label. For month 2 the walk is 1, 12, 11, 10, so the labels read 10, 11, 12, 1, 2
			// and onward.
			for (step = 0; step < 4; step++) {
				dat--;
				if (dat < min) {
					dat = max;
				}
			}
			for (i = 0; i < labs.Length; i++) {
				labs[i].text = dat.ToString();
				dat++;
				if (dat > max) {
					dat = min;
				}
			}
			return;
		}

		private void OnItem(GameObject go, Vector2 delta, UILabel[] labs, ref int item, int min, int max) {
			int steps;
			int direction;
			int step;
			// Each drag event moves the value by exactly one however far the finger travelled: up
			// for positive y, down otherwise. The value wraps from max to min and back.
			steps = (delta.y > 0f) ? 1 : -1;
			direction = 1;
			if (steps < 0) {
				steps = -steps;
				direction = -1;
			}
			for (step = 0; step < steps; step++) {
				item += direction;
				if (item > max) {
					item = min;
				} else if (item < min) {
					item = max;
				}
			}
			this.InstantiateData(labs, item, min, max);
			return;
		}

		private void OnOk(GameObject go) {
			if (this.callback != null) {
				this.callback((uint) this.selectYear, (uint) this.selectMonth, (uint) this.selectDay);
			}
			this.CloseView();
			return;
		}

		public void OpenView(SetDataCallBack callback, uint year, uint month, uint day) {
			this.callback = callback;
			this.selectYear = (int) year;
			this.selectMonth = (int) month;
			this.selectDay = (int) day;
			this.OpenView();
			return;
		}

		public delegate void SetDataCallBack(uint year, uint month, uint day);
	}
}
