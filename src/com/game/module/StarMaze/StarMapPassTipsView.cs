/*
 * Popup with four buttons, each of which auto-paths the player to one of the maze map points "600"
 * to "603". Init binds the buttons and enables them according to StarMazeMode.Pos. Each click
 * handler looks up its point and starts AutoRoad movement only on a maze map where that point
 * exists. It then closes the view whether or not movement started.
 */
using UnityEngine;
using com.game.module.test;

using com.game.Public.Confirm;
using com.elrinia.bases.display.character;
using com.game;
using com.elrinia.bases.display.effect;
using com.elrinia.bases.display;
using com.elrinia.bases.display.controler;
using com.game.Public.Message;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.autoroad;

namespace com.game.module.StarMaze
{
	public class StarMapPassTipsView : BaseView<StarMapPassTipsView>
	{
		private Button Btn_A;
		private Button Btn_B;
		private Button Btn_C;
		private Button Btn_D;
		private Button btn_Close;

		public override string url
		{
			get
			{
				return "UI/StarMazeActivity/StarMapPassTipsView.assetbundle";
			}
		}
		
		public override com.game.module.test.ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
                return true;
			}
		}

		protected override void Init()
        {
            Btn_A = FindInChild<Button>("btn_A");
            Btn_B = FindInChild<Button>("btn_B");
            Btn_C = FindInChild<Button>("btn_C");
            Btn_D = FindInChild<Button>("btn_D");
            btn_Close = FindInChild<Button>("btn_close");
            // The close button only closes the view and starts no movement.
            btn_Close.onClick = delegate(GameObject e)
            {
                CloseView();
            };
            Btn_A.onClick = AutoGotoAPoint;
            Btn_B.onClick = AutoGotoBPoint;
            Btn_C.onClick = AutoGotoCPoint;
            Btn_D.onClick = AutoGotoDPoint;

            // Pos 0 enables all four buttons. Pos 1, 2, 3 and 4 enable only A, B, C or D
            // respectively. Pos is read only here in Init, and nothing else in this class
            // re-evaluates it.
            switch (Singleton<StarMazeMode>.Instance.Pos)
            {
                case 0:
                    {
                        Btn_A.isEnabled = true;
                        Btn_B.isEnabled = true;
                        Btn_C.isEnabled = true;
                        Btn_D.isEnabled = true;
                        break;
                    }
                case 1:
                    {
                        Btn_A.isEnabled = true;
                        Btn_B.isEnabled = false;
                        Btn_C.isEnabled = false;
                        Btn_D.isEnabled = false;
                        break;
                    }
                case 2:
                    {
                        Btn_A.isEnabled = false;
                        Btn_B.isEnabled = true;
                        Btn_C.isEnabled = false;
                        Btn_D.isEnabled = false;
                        break;
                    }
                case 3:
                    {
                        Btn_A.isEnabled = false;
                        Btn_B.isEnabled = false;
                        Btn_C.isEnabled = true;
                        Btn_D.isEnabled = false;
                        break;
                    }
                case 4:
                    {
                        Btn_A.isEnabled = false;
                        Btn_B.isEnabled = false;
                        Btn_C.isEnabled = false;
                        Btn_D.isEnabled = true;
                        break;
                    }
                // Any other Pos value leaves every button's enabled state as it was.
                default:
                    break;
            }
		}

        /// <summary>
        /// Nothing further happens after opening; all setup is done in Init.
        /// </summary>
        protected override void HandleAfterOpenView()
        {

        }

		/// <summary>
		/// 自动寻路
		/// </summary>
		/// <param name="go"></param>
		private void AutoGotoAPoint(GameObject go)
		{
            // Point "600" belongs to button A, and B, C and D use "601", "602" and "603".
            MapPointDisplay p = AppMap.Instance.GetMapPoint("600");
            // If the map is not a maze map or the point is missing, no movement starts, but the
            // view still closes below.
            if (MapParser.Instance.isMazeMap && p != null)
            {
                // The point's vo X becomes world x, its vo Y becomes world z, and height is 0. For
                // example, X=12 and Y=30 give the target (12, 0, 30).
                AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler,
                    new Vector3(p.GetVo().X, 0, p.GetVo().Y), 0, null, false, true);

            }


            // Closing runs on every click, whether or not movement was started.
            CloseView();


		}

        private void AutoGotoBPoint(GameObject go)
        {
            // Same flow as AutoGotoAPoint, using point "601".
            MapPointDisplay p = AppMap.Instance.GetMapPoint("601");
            if (MapParser.Instance.isMazeMap && p != null)
            {
                AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler,
                    new Vector3(p.GetVo().X, 0, p.GetVo().Y), 0, null, false, true);

            }
            CloseView();

        }

        private void AutoGotoCPoint(GameObject go)
        {
            // Same flow as AutoGotoAPoint, using point "602".
            MapPointDisplay p = AppMap.Instance.GetMapPoint("602");
            if (MapParser.Instance.isMazeMap && p != null)
            {
                AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler,
                    new Vector3(p.GetVo().X, 0, p.GetVo().Y), 0, null, false, true);

            }
            CloseView();


        }

        private void AutoGotoDPoint(GameObject go)
        {
            // Same flow as AutoGotoAPoint, using point "603".
            MapPointDisplay p = AppMap.Instance.GetMapPoint("603");
            if (MapParser.Instance.isMazeMap && p != null)
            {

                AutoRoad.intance.moveTo(AppMap.Instance.me.Controller as ActionControler,
                    new Vector3(p.GetVo().X, 0, p.GetVo().Y), 0, null, false, true);

            }
            CloseView();
        }

    }
}
