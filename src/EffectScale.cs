/*
 * Once at start, multiplies the start size and start speed of every child particle system,
 * inactive ones included, by one factor read from the transform.
 */
using UnityEngine;

/// <summary>
/// 计算特效缩放并应用到它的所有粒子效果上
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class EffectScale : MonoBehaviour
{
    private void Start()
    {
        // Element 0 is m00; for an unrotated transform it is the inverse of the world x scale, so
        // a world scale of 2 gives 0.5.
        float scale = transform.worldToLocalMatrix[0];
        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>(true);
        foreach (var particle in particles)
        {
            particle.Stop();
            particle.startSize *= scale;
            particle.startSpeed *= scale;
            particle.Play();
        }
        enabled = false;
    }
}
