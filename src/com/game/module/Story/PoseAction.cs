/*
 * Story step that plays a pose as a one-shot spell. It reuses SpellAction's playback, filling its
 * fields from the id, pose, delay and block attributes, with repeat forced off.
 */
using System;
using UnityEngine;

using com.game;
using com.game.module.test;
using com.game.vo;
using com.elrinia.bases.controller;
using com.elrinia.bases.display.character;

namespace Com.Game.Module.Story
{
	public class PoseAction : SpellAction
	{
		public override void ParseNode (XMLNode node)
		{
			BaseParseNode (node);
			createId = node.GetValue ("@id");
			skill = System.Convert.ToInt32 (node.GetValue ("@pose"));
			repeat = false;
			delay = System.Convert.ToSingle (node.GetValue ("@delay"));
			block = System.Convert.ToBoolean (node.GetValue ("@block"));
		}
	}
}
