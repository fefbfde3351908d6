/*
 * Defines a tank record as a protobuf message of twenty-seven scalar fields and three repeated
 * lists of TimeData sub-messages, plus a helper that passes the message types to a MsgFactory.
 * Read walks the stream field by field, assigning scalars and appending nested TimeData items.
 * Write emits each scalar only when it differs from its sentinel default, and emits every list
 * element as a length-delimited sub-message. Most int fields use -1 as the unset value, while type
 * and the three uint fields use 0. The Write guards and the field initializers must agree on these
 * sentinels, so that absent fields decode back to the same value.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using SimpleFramework;
using ProtoBuf.Net;

namespace game_common.net_msg
{
	/// <summary>
	/// Groups the calls for TimeData, TankData and TankBlueprintData so that one call to Register
	/// passes all three types to the same factory.
	/// </summary>
	public class TankData_register
	{
		public static void Register(ProtoBuf.Net.MsgFactory factory)
		{
			factory.RegCreator<TimeData>();
		    factory.RegCreator<TankData>();
			factory.RegCreator<TankBlueprintData>();
		}
	}


	[System.Serializable]
	[ProtoContract(Name = @"TankData")]
	public class TankData : ProtoBuf.Net.Msg
	{

		/// <summary>
		/// Every new instance carries the same fixed _MsgId, which differs from the one TimeData
		/// sets.
		/// </summary>
		public TankData()
		{
			_MsgId = 2254115878;
		}
		/// <summary>
		/// type defaults to 0 and is omitted from output when 0, unlike the fields below, whose
		/// sentinel is -1.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type = default(int);

		/// <summary>
		/// -1 marks an absent value: Write skips the field when it equals -1, and Read leaves the
		/// initializer's -1 when the field is missing, so a real value of -1 cannot be told apart
		/// from unset. Any other value, including 0, is written; other negative values take
		/// ten-byte varints under protobuf's int32 encoding.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = @"maxhp", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int maxhp = -1;

		[ProtoMember(3, IsRequired = false, Name = @"lefthp", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int lefthp = -1;

		[ProtoMember(4, IsRequired = false, Name = @"damage", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int damage = -1;

		[ProtoMember(5, IsRequired = false, Name = @"speed_move", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int speed_move = -1;

		[ProtoMember(6, IsRequired = false, Name = @"reload_cd", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int reload_cd = -1;

		[ProtoMember(7, IsRequired = false, Name = @"rotation_body", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int rotation_body = -1;

		[ProtoMember(8, IsRequired = false, Name = @"rotation_turret", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int rotation_turret = -1;

		[ProtoMember(9, IsRequired = false, Name = @"fighting_value", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int fighting_value = -1;

		[ProtoMember(10, IsRequired = false, Name = @"level_turret", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int level_turret = -1;

		[ProtoMember(11, IsRequired = false, Name = @"level_gun", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int level_gun = -1;

		[ProtoMember(12, IsRequired = false, Name = @"level_armour", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int level_armour = -1;

		[ProtoMember(13, IsRequired = false, Name = @"level_engine", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int level_engine = -1;

		[ProtoMember(14, IsRequired = false, Name = @"level_wheel", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int level_wheel = -1;

		[ProtoMember(15, IsRequired = false, Name = @"type_curcoating", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int type_curcoating = -1;

		[ProtoMember(16, IsRequired = false, Name = @"type_cursign", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int type_cursign = -1;

		/// <summary>
		/// The three TimeData lists are readonly and start empty, so callers add to them in place
		/// rather than assigning new lists; each element travels as its own sub-message.
		/// </summary>
		[ProtoMember(17, Name = @"time_coats", DataFormat = DataFormat.Default)]
		public readonly List<TimeData> time_coats = new List<TimeData>();
		
		[ProtoMember(18, Name = @"time_signs", DataFormat = DataFormat.Default)]
		public readonly List<TimeData> time_signs = new List<TimeData>();
		
		[ProtoMember(19, Name = @"time_equip", DataFormat = DataFormat.Default)]
		public readonly List<TimeData> time_equip = new List<TimeData>();

		/// <summary>
		/// score through range, fields 20 to 27, follow the same -1 rule as fields 2 to 16.
		/// </summary>
		[ProtoMember(20, IsRequired = false, Name = @"score", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int score = -1;

		[ProtoMember(21, IsRequired = false, Name = @"sumlevel", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int sumlevel = -1;

		[ProtoMember(22, IsRequired = false, Name = @"sellcoin", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int sellcoin = -1;

		[ProtoMember(23, IsRequired = false, Name = @"realfighting_value", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int realfighting_value = -1;

		[ProtoMember(24, IsRequired = false, Name = @"quality", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int quality = -1;

		[ProtoMember(25, IsRequired = false, Name = @"crit_rate", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int crit_rate = -1;

		[ProtoMember(26, IsRequired = false, Name = @"miss_rate", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int miss_rate = -1;

		[ProtoMember(27, IsRequired = false, Name = @"range", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(-1)]
		public int range = -1;

		/// <summary>
		/// The three uint fields use 0 as their absent value, so a stored 0 is never written and
		/// decodes back as 0.
		/// </summary>
		[ProtoMember(28, IsRequired = false, Name = @"expiretime", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint expiretime = default(uint);

		[ProtoMember(29, IsRequired = false, Name = @"lefttimes", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint lefttimes = default(uint);

		[ProtoMember(30, IsRequired = false, Name = @"boughttimes", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint boughttimes = default(uint);

		/// <summary>
		/// Fills this instance from the reader's current message and assigns only the fields
		/// present in the stream, so reading into a reused instance keeps old values for absent
		/// fields and appends to lists that already hold items.
		/// </summary>
		public override void Read(global::ProtoBuf.ProtoReader reader)
		{
			int num;
			// ReadFieldHeader returns 0 at the end of the message, or at the end of the sub-item
			// when this is nested, which stops the loop; a scalar field seen twice keeps the later
			// value.
			while (((num = reader.ReadFieldHeader()) > 0))
			{
				switch (num)
				{
					case 1:
						this.type = reader.ReadInt32();
						break;
					case 2:
						this.maxhp = reader.ReadInt32();
						break;
					case 3:
						this.lefthp = reader.ReadInt32();
						break;
					case 4:
						this.damage = reader.ReadInt32();
						break;
					case 5:
						this.speed_move = reader.ReadInt32();
						break;
					case 6:
						this.reload_cd = reader.ReadInt32();
						break;
					case 7:
						this.rotation_body = reader.ReadInt32();
						break;
					case 8:
						this.rotation_turret = reader.ReadInt32();
						break;
					case 9:
						this.fighting_value = reader.ReadInt32();
						break;
					case 10:
						this.level_turret = reader.ReadInt32();
						break;
					case 11:
						this.level_gun = reader.ReadInt32();
						break;
					case 12:
						this.level_armour = reader.ReadInt32();
						break;
					case 13:
						this.level_engine = reader.ReadInt32();
						break;
					case 14:
						this.level_wheel = reader.ReadInt32();
						break;
					case 15:
						this.type_curcoating = reader.ReadInt32();
						break;
					case 16:
						this.type_cursign = reader.ReadInt32();
						break;
					case 17:
						{
							// The field number is saved so that TryReadFieldHeader below continues
							// the do-while only while the next header has the same number; a
							// header with any other number is left for the outer loop.
							var field_number = reader.FieldNumber;
							do
							{
								// StartSubItem limits reading to this element's length-delimited
								// bytes, so nested_value.Read stops at the element's end, and
								// EndSubItem returns the reader to the enclosing message. For
								// example, two consecutive field-17 entries become two TimeData
								// items, appended in stream order.
								SubItemToken token = ProtoReader.StartSubItem(reader);
								TimeData nested_value = new TimeData();
								nested_value.Read(reader);
								this.time_coats.Add(nested_value);
								ProtoReader.EndSubItem(token, reader);
							} while (reader.TryReadFieldHeader(field_number));
							break;
						}
					// Same pattern as time_coats; field-18 entries that are not adjacent still
					// land here, and each later run appends to the list.
					case 18:
						{
							var field_number = reader.FieldNumber;
							do
							{
								SubItemToken token = ProtoReader.StartSubItem(reader);
								TimeData nested_value = new TimeData();
								nested_value.Read(reader);
								this.time_signs.Add(nested_value);
								ProtoReader.EndSubItem(token, reader);
							} while (reader.TryReadFieldHeader(field_number));
							break;
						}
					// Field 19 fills time_equip the same way, one new TimeData per sub-message.
					case 19:
						{
							var field_number = reader.FieldNumber;
							do
							{
								SubItemToken token = ProtoReader.StartSubItem(reader);
								TimeData nested_value = new TimeData();
								nested_value.Read(reader);
								this.time_equip.Add(nested_value);
								ProtoReader.EndSubItem(token, reader);
							} while (reader.TryReadFieldHeader(field_number));
							break;
						}
					case 20:
						this.score = reader.ReadInt32();
						break;
					case 21:
						this.sumlevel = reader.ReadInt32();
						break;
					case 22:
						this.sellcoin = reader.ReadInt32();
						break;
					case 23:
						this.realfighting_value = reader.ReadInt32();
						break;
					case 24:
						this.quality = reader.ReadInt32();
						break;
					case 25:
						this.crit_rate = reader.ReadInt32();
						break;
					case 26:
						this.miss_rate = reader.ReadInt32();
						break;
					case 27:
						this.range = reader.ReadInt32();
						break;
					// Unsigned fields 28 to 30 are read with ReadUInt32 to match the WriteUInt32
					// calls in Write.
					case 28:
						this.expiretime = reader.ReadUInt32();
						break;
					case 29:
						this.lefttimes = reader.ReadUInt32();
						break;
					case 30:
						this.boughttimes = reader.ReadUInt32();
						break;
					// Unknown field numbers are skipped, nested contents included, so extra fields
					// in the stream do not fail the read.
					default:
						reader.SkipField();
						break;
				}
			}
		}
		/// <summary>
		/// Writes fields in ascending number order, each guarded by its sentinel; with every scalar
		/// at its default and every list empty, nothing is written.
		/// </summary>
		public override void Write(global::ProtoBuf.ProtoWriter writer)
		{
			if (this.type != default(int))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.type, writer);
			}
			// Only -1 is suppressed: maxhp = 0 writes a header for field 2 followed by the varint
			// 0, while maxhp = -1 writes nothing.
			if (this.maxhp != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.maxhp, writer);
			}
			if (this.lefthp != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.lefthp, writer);
			}
			if (this.damage != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.damage, writer);
			}
			if (this.speed_move != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.speed_move, writer);
			}
			if (this.reload_cd != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.reload_cd, writer);
			}
			if (this.rotation_body != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.rotation_body, writer);
			}
			if (this.rotation_turret != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.rotation_turret, writer);
			}
			if (this.fighting_value != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.fighting_value, writer);
			}
			if (this.level_turret != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.level_turret, writer);
			}
			if (this.level_gun != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.level_gun, writer);
			}
			if (this.level_armour != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.level_armour, writer);
			}
			if (this.level_engine != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.level_engine, writer);
			}
			if (this.level_wheel != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.level_wheel, writer);
			}
			if (this.type_curcoating != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.type_curcoating, writer);
			}
			if (this.type_cursign != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.type_cursign, writer);
			}
			// Each list element gets its own field-17 header with WireType.String. StartSubItem
			// and EndSubItem wrap the element's Write so that its byte length precedes its
			// contents, and an empty list writes nothing. Elements go out in list order, which
			// Read keeps by appending.
			if (time_coats != null)
			{
				foreach (var i in time_coats)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.String, writer);
					var token = ProtoWriter.StartSubItem(i, writer);
					i.Write(writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			if (time_signs != null)
			{
				foreach (var i in time_signs)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.String, writer);
					var token = ProtoWriter.StartSubItem(i, writer);
					i.Write(writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			if (time_equip != null)
			{
				foreach (var i in time_equip)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, writer);
					var token = ProtoWriter.StartSubItem(i, writer);
					i.Write(writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			if (this.score != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.score, writer);
			}
			if (this.sumlevel != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.sumlevel, writer);
			}
			if (this.sellcoin != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.sellcoin, writer);
			}
			if (this.realfighting_value != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.realfighting_value, writer);
			}
			if (this.quality != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.quality, writer);
			}
			if (this.crit_rate != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.crit_rate, writer);
			}
			if (this.miss_rate != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.miss_rate, writer);
			}
			if (this.range != -1)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(this.range, writer);
			}
			// expiretime, lefttimes and boughttimes are skipped when 0, matching their 0
			// initializers.
			if (this.expiretime != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(28, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(this.expiretime, writer);
			}
			if (this.lefttimes != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(29, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(this.lefttimes, writer);
			}
			if (this.boughttimes != default(uint))
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(30, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteUInt32(this.boughttimes, writer);
			}
		}
	}
}
