using System;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A record the generated hot-fix bridge hands back from Lua; no code reads its fields.
/// </summary>
[Serializable]
public class PSkill : BaseProto
{
}
}
