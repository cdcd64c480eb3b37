using System;
using Proto;

namespace PCustomDataType
{
/// <summary>
/// A companion in a fight (TrumpMode names it; nothing reads its fields).
/// </summary>
[Serializable]
public class PPet : BaseProto
{
}
}
