/// <summary>
/// The contract kinds, one tab each in ContractView; the value is the contract row's type.
/// </summary>
public enum ContractType
{
	TYPE_HP = 1,
	TYPE_ATK = 2,
	TYPE_DEF_M = 3,
	TYPE_DEF_P = 4
}
