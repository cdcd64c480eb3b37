/// <summary>
/// Codes of the basic field types of a message described in Lua (DataUtil): all below 100, where
/// the codes of the script-defined types start.
/// </summary>
public enum DataType
{
	SBYTE = 1,
	BYTE,
	SHORT,
	USHORT,
	INT,
	UINT,
	UINT64,
	STRING,
	BOOL,
	BOOL_ARRAY,
	STRING_ARRAY,
	BYTE_ARRAY,
	SHORT_ARRAY,
	INT_ARRAY,
	USHORT_ARRAY,
	UINT_ARRAY,
	BOOL_A_A,
	STRING_A_A,
	BYTE_A_A,
	SHORT_A_A,
	INT_A_A,
	USHORT_A_A,
	UINT_A_A,
	UINT_A_A_A
}
