/*
 * Holds one int type and one uint time as a two-field protobuf message with hand-written Read and
 * Write, and serves as the element type of TankData's three lists.
 */
using System;
using ProtoBuf;
using SimpleFramework;
using ProtoBuf.Net;

namespace game_common.net_msg
{
	[System.Serializable]
	[ProtoContract(Name = @"TimeData")]
	public class TimeData : ProtoBuf.Net.Msg
	{

		public TimeData()
		{
			_MsgId = 2349897358;
		}
		[ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type = default(int);

		[ProtoMember(2, IsRequired = false, Name = @"time", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint time = default(uint);

		public override void Read(global::ProtoBuf.ProtoReader reader)
		{
			int num;
			// ReadFieldHeader returns 0 at the end of this message or of the enclosing sub-item,
			// so Read never consumes the parent's fields.
			while (((num = reader.ReadFieldHeader()) > 0))
			{
				switch (num)
				{
					case 1:
						this.type = reader.ReadInt32();
						break;
					case 2:
						this.time = reader.ReadUInt32();
						break;
					default:
						reader.SkipField();
						break;
				}
			}
		}
		/// <summary>
		/// Both fields are omitted when 0, so a TimeData with type 0 and time 0 writes no bytes;
		/// nested in TankData, it becomes an empty element that decodes back to zeros.
		/// </summary>
		public override void Write(global::ProtoBuf.ProtoWriter writer)
		{
			if (this.type != default(int))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.type, writer);
			}
			if (this.time != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(this.time, writer);
			}
		}
	}
}
