/*
 * Builds the display for an escort-task character. CreateConvoy fills the vo's model and texture
 * bundle paths from its convey config. SetVo then runs the base setup and scales the root object
 * by model_ratio percent. AddScript wires an action controller, a convoy AI given the configured
 * speed, a hit-response controller and a guard effect. It also disables the cloth's box collider
 * and starts a coroutine that adds an NPC head label one second later.
 */
using System.Collections;

using com.game;

using UnityEngine;

namespace com.elrinia.bases.display.character
{
	public class ConvoyDisplay : ActionDisplay
	{
		public com.elrinia.bases.controller.GuardEffectControler effectController;

		public com.elrinia.bases.display.controler.ActionControler ActionControl;

		public override void SetVo(com.elrinia.bases.display.vo.DisplayVo vo, bool reset = true)
		{
			base.SetVo(vo, true);
			com.game.data.SysTaskConveyVo SysTaskConveyVo = (vo as com.game.vo.ConvoyTaskVo).SysTaskConveyVo;
			// model_ratio is a percentage, so a value of 150 gives a uniform scale of 1.5.
			float scale = SysTaskConveyVo.model_ratio * 0.01f;
			base.GoBase.transform.localScale = new Vector3(scale, scale, scale);
		}

		public static ConvoyDisplay CreateConvoy(com.game.vo.ConvoyTaskVo vo)
		{
			ConvoyDisplay convoyDisplay = new ConvoyDisplay();
			vo.ModelID = vo.SysTaskConveyVo.model.ToString();
			vo.ModelByte = vo.SysTaskConveyVo.model_url;
			// ModelByte picks the asset folder: 0 for NPC, 1 for Monster, 2 for Role; any other
			// value leaves ClothUrl and Mapping as they were.
			if (vo.ModelByte == 0)
			{
				vo.ClothUrl = "Model/NPC/" + vo.SysTaskConveyVo.model + "/Model/BIP.assetbundle";
				vo.Mapping = "Model/NPC/" + vo.SysTaskConveyVo.model + "/FBX/Materials/" + vo.SysTaskConveyVo.print + ".assetbundle";
			}
			else if (vo.ModelByte == 1)
			{
				vo.ClothUrl = "Model/Monster/" + vo.SysTaskConveyVo.model + "/Model/BIP.assetbundle";
				vo.Mapping = "Model/Monster/" + vo.SysTaskConveyVo.model + "/FBX/Materials/" + vo.SysTaskConveyVo.print + ".assetbundle";
			}
			else if (vo.ModelByte == 2)
			{
				// Role bundles are named after the model id rather than BIP.
				vo.ClothUrl = "Model/Role/" + vo.SysTaskConveyVo.model + "/Model/" + vo.SysTaskConveyVo.model + ".assetbundle";
				vo.Mapping = "Model/Role/" + vo.SysTaskConveyVo.model + "/FBX/Materials/" + vo.SysTaskConveyVo.print + ".assetbundle";
			}
			// The paths are filled first so the vo handed to SetVo already carries them.
			convoyDisplay.SetVo(vo, true);
			return convoyDisplay;
		}

		protected override void AddScript(GameObject go)
		{
			com.game.data.SysTaskConveyVo SysTaskConveyVo = (GetVo() as com.game.vo.ConvoyTaskVo).SysTaskConveyVo;
			// All wiring runs only when the object has no ActionControler yet, so a repeat call
			// adds no duplicate components.
			if (go.GetComponent<com.elrinia.bases.display.controler.ActionControler>() == null)
			{
				base.Controller = go.AddComponent<com.elrinia.bases.display.controler.ActionControler>();
				base.Controller.Me = this;
				com.elrinia.bases.display.controler.ActionControler actionControler = go.GetComponent<com.elrinia.bases.display.controler.ActionControler>();
				com.elrinia.bases.controller.ConvoyAiController convoyAiController = go.AddComponent<com.elrinia.bases.controller.ConvoyAiController>();
				convoyAiController.SetMoveSpeed(SysTaskConveyVo.speed);
				if (actionControler != null)
				{
					// The action controller gets the speed truncated to int, while the AI keeps
					// the float value.
					actionControler.ChangeSpeed((int)SysTaskConveyVo.speed);
				}
				convoyAiController.ActionController = base.Controller as com.elrinia.bases.display.controler.ActionControler;
				convoyAiController.MeController = base.Controller as com.elrinia.bases.display.controler.ActionControler;
				base.Controller.AiController = convoyAiController;
				com.elrinia.bases.controller.BeAttackedControllerBase beAttackedControllerBase = go.AddComponent<com.elrinia.bases.controller.BeAttackedControllerBase>();
				beAttackedControllerBase.meController = base.Controller as com.elrinia.bases.display.controler.ActionControler;
				base.Controller.BeAttackedController = beAttackedControllerBase;
				// The guard effect and the box collider are taken from GoCloth, not from go.
				effectController = NGUITools.AddMissingComponent<com.elrinia.bases.controller.GuardEffectControler>(base.GoCloth);
				effectController.SetVisible(true);
				base.BoxCollider = base.GoCloth.GetComponent<BoxCollider>();
				base.BoxCollider.enabled = false;
				// The coroutine is hosted by the controller component, so it runs only while that
				// component is active.
				base.Controller.StartCoroutine(CreateShowHeadInfo());
			}
		}

		private IEnumerator CreateShowHeadInfo()
		{
			yield return new WaitForSeconds(1f);
			GameObject temp_hud = com.game.module.hud.HudView.Instance.AddItem(Vo.Name, base.Controller.gameObject.transform, com.game.module.hud.HudView.Type.Npc, 18, default(Vector3));
		}

		private void DataUpdate(int code)
		{
		}

		/// <summary>
		/// Does nothing until AddScript has set effectController.
		/// </summary>
		internal void setEffectVisible(bool value = true)
		{
			if (effectController != null)
			{
				effectController.SetVisible(value);
			}
		}

		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
