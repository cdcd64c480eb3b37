/*
 * Declares the widget references and container list that the card's other partial files fill and
 * use.
 */
namespace Com.Game.Module.Trump
{
	using UnityEngine;
	using System.Collections.Generic;
	using com.game.module.test;

	public partial class LingBaoGroupItem : SimpleView
	{
		UISprite lockImg;
		UILabel lab_jiesuo;
		UILabel lab_desc;

		TrumpContainer lingbao;
		List<TrumpContainer> fabaoList;
		GameObject trumpTemp;

	}
}
