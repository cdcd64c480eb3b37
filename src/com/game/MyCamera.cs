using System;
using UnityEngine;

namespace com.game
{
	/// <summary>
	/// The scene camera: it follows MeTransform from a fixed offset each frame unless stopMove is
	/// set, and can be sent to a point or zoomed for story and battle scenes.
	/// </summary>
	public class MyCamera : MonoBehaviour
	{
		/// <summary>
		/// While set, the camera stays where it is.
		/// </summary>
		public static bool stopMove;

		public Camera MainCamera;

		public Camera UiCamera;

		/// <summary>
		/// What the camera follows (the hero unless a scene hands it something else).
		/// </summary>
		public Transform MeTransform;

		public Vector3 offset = new Vector3(0f, 10f, -8f);

		public float lerpSpeed = 5f;

		private float normalFieldOfView = 60f;

		private Vector3 tweenTarget;

		private Action tweenArrived;

		private void LateUpdate()
		{
			if (stopMove || MainCamera == null)
			{
				return;
			}
			if (tweenArrived != null)
			{
				if (Move(tweenTarget, true, true, false))
				{
					Action arrived = tweenArrived;
					tweenArrived = null;
					arrived();
				}
			}
			else if (MeTransform != null)
			{
				Move(MeTransform.position, true, true, false);
			}
		}

		/// <summary>
		/// Moves the camera toward its place above target: at once when jump or not lerp, else a
		/// step of the way. With moveHeight false the camera keeps its height. True once it is
		/// there.
		/// </summary>
		public bool Move(Vector3 target, bool lerp, bool moveHeight, bool jump)
		{
			Transform cam = MainCamera.transform;
			Vector3 place = target + offset;
			if (!moveHeight)
			{
				place.y = cam.position.y;
			}
			cam.position = (jump || !lerp) ? place : Vector3.Lerp(cam.position, place, Mathf.Clamp01(lerpSpeed * Time.deltaTime));
			return Vector3.Distance(cam.position, place) < 0.01f;
		}

		/// <summary>
		/// Sends the camera to point instead of MeTransform; arrived runs when it gets there.
		/// </summary>
		public void StartMoveToPointTween(Vector3 point, Action arrived)
		{
			tweenTarget = point;
			tweenArrived = arrived;
		}

		/// <summary>
		/// Narrows the view to value (field of view) over duration seconds.
		/// </summary>
		public void ZoomCamera(float value, float duration)
		{
			StopAllCoroutines();
			StartCoroutine(Zoom(value, duration));
		}

		public void toNormal()
		{
			ZoomCamera(normalFieldOfView, 0.5f);
		}

		private System.Collections.IEnumerator Zoom(float value, float duration)
		{
			float from = MainCamera.fieldOfView;
			for (float t = 0f; t < duration; t += Time.deltaTime)
			{
				MainCamera.fieldOfView = Mathf.Lerp(from, value, t / duration);
				yield return null;
			}
			MainCamera.fieldOfView = value;
		}
	}
}
