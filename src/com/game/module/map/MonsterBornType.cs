/*
 * Ways a monster appears at birth, numbered one to four; zero is undefined.
 */
using UnityEngine;

namespace com.game.module.map
{
	public enum MonsterBornType
	{
		BornFromUnderground = 1,	//地底冒出
		BornFromSky = 2,			//天上掉出
		BornFromTeleport = 3,		//出现传送出现
		BornFromSkyBoss = 4,		//天上掉出boss

    }

}
