using System.Collections.Generic;
using System.IO;

namespace Proto {
    /// <summary>
    /// Companion activation request.
    /// Each writer puts the module byte, then the action byte, then its arguments in order.
    /// </summary>
    public class Module_21 {
		//activate a companion
		public static MemoryStream write_21_8(ushort petId) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (21);
			stream.writeUByte (8);
			stream.writeUShort(petId);
			return stream;
		}
	}
}
