/*
 * A cooldown timer: Start arms it and zeroes progress, Loop adds Time.deltaTime each call, and
 * once progress reaches CDTime it clears IsCD and passes itself to CDHandler.
 */
using UnityEngine;
using System.Diagnostics;

namespace com.game.Public.core{
	public class CDAction
	{
		public float CDTime;	// cd 总时间
		public float progressTime;
		public object parm;	// cd参数
		public CDHandler CDHandler; // cd超时回掉

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _IsCD;
		public bool IsCD
        {
            get { return this._IsCD; }
            set { this._IsCD = value; }
        }

        public CDAction()
		{
		}

		public CDAction(float time){
			this.CDTime = time;
		}

		public void Loop(){
			if (this.IsCD) {
				this.progressTime += Time.deltaTime;
				if (this.progressTime >= this.CDTime) {
					// Cleared before the handler runs, so a handler that calls Start re-arms the
					// timer without being undone.
					this.IsCD = false;
					if (this.CDHandler  != null) {
						this.CDHandler (this);
					}
				}
			}
		}

		public void Start(){
			this.IsCD = true;
			this.progressTime = 0;
		}

		/// <summary>
		/// Gets the called down CD 拿冷却时间：从100%({v=1},刚好开始冷却) 到 1%({v=0},即将冷却完毕)
		/// </summary>
		/// <value>The called down.</value>
		public float CDRate{
			get{ 
				float v = this.progressTime / this.CDTime;
				// Clamped so overshoot reads as 0; progress 0.25 of CDTime 1 gives 0.75.
				return 1 - (v>1?1 : v);
			}
		}
	}
}
