/// <summary>
/// Which formation a set of companions belongs to. First and Second are the player's own sets
/// (the toggles of TrumpListView are named "1" and "2"); the others are the formations of the
/// other modes. The value is the set byte of PTrumpSet and the DataUpdate code of LingBaoGroupPanel.
/// </summary>
public enum TRUMP_GROUP_TYPE
{
	NORMAL = 0,
	First = 1,
	Second = 2,
	Temp = 100,
	DOU_ZHAN_FA_CHANG = 101,
	DianFengDuiJue = 102,
	FENG_YUN_BANG = 103,
	ZiFuAttack = 104,
	ZiFuDefense = 105,
}
