/*
 * Displays a player avatar on an NGUI widget, falling back to the job's default head sprite in the
 * CommonIcon atlas. Visibility is polled in LateUpdate about once per second against the widget's
 * camera, and only a visible icon resolves its eTag. It either loads the file RoleMode keeps for
 * the role, when the eTag matches the one stored in PlayerPrefs, or requests a download and waits
 * for RoleMode's image event. Loaded textures are shared between instances through static
 * dictionaries keyed by eTag with a reference count, and an in-flight list makes concurrent
 * instances wait instead of fetching the same eTag twice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.main
{
	public class HeadSpriteIcon : MonoBehaviour
	{
		public UISprite spr_img;

		public UITexture tex_img;

		public ulong roleID;

		public byte job;

		public string eTag;

		public bool isRect;

		private bool isAddTexture;

		/// <summary>
		/// Shared by all instances: the texture loaded for each eTag.
		/// </summary>
		private static Dictionary<string, Texture2D> cachedAssets = new Dictionary<string, Texture2D>();

		/// <summary>
		/// Number of instances holding each cached texture; ClearCache destroys the texture when
		/// the last holder releases it.
		/// </summary>
		private static Dictionary<string, int> cachedLinks = new Dictionary<string, int>();

		/// <summary>
		/// eTags currently being downloaded by some instance.
		/// </summary>
		private static List<string> loadingEtag = new List<string>();

		/// <summary>
		/// Per-instance count of textures this icon has destroyed; on the eleventh it resets and
		/// calls Resources.UnloadUnusedAssets.
		/// </summary>
		private int unIndex;

		/// <summary>
		/// eTag whose cached texture this instance holds a reference to; null when it holds none.
		/// </summary>
		private string loadETag;

		private bool visible;

		private Camera gameCamera;

		private float upDateTime;

		private void Awake()
		{
			this.spr_img = base.gameObject.GetComponent<UISprite>();
			this.tex_img = base.gameObject.GetComponent<UITexture>();
			// The texture stays hidden until LoadTexture has an image to show.
			this.tex_img.enabled = false;
		}

		public void SetInfo(ulong roleID, byte job, string EtagVal, bool isRect = true)
		{
			this.roleID = roleID;
			this.job = job;
			this.isRect = isRect;
			this.eTag = EtagVal;
			// While off-screen the eTag is only stored, and rectangular icons show the default
			// sprite; loading waits for _OnBecameVisible.
			if (this.visible)
			{
				this._SetInfo();
			}
			else if (this.spr_img && isRect)
			{
				this.ShowNormalAvatar();
			}
		}

		private void _SetInfo()
		{
			if (string.IsNullOrEmpty(this.eTag))
			{
				this.ClearCache();
				this.ShowNormalAvatar();
				return;
			}
			// A stored eTag equal to the current one means the local file is current; otherwise a
			// download is requested, and OnImageUpdate loads the file once RoleMode reports it.
			string key = this.roleID.ToString() + "AVATAR_ETAG";
			string @string = PlayerPrefs.GetString(key);
			if (this.eTag == @string)
			{
				this.SetFilePath(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(this.roleID.ToString()));
			}
			else
			{
				global::com.game.AppNet.main.ReqDowloadAvatar(this.roleID.ToString(), this.eTag);
			}
		}

		public void SetFilePath(string url)
		{
			Debug.LogWarning("SetFilePath:" + url);
			CoroutineManager.StartCoroutine(this.LoadTexture("file://" + url), true);
		}

		private void OnDestroy()
		{
			// Drops the event subscription and this icon's share of the cached texture.
			Singleton<RoleMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.OnImageUpdate);
			this.ClearCache();
		}

		private void ClearCache()
		{
			if (string.IsNullOrEmpty(this.loadETag))
			{
				return;
			}
			// The last holder destroys the texture and removes both entries; others only
			// decrement. Example: two icons share an eTag (count 2); the first to clear leaves 1,
			// the second destroys it.
			if (HeadSpriteIcon.cachedLinks[this.loadETag] == 1)
			{
				HeadSpriteIcon.cachedLinks.Remove(this.loadETag);
				UnityEngine.Object.Destroy(HeadSpriteIcon.cachedAssets[this.loadETag]);
				HeadSpriteIcon.cachedAssets.Remove(this.loadETag);
				this.unIndex++;
				if (this.unIndex > 10)
				{
					this.unIndex = 0;
					Resources.UnloadUnusedAssets();
				}
			}
			else
			{
				HeadSpriteIcon.cachedLinks[this.loadETag]--;
			}
			this.loadETag = null;
		}

		private IEnumerator LoadTexture(string url)
		{
			if (!this.tex_img)
			{
				yield break;
			}
			// eTag is captured at the start so that a SetInfo call during the wait or download
			// makes this load give up.
			string tag = this.eTag;
			if (this.loadETag == tag)
			{
				yield break;
			}
			// Releases the previously held texture before taking another.
			this.ClearCache();
			int time = 0;
			// Waits a frame at a time while another instance loads the same eTag, for at most 300
			// frames; the Remove then clears the entry so a timed-out load stops blocking later
			// ones.
			while (HeadSpriteIcon.loadingEtag.Contains(tag) && time < 300)
			{
				yield return 0;
				time++;
			}
			HeadSpriteIcon.loadingEtag.Remove(tag);
			if (!this.tex_img || tag != this.eTag)
			{
				yield break;
			}
			// Another instance already loaded it, so the texture is reused and one reference
			// added.
			if (HeadSpriteIcon.cachedAssets.ContainsKey(tag))
			{
				this.spr_img.enabled = false;
				this.tex_img.enabled = true;
				this.tex_img.mainTexture = HeadSpriteIcon.cachedAssets[tag];
				HeadSpriteIcon.cachedLinks[tag]++;
				this.loadETag = tag;
				yield break;
			}
			// Marks the eTag as loading so other instances wait in the loop above.
			HeadSpriteIcon.loadingEtag.Add(tag);
			using (WWW www = new WWW(url))
			{
				yield return www;
				HeadSpriteIcon.loadingEtag.Remove(tag);
				if (!this.tex_img || tag != this.eTag)
				{
					www.Dispose();
				}
				else
				{
					// A request error gives null, which falls back to the default sprite.
					Texture2D texture = (www.error == null) ? www.texture : null;
					if (texture != null)
					{
						this.spr_img.enabled = false;
						this.tex_img.enabled = true;
						texture.filterMode = FilterMode.Bilinear;
						this.loadETag = tag;
						if (tag == this.eTag)
						{
							this.tex_img.mainTexture = texture;
							HeadSpriteIcon.cachedAssets.Add(tag, texture);
							HeadSpriteIcon.cachedLinks.Add(tag, 1);
						}
					}
					else
					{
						this.ShowNormalAvatar();
					}
					www.Dispose();
				}
			}
		}

		private void ShowNormalAvatar()
		{
			if (this.spr_img)
			{
				this.spr_img.enabled = true;
				UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
				string playerHeadSpriteName = Singleton<RoleMode>.Instance.GetPlayerHeadSpriteName(this.job);
				// Atlas and sprite are reassigned only when they differ from the current ones.
				if (atlas != this.spr_img.atlas || !playerHeadSpriteName.Equals(this.spr_img.spriteName))
				{
					this.spr_img.atlas = atlas;
					this.spr_img.spriteName = playerHeadSpriteName;
				}
			}
			if (this.tex_img)
			{
				this.tex_img.enabled = false;
			}
		}

		private void _OnBecameVisible()
		{
			this.visible = true;
			this._SetInfo();
			Singleton<RoleMode>.Instance.dataUpdatedWithParam += new DataUpateHandlerWithParam(this.OnImageUpdate);
		}

		private void _OnBecameInvisible()
		{
			this.visible = false;
			Singleton<RoleMode>.Instance.dataUpdatedWithParam -= new DataUpateHandlerWithParam(this.OnImageUpdate);
		}

		private void _OnDisable()
		{
			this._OnBecameInvisible();
		}

		private void LateUpdate()
		{
			// On the first frame the timer is backdated by a random 0.1 to 0.5 s, so the first
			// check comes 0.5 to 0.9 s later and many icons do not poll on the same frame.
			if (this.upDateTime == 0f)
			{
				this.upDateTime = Time.realtimeSinceStartup - UnityEngine.Random.Range(0.1f, 0.5f);
			}
			else if (Time.realtimeSinceStartup > this.upDateTime + 1f)
			{
				this.upDateTime = Time.realtimeSinceStartup;
				if (this.gameCamera == null)
				{
					this.gameCamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
				}
				if (this.gameCamera == null)
				{
					return;
				}
				Vector3 vector = this.gameCamera.WorldToViewportPoint(base.transform.position);
				// Counts as on-screen within a 0.1 margin beyond the viewport; the visible flag
				// keeps the subscribe and unsubscribe calls from repeating.
				if (vector.x < -0.1f || vector.x > 1.1f || vector.y < -0.1f || vector.y > 1.1f)
				{
					if (this.visible)
					{
						this._OnBecameInvisible();
					}
				}
				else if (!this.visible)
				{
					this._OnBecameVisible();
				}
			}
		}

		/// <summary>
		/// param carries the role id as a string; only the icon for that role reacts, loading the
		/// new file or reverting to the default sprite on deletion.
		/// </summary>
		private void OnImageUpdate(object sender, int code, object param)
		{
			if (code == Singleton<RoleMode>.Instance.UPDATE_AVATAR_IMAGE)
			{
				string roleIdText = (string)param;
				if (ulong.Parse(roleIdText) == this.roleID)
				{
					this.SetFilePath(Singleton<RoleMode>.Instance.GetAvatarImageFilePath(roleIdText));
				}
			}
			else if (code == Singleton<RoleMode>.Instance.UPDATE_AVATAR_DELETE)
			{
				string roleIdText = (string)param;
				if (ulong.Parse(roleIdText) == this.roleID)
				{
					this.ShowNormalAvatar();
				}
			}
		}
	}
}
