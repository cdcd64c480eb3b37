using System;
using com.game.module.login;
using com.game.module.login.rolecreate;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace com.game.module.rolecreate
{
	/// <summary>
	/// Role creation: pick a job (its description shows beside it) and a sex, type or draw a
	/// random name, and create; the login control then enters the game with the new role.
	/// </summary>
	public class RoleCreateView : BaseView<RoleCreateView>
	{
		private bool canReturn;
		private Action openedCallback;
		private int job = 1;
		private byte sex = 1;
		private RoleCreateJobInfo jobInfo;
		private UIInput inputName;

		public override string url
		{
			get { return "UI/RoleCreate/RoleCreateView.assetbundle"; }
		}

		public override bool isDestroy
		{
			get { return true; }
		}

		/// <summary>
		/// canReturn shows the button back to the login screen; callback runs once the view is
		/// open (the intro closes itself there).
		/// </summary>
		public void OpenView(bool canReturn, Action callback)
		{
			this.canReturn = canReturn;
			openedCallback = callback;
			base.OpenView();
		}

		protected override void Init()
		{
			jobInfo = new RoleCreateJobInfo();
			jobInfo.buildView(FindChild("jobInfo"));
			for (int i = 1; i <= 3; i++)
			{
				FindInChild<Button>("job/" + i).onClick = OnJobClick;
			}
			FindInChild<Button>("sex/1").onClick = OnSexClick;
			FindInChild<Button>("sex/2").onClick = OnSexClick;
			inputName = FindInChild<UIInput>("name");
			FindInChild<Button>("btn_random").onClick = go => RandomName();
			FindInChild<Button>("btn_create").onClick = OnCreateClick;
			FindInChild<Button>("btn_back").onClick = OnBackClick;
		}

		protected override void HandleAfterOpenView()
		{
			FindChild("btn_back").SetActive(canReturn);
			jobInfo.SetJob(job);
			Singleton<RoleRandomNameMode>.Instance.LoadRandomNameData(RandomName);
			if (openedCallback != null)
			{
				Action callback = openedCallback;
				openedCallback = null;
				callback();
			}
		}

		private void RandomName()
		{
			inputName.value = Singleton<RoleRandomNameMode>.Instance.getRandomName(sex, 0);
		}

		private void OnJobClick(GameObject go)
		{
			job = int.Parse(go.name);
			jobInfo.SetJob(job);
		}

		private void OnSexClick(GameObject go)
		{
			sex = byte.Parse(go.name);
			RandomName();
		}

		private void OnCreateClick(GameObject go)
		{
			string name = Singleton<RoleRandomNameMode>.Instance.CheckName(inputName.value.Trim());
			if (name == string.Empty)
			{
				MessageManager.Show(LanguageManager.GetWord("RoleCreateView_100"));
				return;
			}
			Singleton<LoginControl>.Instance.CreateRole(name, (byte)job, sex);
		}

		private void OnBackClick(GameObject go)
		{
			CloseView();
			AppNet.gameNet.close();
			Singleton<LoginView>.Instance.OpenView();
		}
	}
}
