/*
 * Each frame picks a render queue and writes it to the material of every Renderer on this object
 * and its children. A positive SpecifiedRQ is used as given; otherwise the value is the parent
 * widget's draw-call queue plus 3.
 */
using UnityEngine;

// 自动设置材质的renderqueue
// 应挂在一个Panel的子节点上（直接挂在Panel上不再自动处理），实际只处理自己及子结点的材质，可以避免由于脚本挂载失误的错误影响性能
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
class UIRQControl : MonoBehaviour
{
    public int CurRQ;
    public UIWidget bg;  // 将renderQueue的值设置为drawCall的值加上3
    public int SpecifiedRQ = 0; // 优先使用这里指定的值

    void Update()
    {
        if (SpecifiedRQ > 0)
        {
            setRQ(SpecifiedRQ);
        }
        else
        {
            if (bg == null)
            {
                // The found widget is kept in bg, so the parent search repeats only while none is
                // found.
                bg = GetComponentInParent<UIWidget>();
            }
            if (bg == null || bg.drawCall == null)
            {
                // No draw call exists yet, so this frame is skipped.
                return;
            }
            setRQ(bg.drawCall.renderQueue + 3);
        }
    }

    private void setRQ(int renderQueue)
    {
        var arr = gameObject.GetComponentsInChildren<Renderer>();
        foreach (var renderer in arr)
        {
            renderer.material.renderQueue = renderQueue;
            // CurRQ changes only when at least one Renderer is found.
            CurRQ = renderQueue;
        }
    }
}
