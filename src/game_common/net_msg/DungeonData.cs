/*
 * Defines three protobuf-net message types, each a Msg subclass that sets a fixed message id in
 * its constructor and serializes its own fields in Read and Write overrides. Write emits a field
 * only when it differs from its initializer default, in ascending field-number order. Read walks
 * field headers until the data ends, assigns the field numbers it knows and skips the rest, so a
 * field left out on the wire comes back as that same default. A static Register method hands a
 * message type to a MsgFactory.
 */
namespace game_common.net_msg
{

	using System.Collections.Generic;
	
	
	/// <summary>
	/// Message with a list of names plus one optional name to add and one to remove; all three
	/// fields travel as length-delimited strings.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MsgNotifyViewer")]
	[global::System.Serializable]
	public class MsgNotifyViewer : global::ProtoBuf.Net.Msg
	{
		/// <summary>
		/// The constructor sets the inherited _MsgId, so every instance of this type carries the
		/// same id before any field is read or written.
		/// </summary>
		public MsgNotifyViewer()
		{
			_MsgId = (1674453425u);
		}
		
		/// <summary>
		/// The list is readonly and Read appends to it rather than replacing it, so reading into an
		/// instance that already holds names keeps the old entries ahead of the new ones.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"view_names", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public readonly List<string> view_names = new List<string>();

		/// <summary>
		/// The empty string is both the default and the "not sent" marker: Write skips an empty
		/// value, so a receiver cannot tell an explicit "" from an absent field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"add_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(@"")]
		public string add_name = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"remove_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(@"")]
		public string remove_name = "";
		
		/// <summary>
		/// ReadFieldHeader returns the next field number, or zero once this message's data is used
		/// up, which ends the loop. Unknown numbers go to SkipField, so data from a sender with
		/// extra fields can still be read.
		/// </summary>
		public override void Read(global::ProtoBuf.ProtoReader reader)
		{
			int num;
			while((num = reader.ReadFieldHeader()) > 0)
			{
				switch(num)
				{
					case 1:
						// Each repeated element has its own header. After the first string,
						// TryReadFieldHeader consumes the next header only if it is also field 1,
						// and otherwise leaves it for the outer loop. Field-1 elements that arrive
						// separated by other fields are still collected, because the switch
						// re-enters this case for each one.
						int followArrayField1 = reader.FieldNumber;
						do{ view_names.Add(reader.ReadString()); }
						while(reader.TryReadFieldHeader(followArrayField1));

						break;
					case 2:
						add_name = reader.ReadString();
						break;
					case 3:
						remove_name = reader.ReadString();
						break;
				default:
					reader.SkipField();
					break;
				}
			}
		}

		/// <summary>
		/// Each name gets its own header, key byte 0x0A (field 1 shifted left by 3, ORed with wire
		/// type 2 for length-delimited), then a length prefix and the UTF-8 bytes. An empty list
		/// writes nothing, and the reader then leaves view_names as it was.
		/// </summary>
		public override void Write(global::ProtoBuf.ProtoWriter writer)
		{
			
			
			if(view_names != null)
			{
				foreach(var value in view_names)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.ProtoWriter.WriteString(value, writer);
				}
			}
			// This mirrors the default of "" so that an unset name costs no bytes and reads back
			// as "".
			if(add_name != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(add_name, writer);
			}
			if(remove_name != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(remove_name, writer);
			}
		}
	}
	
	/// <summary>
	/// Message with four signed 32-bit values, each sent as a varint.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MsgBaseSyncInfo")]
	[global::System.Serializable]
	public class MsgBaseSyncInfo : global::ProtoBuf.Net.Msg
	{
		public MsgBaseSyncInfo()
		{
			_MsgId = (4007057472u);
		}
		
		/// <summary>
		/// TwosComplement means a plain varint rather than zigzag encoding, so a negative value
		/// such as a lefthp below zero takes ten bytes on the wire, while small positive values
		/// take one or two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int id = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"maxhp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int maxhp = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lefthp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int lefthp = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int camp = default(int);
		
		/// <summary>
		/// Each case overwrites its field, so if the same number appears twice in the data, the
		/// last value wins.
		/// </summary>
		public override void Read(global::ProtoBuf.ProtoReader reader)
		{
			int num;
			while((num = reader.ReadFieldHeader()) > 0)
			{
				switch(num)
				{
					case 1:
						id = reader.ReadInt32();
						break;
					case 2:
						maxhp = reader.ReadInt32();
						break;
					case 3:
						lefthp = reader.ReadInt32();
						break;
					case 4:
						camp = reader.ReadInt32();
						break;
				default:
					reader.SkipField();
					break;
				}
			}
		}

		/// <summary>
		/// Zero values are omitted, and a missing field reads back as its initializer default of 0,
		/// so a round trip preserves zero. For example, maxhp = 100 writes key byte 0x10 ((2
		/// &lt;&lt; 3) | 0 for varint) followed by the single byte 0x64.
		/// </summary>
		public override void Write(global::ProtoBuf.ProtoWriter writer)
		{
			if(id != default(int))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(id, writer);
			}
			if(maxhp != default(int))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(maxhp, writer);
			}
			if(lefthp != default(int))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(lefthp, writer);
			}
			if(camp != default(int))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(camp, writer);
			}
		}
	}
	
	/// <summary>
	/// Message with fifteen unsigned 32-bit slots; each slot's name number matches its field
	/// number.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MsgClientInfo")]
	[global::System.Serializable]
	public class MsgClientInfo : global::ProtoBuf.Net.Msg
	{
		public MsgClientInfo()
		{
			_MsgId = (838904006u);
		}
		
		/// <summary>
		/// Field numbers 1 to 15 all fit in a one-byte key, so each slot that is sent costs one key
		/// byte plus its varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"int1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int1 = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"int2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int2 = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"int3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int3 = default(uint);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"int4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int4 = default(uint);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"int5", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int5 = default(uint);
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"int6", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int6 = default(uint);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"int7", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int7 = default(uint);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"int8", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int8 = default(uint);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"int9", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int9 = default(uint);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"int10", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int10 = default(uint);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"int11", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int11 = default(uint);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"int12", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int12 = default(uint);
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"int13", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int13 = default(uint);
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"int14", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int14 = default(uint);
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"int15", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint int15 = default(uint);
		
		/// <summary>
		/// Each known number is read as an unsigned varint into the slot with the same number.
		/// Numbers above 15 or below 1 are skipped.
		/// </summary>
		public override void Read(global::ProtoBuf.ProtoReader reader)
		{
			int num;
			while((num = reader.ReadFieldHeader()) > 0)
			{
				switch(num)
				{
					case 1:
						int1 = reader.ReadUInt32();
						break;
					case 2:
						int2 = reader.ReadUInt32();
						break;
					case 3:
						int3 = reader.ReadUInt32();
						break;
					case 4:
						int4 = reader.ReadUInt32();
						break;
					case 5:
						int5 = reader.ReadUInt32();
						break;
					case 6:
						int6 = reader.ReadUInt32();
						break;
					case 7:
						int7 = reader.ReadUInt32();
						break;
					case 8:
						int8 = reader.ReadUInt32();
						break;
					case 9:
						int9 = reader.ReadUInt32();
						break;
					case 10:
						int10 = reader.ReadUInt32();
						break;
					case 11:
						int11 = reader.ReadUInt32();
						break;
					case 12:
						int12 = reader.ReadUInt32();
						break;
					case 13:
						int13 = reader.ReadUInt32();
						break;
					case 14:
						int14 = reader.ReadUInt32();
						break;
					case 15:
						int15 = reader.ReadUInt32();
						break;
				default:
					reader.SkipField();
					break;
				}
			}
		}

		/// <summary>
		/// Only non-zero slots are written, in order 1 to 15. For example, int15 = 300 writes key
		/// 0x78 ((15 &lt;&lt; 3) | 0 = 120), then the varint bytes 0xAC 0x02: the low seven bits
		/// 0x2C are written with the continuation bit set, and the remaining 0b10 follows.
		/// </summary>
		public override void Write(global::ProtoBuf.ProtoWriter writer)
		{
			if(int1 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int1, writer);
			}
			if(int2 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int2, writer);
			}
			if(int3 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int3, writer);
			}
			if(int4 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int4, writer);
			}
			if(int5 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int5, writer);
			}
			if(int6 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int6, writer);
			}
			if(int7 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int7, writer);
			}
			if(int8 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int8, writer);
			}
			if(int9 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int9, writer);
			}
			if(int10 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int10, writer);
			}
			if(int11 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int11, writer);
			}
			if(int12 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int12, writer);
			}
			if(int13 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int13, writer);
			}
			if(int14 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int14, writer);
			}
			if(int15 != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(int15, writer);
			}
		}
	}

  /// <summary>
  /// Static holder for the registration call, so callers need no instance.
  /// </summary>
  public class DungeonData_register
  {
      /// <summary>
      /// Makes one RegCreator call on the factory passed in, with DungeonPlayerInfo as the type
      /// argument. A null factory throws NullReferenceException at that call.
      /// </summary>
      public static void Register(ProtoBuf.Net.MsgFactory factory)
      {
          factory.RegCreator<DungeonPlayerInfo>();
      }
  }
}
