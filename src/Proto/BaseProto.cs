using System.Collections.Generic;
using System.IO;

namespace Proto
{
	/// <summary>
	/// Base of every message and record. Subclasses read their own fields; SetExData keeps the
	/// extra fields that the Lua side reads for them (MyXLua.ReadForPType / ReadForProto).
	/// </summary>
	public class BaseProto
	{
		private Dictionary<string, object> exData;

		public virtual void read(MemoryStream msdata)
		{
		}

		public static int getCode()
		{
			return 0;
		}

		public void SetExData(string name, object value)
		{
			if (exData == null)
				exData = new Dictionary<string, object>();
			exData[name] = value;
		}
	}
}
