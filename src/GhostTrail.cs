/*
 * Leaves fading afterimages of this object and its children: while PlayGhost is true, a coroutine
 * snapshots every skinned mesh (and, optionally, every mesh filter) at each Interval into one
 * world-space mesh. Each snapshot waits in tmp for delayFrame LateUpdate calls, then moves to
 * mImageList. There it is drawn every frame with its own copy of EffectMaterial, its alpha fading
 * to zero over FadeoutTime, and it is destroyed once expired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XLua;
using com.game.module.test;

[Hotfix(HotfixFlag.Stateless)]
public class GhostTrail : MonoBehaviour {

    public bool IncludeMeshFilter = true;
    public Material EffectMaterial;
    private Shader shader;
    public float Interval = 0.05f;
    public float FadeoutTime = 0.6f;
    public bool PlayGhost = false;
    private bool _isPlay = false;
    public class GhostImange
    {
        public Mesh mesh;
        public Material material;
        public Matrix4x4 matrix;
        public float duration;
        public float time;
        public int frame;
    }

    private int delayFrame = 1;
    List<GhostImange> tmp = new List<GhostImange>();
    List<GhostImange> mImageList = new List<GhostImange>();

    Color color = new Color(15f/255f, 39/ 255f, 191/ 255f, 0.8235294f);
    private int count = 0;

    void Awake()
    {
        shader = Shader.Find("AboutVFX/GhostTrail");
        EffectMaterial = new Material(shader);
        EffectMaterial.SetColor("_TintColor",color);
    }


    public void Play(float fadeTime=0.28f,float interval=0.03f,bool includeMeshFilter=true)
    {
        FadeoutTime = fadeTime;
        Interval = interval;
        IncludeMeshFilter = includeMeshFilter;
        StartGhost();
    }


    public void ChangeColor(Color color)
    {
        this.color = color;
        EffectMaterial.SetColor("_TintColor", this.color);
    }

    public void StartGhost()
    {
        PlayGhost = _isPlay = true;
        CoroutineManager.StartCoroutine(AddGhostTrailImage(), true);
    }

    public void StopGhost()
    {
        PlayGhost = _isPlay = false;
        CoroutineManager.StopCoroutine("AddGhostTrailImage");
    }

    IEnumerator AddGhostTrailImage()
    {
        while (PlayGhost)
        {
            CreateImage();
            yield return new WaitForSeconds(Interval);
        }
    }

    void Update()
    {

        // Lets PlayGhost be flipped directly, for example in the Inspector; StartGhost and
        // StopGhost set both flags, so this fires only once per change.
        if (_isPlay != PlayGhost)
        {
            _isPlay = PlayGhost;
            if (PlayGhost)
                StartGhost();
            else
                StopGhost();
        }
    }

    void CreateImage()
    {
        // 根据  SkinnedMeshRenderer 生成 残影效果
        var skinMesheRnderer=GetComponentsInChildren<SkinnedMeshRenderer>();
        MeshFilter[] meshFilters = null;
        int filterLen = 0;
        if (IncludeMeshFilter)
        {
            meshFilters = GetComponentsInChildren<MeshFilter>();
            filterLen = meshFilters.Length;
        }
        if (skinMesheRnderer.Length + filterLen <= 0)
        {
            // 没有自己的CombineMesh 返回
            return;
        }
        CombineInstance[] combineArry = new CombineInstance[skinMesheRnderer.Length + filterLen];
        int ndx = 0;
        // BakeMesh captures the current skinned pose, so each snapshot freezes the animation at
        // that moment.
        for (int i = 0; i < skinMesheRnderer.Length; i++)
        {
            SkinnedMeshRenderer smr = skinMesheRnderer[i];
            Mesh m = new Mesh();
            smr.BakeMesh(m);
            // Using localToWorldMatrix puts the combined mesh in world space, which is why
            // LateUpdate draws it with the identity matrix.
            combineArry[ndx] = new CombineInstance() { mesh = m, transform = smr.gameObject.transform.localToWorldMatrix, subMeshIndex = 0 };
            ndx += 1;
        }
        for (int i = 0; i < filterLen; i++)
        {
            MeshFilter mf = meshFilters[i];
            Mesh m = mf.sharedMesh != null ? mf.sharedMesh : mf.mesh;
            
            // Each mesh is copied so that the Destroy loop below removes only the copy and never
            // the filter's own mesh.
            Mesh copy = GameObject.Instantiate(m);
            combineArry[ndx] = new CombineInstance() { mesh = copy, transform = mf.gameObject.transform.localToWorldMatrix, subMeshIndex = 0 };
            ndx += 1;
        }
        Mesh mesh = new Mesh();
        // Merging submeshes yields a single submesh, so one material draws the whole snapshot;
        // only submesh 0 of each source is taken.
        mesh.CombineMeshes(combineArry,true);
        for (int j = 0; j < combineArry.Length; j++)
            Destroy(combineArry[j].mesh);

        // Each image gets its own material copy so its alpha can fade independently of the others.
        tmp.Add(new GhostImange() { mesh = mesh, material = new Material(EffectMaterial), time = FadeoutTime, duration = FadeoutTime });
    }



    void LateUpdate()
    {
        // The base alpha is read from the shared material every frame, so ChangeColor rescales the
        // fade of existing images while their RGB stays as copied.
        float baseAlpha = EffectMaterial.GetColor("_TintColor").a;
        bool bNeedRemove = false;

        foreach (var item in mImageList)
        {
            item.time -= Time.deltaTime;
            Color clr = item.material.GetColor("_TintColor");
            // With duration 0.28, time 0.14 and baseAlpha 0.8, alpha = 0.5 × 0.8 = 0.4; once time
            // goes negative, it clamps to 0.
            clr.a = Mathf.Max(0, item.time / item.duration) * baseAlpha;
            item.material.SetColor("_TintColor", clr);
            Graphics.DrawMesh(item.mesh, Matrix4x4.identity, item.material, this.gameObject.layer);
            if (item.time <= 0)
            {
                bNeedRemove = true;
            }
        }
        if (bNeedRemove)
        {
            // Only expired images are removed, and their mesh and material are destroyed to free
            // them.
            this.mImageList.RemoveAll(x => { if (x.time > 0) return false; Destroy(x.mesh); Destroy(x.material); return true; });
        }
        // The loop runs backwards so that RemoveAt does not skip entries; promoted images are
        // first drawn on the next LateUpdate.
        for (int i = tmp.Count - 1; i >= 0; i--)
        {
            var image = tmp[i];
            image.frame++;
            if (image.frame >= this.delayFrame)
            {
                mImageList.Add(image);
                tmp.RemoveAt(i);
            }
        }
    }
}
