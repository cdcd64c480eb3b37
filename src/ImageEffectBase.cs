/*
 * Base for camera image effects: Start disables the component if image effects or the shader are
 * unsupported, and subclasses get a lazily built material that OnDisable destroys.
 */
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
[RequireComponent(typeof (Camera))]

[AddComponentMenu("")]
public class ImageEffectBase : UnityEngine.MonoBehaviour  {
	
	public Shader shader;
	private Material m_Material;
	
 	protected virtual void Start () 	
	{
		if (!SystemInfo.supportsImageEffects) 	
		{
			enabled = false;
			return;
		}		
		if (!shader || !shader.isSupported)
			enabled = false;
	}
	
	protected Material material 
	{
		get 		
		{
			if (m_Material == null) 			
			{
				m_Material = new Material (shader);
				// A HideAndDontSave material is never cleaned up automatically, so OnDisable must
				// destroy it.
				m_Material.hideFlags = HideFlags.HideAndDontSave;		
			}
			return m_Material;
		}	
	}	
	
	protected virtual void OnDisable() 
	{
		if( m_Material ) 
		{
			DestroyImmediate( m_Material );
		}
	}
}
