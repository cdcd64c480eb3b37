/*
 * Builds the client's module 36 duel packets as new MemoryStream objects, one static method per
 * action. The methods share no state and need no call order. Only the action byte and at most one
 * byte argument differ between them.
 */
using System;
using System.IO;

namespace Proto {
    /// <summary>
    /// Module 36, the one-on-one duel. Each writer returns a new stream holding the module byte, the action byte, then its
    /// arguments in order.
    /// </summary>
    public class Module_36 {
		/// <summary>
		/// write_36_1, 4, 5, 6 and 10 take no arguments, so their packets hold only 36 and the
		/// action number.
		/// </summary>
		public static MemoryStream write_36_1() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (36);
			stream.writeUByte (1);
			return stream;
		}
		public static MemoryStream write_36_4() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (36);
			stream.writeUByte (4);
			return stream;
		}
		public static MemoryStream write_36_5() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (36);
			stream.writeUByte (5);
			return stream;
		}
		public static MemoryStream write_36_6() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (36);
			stream.writeUByte (6);
			return stream;
		}
		public static MemoryStream write_36_10() {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (36);
			stream.writeUByte (10);
			return stream;
		}
		/// <summary>
		/// page, opr and result in the next three writers are each one raw byte, passed on without
		/// any range check.
		/// </summary>
		public static MemoryStream write_36_13(byte page) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (36);
			stream.writeUByte (13);
			stream.writeUByte(page);
			return stream;
		}
		public static MemoryStream write_36_14(byte opr) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (36);
			stream.writeUByte (14);
			stream.writeUByte(opr);
			return stream;
		}
		public static MemoryStream write_36_16(byte result) {
			MemoryStream stream = new MemoryStream ();
			stream.writeUByte (36);
			stream.writeUByte (16);
			stream.writeUByte(result);
			return stream;
		}
    }
}
