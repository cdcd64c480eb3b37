/*
 * Network controller for the off-hook feature. It registers handlers for three server commands,
 * decodes each reply into its message type, and passes the result into the OffHookMode singleton.
 * RequestGetGoods sends the reward request. Its reply, handled by Fun_3_60, clears the goods and
 * calls RequsetOffHookInfo, whose reply arrives in Fun_3_57 and refreshes the info and tip view.
 * Fun_3_56 also opens the off-hook view once per bonus key, tracked through persisted local flags.
 */
namespace Com.Game.Module.OffHook
{
	using Proto;
	using com.game.module.test;
	using com.game.Public.Message;
	using com.game;
	using com.game.Public.LocalVar;
	using com.game.vo;
	using com.net.interfaces;

	public class OffHookControl : BaseControl<OffHookControl>
	{
		/// <summary>
		/// Binds commands 824, 825 and 828 to the 3_56, 3_57 and 3_60 handlers.
		/// </summary>
		protected override void NetListener()
		{
            AppNet.main.addCMD(824, new global::com.net.NetMsgCallback(this.Fun_3_56));
            AppNet.main.addCMD(825, new global::com.net.NetMsgCallback(this.Fun_3_57));
            AppNet.main.addCMD(828, new global::com.net.NetMsgCallback(this.Fun_3_60));
		}

        /// <summary>
        /// Always stores the new hook time; the first-open popups below apply only to roles at
        /// level 60 or above.
        /// </summary>
        private void Fun_3_56(INetData data)
        {
            RoleOffHookUpdateMsg_3_56 msg = new RoleOffHookUpdateMsg_3_56();
            msg.read(data.GetMemoryStream());
            Singleton<OffHookMode>.Instance.UpdateHook(msg.time);
            if (MeVo.instance.Level >= 60)
            {
                // Each of the three keys has its own persisted flag, so each popup appears at most
                // once per stored flag, even across later updates.
                if (!LocalVarManager.GetBool("OFF_HOOK_VIPSHOUYI_HAVE_FIRST_OPENED") && (msg.time.key == 1))
                {
                    LocalVarManager.SetBool("OFF_HOOK_VIPSHOUYI_HAVE_FIRST_OPENED", true);
                    Singleton<OffHookMode>.Instance.IsOpenExpAdd = true;
					// After half a second every other view is closed. The off-hook view is opened
					// if it is closed, or its exp-add window is shown if it is already open and
					// active.
					vp_Timer.In(0.5f, delegate()
					{
						ViewManager.CloseAllView(false, Singleton<OffHookView>.Instance);
						if(Singleton<OffHookView>.Instance.IsOpened == false)
						{
							Singleton<OffHookView>.Instance.OpenviewNew();
						}else if(Singleton<OffHookView>.Instance.IsOpened && Singleton<OffHookView>.Instance.gameObject.activeInHierarchy)
						{
							Singleton<OffHookMode>.Instance.OpenExpAddWin();
						}
					},null);
                }
                if (!LocalVarManager.GetBool("OFF_HOOK_TWO_SHOUYI_HAVE_FIRST_OPENED") && (msg.time.key == 100310))
                {
                    LocalVarManager.SetBool("OFF_HOOK_TWO_SHOUYI_HAVE_FIRST_OPENED", true);
                    Singleton<OffHookMode>.Instance.IsOpenExpAdd = true;
					vp_Timer.In(0.5f, delegate()
					{
						ViewManager.CloseAllView(false, Singleton<OffHookView>.Instance);
						if(Singleton<OffHookView>.Instance.IsOpened == false)
						{
							Singleton<OffHookView>.Instance.OpenviewNew();
						}else if(Singleton<OffHookView>.Instance.IsOpened && Singleton<OffHookView>.Instance.gameObject.activeInHierarchy)
						{
							Singleton<OffHookMode>.Instance.OpenExpAddWin();
						}
					},null);
                }
                if (!LocalVarManager.GetBool("OFF_HOOK_THREE_SHOUYI_HAVE_FIRST_OPENED") && (msg.time.key == 100311))
                {
                    LocalVarManager.SetBool("OFF_HOOK_THREE_SHOUYI_HAVE_FIRST_OPENED", true);
                    Singleton<OffHookMode>.Instance.IsOpenExpAdd = true;
					vp_Timer.In(0.5f, delegate()
					{
						ViewManager.CloseAllView(false, Singleton<OffHookView>.Instance);
						if(Singleton<OffHookView>.Instance.IsOpened == false)
						{
							Singleton<OffHookView>.Instance.OpenviewNew();
						}else if(Singleton<OffHookView>.Instance.IsOpened && Singleton<OffHookView>.Instance.gameObject.activeInHierarchy)
						{
							Singleton<OffHookMode>.Instance.OpenExpAddWin();
						}
					},null);
                }
            }
        }

		private void Fun_3_57(INetData data)
		{
			RoleOffHookInfoMsg_3_57 data2 = new RoleOffHookInfoMsg_3_57();
			data2.read(data.GetMemoryStream());
			Singleton<OffHookMode>.Instance.UpdateInfo(data2);
			Singleton<OffHookMode>.Instance.OpenTipsViewOrNewView();
		}

		private void Fun_3_60(INetData data)
		{
			RoleGetOffHookRewardMsg_3_60 data2 = new RoleGetOffHookRewardMsg_3_60();
			data2.read(data.GetMemoryStream());
			// isGet is set only when the stored info has a non-zero hook time.
			if (Singleton<OffHookMode>.Instance.info.hookTime != 0)
			{
				Singleton<OffHookMode>.Instance.isGet = true;
			}
			// Code 501 adds a message before the goods are cleared; every other code clears them
			// silently.
			if (data2.code == 501)
			{
                MessageManager.Show(LanguageManager.GetWord("OffHookControl_100"), MessageManager.ShowType.NORMAL, 0, null, null);
				Singleton<OffHookMode>.Instance.DeleteGoods();
			}
			else
			{
				Singleton<OffHookMode>.Instance.DeleteGoods();
			}
			// Asks for fresh info after each reward reply, and Fun_3_57 handles the answer.
			this.RequsetOffHookInfo();
		}

		public void RequsetOffHookInfo()
		{
			AppNet.gameNet.send(Module_3.write_3_57());
		}

		/// <summary>
		/// Its reply is handled by Fun_3_60, which then triggers a new info request.
		/// </summary>
		public void RequestGetGoods()
		{
			AppNet.gameNet.send(Module_3.write_3_60());
		}
	}
}
