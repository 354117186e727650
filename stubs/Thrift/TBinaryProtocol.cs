// Stand-in for the Apache Thrift C# runtime (synchronous subset).
using System;
using System.Buffers.Binary;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
	// Apache binary wire format: big-endian numbers, i32-length UTF-8 strings, struct begin/end write nothing.
	public class TBinaryProtocol : TProtocol
	{
		readonly byte[] buf = new byte[8];

		/// <summary>
		/// There are no strictRead or strictWrite flags as in Apache's constructor, since there are
		/// no message methods to carry a version header.
		/// </summary>
		public TBinaryProtocol(TTransport trans) : base(trans)
		{
		}

		void Put(int len)
		{
			Transport.Write(buf, 0, len);
		}

		byte[] Get(int len)
		{
			Transport.ReadAll(buf, 0, len);
			return buf;
		}

		int ReadSize()
		{
			int size = ReadI32();
			if (size < 0)
				throw new TProtocolException(TProtocolException.NEGATIVE_SIZE);
			return size;
		}

		public override void WriteStructBegin(TStruct struc)
		{
		}

		public override void WriteStructEnd()
		{
		}

		public override void WriteFieldBegin(TField field)
		{
			WriteTypeByte(field.Type);
			BinaryPrimitives.WriteInt16BigEndian(buf, field.ID);
			Put(2);
		}

		public override void WriteFieldEnd()
		{
		}

		public override void WriteFieldStop()
		{
			WriteTypeByte(TType.Stop);
		}

		public override void WriteMapBegin(TMap map)
		{
			WriteTypeByte(map.KeyType);
			WriteTypeByte(map.ValueType);
			WriteI32(map.Count);
		}

		public override void WriteMapEnd()
		{
		}

		public override void WriteListBegin(TList list)
		{
			WriteTypeByte(list.ElementType);
			WriteI32(list.Count);
		}

		public override void WriteListEnd()
		{
		}

		void WriteTypeByte(TType type)
		{
			buf[0] = (byte)type;
			Put(1);
		}

		public override void WriteBool(bool b)
		{
			buf[0] = (byte)(b ? 1 : 0);
			Put(1);
		}

		public override void WriteI32(int i32)
		{
			BinaryPrimitives.WriteInt32BigEndian(buf, i32);
			Put(4);
		}

		public override void WriteI64(long i64)
		{
			BinaryPrimitives.WriteInt64BigEndian(buf, i64);
			Put(8);
		}

		public override void WriteDouble(double d)
		{
			WriteI64(BitConverter.DoubleToInt64Bits(d));
		}

		public override void WriteString(string s)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			WriteI32(bytes.Length);
			Transport.Write(bytes, 0, bytes.Length);
		}

		public override TStruct ReadStructBegin()
		{
			return new TStruct("");
		}

		public override void ReadStructEnd()
		{
		}

		public override TField ReadFieldBegin()
		{
			TField field = new TField();
			field.Type = (TType)Get(1)[0];
			if (field.Type != TType.Stop)
				field.ID = BinaryPrimitives.ReadInt16BigEndian(Get(2));
			return field;
		}

		public override void ReadFieldEnd()
		{
		}

		public override TMap ReadMapBegin()
		{
			TType key = (TType)Get(1)[0];
			TType value = (TType)Get(1)[0];
			return new TMap(key, value, ReadSize());
		}

		public override void ReadMapEnd()
		{
		}

		public override TList ReadListBegin()
		{
			TType elem = (TType)Get(1)[0];
			return new TList(elem, ReadSize());
		}

		public override void ReadListEnd()
		{
		}

		public override TSet ReadSetBegin()
		{
			TType elem = (TType)Get(1)[0];
			return new TSet(elem, ReadSize());
		}

		public override void ReadSetEnd()
		{
		}

		public override bool ReadBool()
		{
			return Get(1)[0] == 1;
		}

		public override sbyte ReadByte()
		{
			return (sbyte)Get(1)[0];
		}

		public override short ReadI16()
		{
			return BinaryPrimitives.ReadInt16BigEndian(Get(2));
		}

		public override int ReadI32()
		{
			return BinaryPrimitives.ReadInt32BigEndian(Get(4));
		}

		public override long ReadI64()
		{
			return BinaryPrimitives.ReadInt64BigEndian(Get(8));
		}

		public override double ReadDouble()
		{
			return BitConverter.Int64BitsToDouble(ReadI64());
		}

		public override string ReadString()
		{
			byte[] bytes = new byte[ReadSize()];
			Transport.ReadAll(bytes, 0, bytes.Length);
			return Encoding.UTF8.GetString(bytes);
		}
	}
}
