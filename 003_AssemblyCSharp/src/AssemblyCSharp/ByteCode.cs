/*
 * Holds a message as an 8-byte head and a body; the head's first Int32 is the type id, the second
 * the error code, and getLength adds head and body sizes.
 */
using System;
using System.Net.Sockets;

namespace AssemblyCSharp
{
	public class ByteCode
	{
		byte[] _head;
		byte[] _body;

		public ByteCode (int body_length)
		{
				_head = new byte[8];
				_body = new byte[body_length];
		}

		public int getTypeId ()
		{
				return BitConverter.ToInt32 (getHead (), 0);
		}

		public int getErrorCode ()
		{
				return BitConverter.ToInt32 (getHead (), 4);
		}

		public byte[] getHead ()
		{
				return _head;
		}

		public void setHead (byte[] value)
		{
				_head = value;
		}

		public byte[] getBody ()
		{
				return _body;
		}

		public void setBody (byte[] value)
		{
				_body = value;
		}

		public int getLength ()
		{
				return _head.Length + _body.Length;
		}
	}
}
