/// <summary>
/// Plain data holder: a map id, 16-bit x/y coordinates and a randomisation flag.
/// </summary>
internal class FlyData
{
    public uint mapId;
    public ushort x;
    public ushort y;
    public bool needRandom;
}
