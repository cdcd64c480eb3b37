/*
 * Declares an empty view type that takes all its behavior from BaseView.
 */
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using UnityEngine;

public class TabView : BaseView<TabView>
{

}
