/*
 * Holds one skill-combo state from a server message, converting its millisecond cooldown to
 * seconds and an absolute expiry time.
 */
using Proto;
using com.game.module.test;

/// <summary>
/// 技能连击数据
/// </summary>
public class SeqKillData
{
    public ushort count;//当前连击数
    public float cd;
    public float endTime;
    public SeqKillData(SkillSeqKillMsg_13_30 ssk)
    {
        count = ssk.count;
        cd = ssk.cd * 0.001f;
        endTime = ssk.cd * 0.001f + UnityEngine.Time.realtimeSinceStartup;
    }
}
