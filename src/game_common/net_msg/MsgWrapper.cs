/*
 * Defines network message classes that derive from ProtoBuf.Net.Msg, set the inherited _MsgId to
 * their own constant in the constructor, and encode themselves by hand through protobuf-net's
 * ProtoReader and ProtoWriter. Write emits fields in ascending field number, leaves out any scalar
 * equal to zero and any string equal to string.Empty, and writes each list element under its own
 * header. Read loops over field headers until ReadFieldHeader returns zero, assigns the fields it
 * knows and skips the rest. List fields accept both packed and unpacked input and are appended to,
 * never cleared, so decoding into a reused instance keeps earlier entries. Classes without fields
 * have empty Read and Write bodies, so only their type and id tell them apart.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game_common.net_msg
{
	/// <summary>
	/// Message with one repeated unsigned field, rank_list, as field 1; with no scalar fields, an
	/// instance holding an empty list encodes to zero bytes.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgNotifyRankList")]
	public class MsgNotifyRankList : ProtoBuf.Net.Msg
	{
		/// <summary>
		/// Sets the inherited _MsgId to this type's fixed constant; each class in this file assigns
		/// a different value.
		/// </summary>
		public MsgNotifyRankList()
		{
			this._MsgId = 372180862u;
		}
		/// <summary>
		/// Readonly, so the list object is never replaced: Read appends to it and callers fill it
		/// before Write. TwosComplement means plain varints, not zigzag encoding.
		/// </summary>
		[ProtoMember(1, Name = @"rank_list", DataFormat = DataFormat.TwosComplement)]
		public readonly List<uint> rank_list = new List<uint>();
		public override void Read(ProtoReader reader)
		{
			int field;
			// ReadFieldHeader returns the next field number, or zero at the end of the input,
			// which ends the loop; a field 1 that shows up again later reaches the same case and
			// keeps appending.
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						// A length-delimited wire type means the sender packed the list: one
						// header, a byte length, then back-to-back varints. For example, 0A 02 03
						// 09 yields 3 and 9.
						if (reader.WireType == WireType.String)
						{
							// StartSubItem reads the length prefix and limits the reader to that
							// range; its token goes to EndSubItem so reading resumes just after
							// the packed block.
							var token = ProtoReader.StartSubItem(reader);
							// HasSubValue stays true while bytes remain inside the packed range,
							// and each ReadUInt32 consumes one varint.
							while (ProtoReader.HasSubValue(WireType.Variant, reader))
							{
								this.rank_list.Add(reader.ReadUInt32());
							}
							ProtoReader.EndSubItem(token, reader);
						}
						else
						{
							// Unpacked form: the first element's header is already consumed, so
							// the do-while reads a value before looking for more.
							// TryReadFieldHeader consumes the next header only when it has the
							// same field number and otherwise leaves it for the outer loop. For 08
							// 03 08 09 10 01 the list gets 3 and 9, and the field 2 header goes
							// back to the switch, which skips it here.
							var oldKey = reader.FieldNumber;
							do
							{
								this.rank_list.Add(reader.ReadUInt32());
							} while (reader.TryReadFieldHeader(oldKey));
						}
						break;
					}
					default:
						// Unknown field numbers are skipped according to their wire type rather
						// than rejected, so a peer may send fields this class does not define.
						reader.SkipField();
						break;
				}
		}

		/// <summary>
		/// Always writes the unpacked form, one header per element, even though Read also accepts
		/// packed input. For example, [3, 9] becomes 08 03 08 09. An empty list writes nothing, and
		/// Read turns that back into an empty list.
		/// </summary>
		public override void Write(ProtoWriter writer)
		{
			if (rank_list != null)
			{
				{
					foreach (uint i in this.rank_list)
					{
						// The header byte is the field number shifted left three bits and ORed
						// with the wire type: (1 << 3) | 0 = 0x08.
						ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
						ProtoWriter.WriteUInt32(i, writer);
					}
				}
			}
		}
	}

	/// <summary>
	/// Message with two signed scalars, result as field 1 and guild_point as field 2.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgNotifyGameOver")]
	public class MsgNotifyGameOver : ProtoBuf.Net.Msg
	{
		public MsgNotifyGameOver()
		{
			this._MsgId = 3957632959u;
		}
		/// <summary>
		/// The DefaultValue matches the zero that Write omits, so a zero result is absent on the
		/// wire and Read leaves the field at its initial zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int result;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"guild_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int guild_point;

		/// <summary>
		/// Fields may arrive in any order; if a number repeats, the last value read wins because
		/// each case simply assigns.
		/// </summary>
		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						// ReadInt32 takes a standard varint. A negative number written by
						// WriteInt32 is sign-extended to 64 bits and takes ten bytes, and it is
						// cut back to 32 bits here.
						this.result = reader.ReadInt32();
						break;
					}
					case 2:
					{
						this.guild_point = reader.ReadInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			// Only nonzero values are written; with result = 0 and guild_point = 5 the output is
			// just 10 05.
			if (this.result != default(int))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(this.result, writer);
			}
			if (this.guild_point != default(int))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt32(this.guild_point, writer);
			}
		}
	}

	/// <summary>
	/// Request with one signed field, freeborn, as field 1; an instance left at zero serializes to
	/// an empty message.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgRequestRebornByGold")]
	public class MsgRequestRebornByGold : ProtoBuf.Net.Msg
	{
		public MsgRequestRebornByGold()
		{
			this._MsgId = 1995686880u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"freeborn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int freeborn;

		/// <summary>
		/// Same loop shape as the other readers: one case per known field number and SkipField for
		/// everything else.
		/// </summary>
		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.freeborn = reader.ReadInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			// Negative values are written too, because the test is for inequality with zero, not
			// for being positive. For example, -1 becomes header 08 followed by nine FF bytes and
			// a final 01.
			if (this.freeborn != default(int))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteInt32(this.freeborn, writer);
			}
		}
	}

	/// <summary>
	/// Message with no fields; Read and Write are both empty, so it encodes to zero bytes, and its
	/// type and id are the only things that distinguish it.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgNotifyPickItemPrepared")]
	public class MsgNotifyPickItemPrepared : ProtoBuf.Net.Msg
	{
		public MsgNotifyPickItemPrepared()
		{
			this._MsgId = 558141307u;
		}

		/// <summary>
		/// Consumes no field headers at all, so any fields present in the input stay in the reader
		/// instead of being skipped.
		/// </summary>
		public override void Read(ProtoReader reader)
		{
		}

		public override void Write(ProtoWriter writer)
		{
		}
	}

	/// <summary>
	/// Another message with no fields, the same in shape as MsgNotifyPickItemPrepared apart from
	/// its id.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgNotifyCheat")]
	public class MsgNotifyCheat : ProtoBuf.Net.Msg
	{
		public MsgNotifyCheat()
		{
			this._MsgId = 2712924923u;
		}

		public override void Read(ProtoReader reader)
		{
		}

		public override void Write(ProtoWriter writer)
		{
		}
	}

	/// <summary>
	/// Carries a repeated unsigned id list in field 1, decoded and encoded exactly as rank_list is
	/// above.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgNotifyClearPickItem")]
	public class MsgNotifyClearPickItem : ProtoBuf.Net.Msg
	{
		public MsgNotifyClearPickItem()
		{
			this._MsgId = 539033065u;
		}
		/// <summary>
		/// Entries keep their arrival order, whether they come from packed blocks or loose
		/// elements, and duplicates are kept.
		/// </summary>
		[ProtoMember(1, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public readonly List<uint> id = new List<uint>();
		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						if (reader.WireType == WireType.String)
						{
							var token = ProtoReader.StartSubItem(reader);
							// An empty packed block, 0A 00, adds nothing but is still a valid
							// field 1.
							while (ProtoReader.HasSubValue(WireType.Variant, reader))
							{
								this.id.Add(reader.ReadUInt32());
							}
							ProtoReader.EndSubItem(token, reader);
						}
						else
						{
							// oldKey holds the current field number, 1, captured before the loop
							// so TryReadFieldHeader can compare later headers against it.
							var oldKey = reader.FieldNumber;
							do
							{
								this.id.Add(reader.ReadUInt32());
							} while (reader.TryReadFieldHeader(oldKey));
						}
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		/// <summary>
		/// Each id is written as its own varint with a header, so n ids cost n header bytes; values
		/// up to 127 take one byte each.
		/// </summary>
		public override void Write(ProtoWriter writer)
		{
			if (id != null)
			{
				{
					foreach (uint i in this.id)
					{
						ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
						ProtoWriter.WriteUInt32(i, writer);
					}
				}
			}
		}
	}

	/// <summary>
	/// Request with one unsigned field, guest_id, as field 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgRequestInviteTeamMember")]
	public class MsgRequestInviteTeamMember : ProtoBuf.Net.Msg
	{
		public MsgRequestInviteTeamMember()
		{
			this._MsgId = 2382780394u;
		}
		/// <summary>
		/// A guest_id of 0 cannot be told apart from a missing field, since Write drops it and Read
		/// leaves the default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"guest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint guest_id;

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.guest_id = reader.ReadUInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			// For example, guest_id = 300 is written as 08 AC 02: the low seven bits give 0x2C,
			// which becomes 0xAC with the continuation bit set, and the remaining 300 >> 7 = 2
			// follows.
			if (this.guest_id != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.guest_id, writer);
			}
		}
	}

	/// <summary>
	/// Notification pairing an unsigned host_id in field 1 with a string host_name in field 2.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgNotifyInviteTeamMember")]
	public class MsgNotifyInviteTeamMember : ProtoBuf.Net.Msg
	{
		public MsgNotifyInviteTeamMember()
		{
			this._MsgId = 3815356768u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"host_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint host_id;

		/// <summary>
		/// Initialized to the empty string, which is also the value Write treats as absent; Read
		/// replaces it only when field 2 is present.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"host_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string host_name = "";

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.host_id = reader.ReadUInt32();
						break;
					}
					case 2:
					{
						// ReadString decodes a length-prefixed UTF-8 string; a later field 2
						// replaces an earlier one.
						this.host_name = reader.ReadString();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			if (this.host_id != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.host_id, writer);
			}
			// String equality with string.Empty means only the empty string is skipped. Any other
			// text is written under header 0x12, which is (2 << 3) | 2, followed by its byte
			// length and bytes, so "ab" gives 12 02 61 62.
			if (this.host_name != string.Empty)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(this.host_name, writer);
			}
		}
	}

	/// <summary>
	/// Carries a repeated unsigned team_id list as field 1, read in packed or unpacked form and
	/// written unpacked.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgNotifyInviteList")]
	public class MsgNotifyInviteList : ProtoBuf.Net.Msg
	{
		public MsgNotifyInviteList()
		{
			this._MsgId = 2485281911u;
		}
		[ProtoMember(1, Name = @"team_id", DataFormat = DataFormat.TwosComplement)]
		public readonly List<uint> team_id = new List<uint>();
		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						if (reader.WireType == WireType.String)
						{
							var token = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(WireType.Variant, reader))
							{
								this.team_id.Add(reader.ReadUInt32());
							}
							ProtoReader.EndSubItem(token, reader);
						}
						else
						{
							// Reading stops at the first header with another number, but a later
							// run of field 1 comes back to this case and keeps appending. For
							// example, 08 01 10 00 08 02 gives [1, 2], and the field 2 in between
							// is skipped.
							var oldKey = reader.FieldNumber;
							do
							{
								this.team_id.Add(reader.ReadUInt32());
							} while (reader.TryReadFieldHeader(oldKey));
						}
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			if (team_id != null)
			{
				{
					// Elements are written in list order, which Read preserves, so the order
					// survives a round trip.
					foreach (uint i in this.team_id)
					{
						ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
						ProtoWriter.WriteUInt32(i, writer);
					}
				}
			}
		}
	}

	/// <summary>
	/// Request with no fields; since Read and Write are empty, only its type and id set it apart
	/// from the other empty messages.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgRequestQuitTeam")]
	public class MsgRequestQuitTeam : ProtoBuf.Net.Msg
	{
		public MsgRequestQuitTeam()
		{
			this._MsgId = 4291732292u;
		}

		public override void Read(ProtoReader reader)
		{
		}

		public override void Write(ProtoWriter writer)
		{
		}
	}

	/// <summary>
	/// Response carrying a single string, failreason, as field 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgResponseQuitTeam")]
	public class MsgResponseQuitTeam : ProtoBuf.Net.Msg
	{
		public MsgResponseQuitTeam()
		{
			this._MsgId = 851114421u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"failreason", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string failreason = "";

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						// If field 1 is absent, failreason keeps the empty string from its
						// initializer, which is the same result as a sender whose empty string was
						// never written.
						this.failreason = reader.ReadString();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			// The header for string field 1 is 0x0A, which is (1 << 3) | 2, so "x" is written as
			// 0A 01 78.
			if (this.failreason != string.Empty)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(this.failreason, writer);
			}
		}
	}

	/// <summary>
	/// Request with one unsigned field, team_id, as field 1; here team_id is a single scalar rather
	/// than the list that MsgNotifyInviteList carries.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgRequestKickTeamMember")]
	public class MsgRequestKickTeamMember : ProtoBuf.Net.Msg
	{
		public MsgRequestKickTeamMember()
		{
			this._MsgId = 2970476048u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint team_id;

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.team_id = reader.ReadUInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			// Write must match Read's field number and wire type; changing one without the other
			// stops this field from decoding.
			if (this.team_id != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.team_id, writer);
			}
		}
	}

	/// <summary>
	/// Notification with no fields; Read and Write do nothing.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgNotifyKickTeamMember")]
	public class MsgNotifyKickTeamMember : ProtoBuf.Net.Msg
	{
		public MsgNotifyKickTeamMember()
		{
			this._MsgId = 107471785u;
		}

		public override void Read(ProtoReader reader)
		{
		}

		public override void Write(ProtoWriter writer)
		{
		}
	}

	/// <summary>
	/// Request with two unsigned scalars, host_id as field 1 and answer as field 2, each left off
	/// the wire when zero.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgRequestAnswerInviteTeamMember")]
	public class MsgRequestAnswerInviteTeamMember : ProtoBuf.Net.Msg
	{
		public MsgRequestAnswerInviteTeamMember()
		{
			this._MsgId = 4179911963u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"host_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint host_id;

		/// <summary>
		/// Because Write drops zero, an answer of 0 and a missing answer both decode to 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"answer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint answer;

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.host_id = reader.ReadUInt32();
						break;
					}
					case 2:
					{
						this.answer = reader.ReadUInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		/// <summary>
		/// Fields go out in ascending number; with host_id = 7 and answer = 1 the bytes are 08 07
		/// 10 01.
		/// </summary>
		public override void Write(ProtoWriter writer)
		{
			if (this.host_id != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.host_id, writer);
			}
			if (this.answer != default(uint))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.answer, writer);
			}
		}
	}

	/// <summary>
	/// Same wire layout as MsgRequestAnswerInviteTeamMember, with guest_id in field 1 in place of
	/// host_id.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgNotifyAnswerInviteTeamMember")]
	public class MsgNotifyAnswerInviteTeamMember : ProtoBuf.Net.Msg
	{
		public MsgNotifyAnswerInviteTeamMember()
		{
			this._MsgId = 4070675517u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"guest_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint guest_id;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"answer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint answer;

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.guest_id = reader.ReadUInt32();
						break;
					}
					case 2:
					{
						this.answer = reader.ReadUInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			if (this.guest_id != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.guest_id, writer);
			}
			if (this.answer != default(uint))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.answer, writer);
			}
		}
	}

	/// <summary>
	/// Message with one unsigned field, uid, as field 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgEnterBaseRange")]
	public class MsgEnterBaseRange : ProtoBuf.Net.Msg
	{
		public MsgEnterBaseRange()
		{
			this._MsgId = 575040960u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint uid;

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.uid = reader.ReadUInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			if (this.uid != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.uid, writer);
			}
		}
	}

	/// <summary>
	/// Same layout as MsgEnterBaseRange, one unsigned uid in field 1, told apart only by type and
	/// id.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgLeaveBaseRange")]
	public class MsgLeaveBaseRange : ProtoBuf.Net.Msg
	{
		public MsgLeaveBaseRange()
		{
			this._MsgId = 218402708u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint uid;

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.uid = reader.ReadUInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		public override void Write(ProtoWriter writer)
		{
			if (this.uid != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.uid, writer);
			}
		}
	}

	/// <summary>
	/// Combines a repeated signed list, tanknum, as field 1 with a signed scalar, progressbar, as
	/// field 2.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgUpdateBaseRangeInfo")]
	public class MsgUpdateBaseRangeInfo : ProtoBuf.Net.Msg
	{
		public MsgUpdateBaseRangeInfo()
		{
			this._MsgId = 2000376187u;
		}
		/// <summary>
		/// The elements are signed and go through ReadInt32 and WriteInt32, so negatives survive;
		/// each one is written as a ten-byte varint plus its header.
		/// </summary>
		[ProtoMember(1, Name = @"tanknum", DataFormat = DataFormat.TwosComplement)]
		public readonly List<int> tanknum = new List<int>();
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"progressbar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int progressbar;

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						// Packed and unpacked tanknum data may both appear, even mixed together,
						// and all of it is appended in arrival order.
						if (reader.WireType == WireType.String)
						{
							var token = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(WireType.Variant, reader))
							{
								this.tanknum.Add(reader.ReadInt32());
							}
							ProtoReader.EndSubItem(token, reader);
						}
						else
						{
							// When a loose run of field 1 is followed by field 2,
							// TryReadFieldHeader declines that header and the outer loop sends it
							// to case 2. For example, 08 02 08 04 10 32 yields tanknum [2, 4] and
							// progressbar 50.
							var oldKey = reader.FieldNumber;
							do
							{
								this.tanknum.Add(reader.ReadInt32());
							} while (reader.TryReadFieldHeader(oldKey));
						}
						break;
					}
					case 2:
					{
						this.progressbar = reader.ReadInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		/// <summary>
		/// The list is written before progressbar to keep ascending field order; an empty list
		/// together with progressbar 0 produces no bytes.
		/// </summary>
		public override void Write(ProtoWriter writer)
		{
			if (tanknum != null)
			{
				{
					foreach (int i in this.tanknum)
					{
						ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
						ProtoWriter.WriteInt32(i, writer);
					}
				}
			}
			if (this.progressbar != default(int))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt32(this.progressbar, writer);
			}
		}
	}

	/// <summary>
	/// Message with five unsigned scalars numbered 1 to 5, each left out of the output when zero.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgEnrollToMatch")]
	public class MsgEnrollToMatch : ProtoBuf.Net.Msg
	{
		public MsgEnrollToMatch()
		{
			this._MsgId = 2665792288u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"enrollid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint enrollid;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint playerid;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"action", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint action;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint state;

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"context", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint context;

		/// <summary>
		/// Each case assigns one field directly, so a field absent from the input keeps the value
		/// the instance already had, which is zero for a new instance.
		/// </summary>
		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.enrollid = reader.ReadUInt32();
						break;
					}
					case 2:
					{
						this.playerid = reader.ReadUInt32();
						break;
					}
					case 3:
					{
						this.action = reader.ReadUInt32();
						break;
					}
					case 4:
					{
						this.state = reader.ReadUInt32();
						break;
					}
					case 5:
					{
						this.context = reader.ReadUInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		/// <summary>
		/// All five use varint headers (field &lt;&lt; 3): 0x08, 0x10, 0x18, 0x20 and 0x28. With
		/// only state = 3 set, the output is 20 03.
		/// </summary>
		public override void Write(ProtoWriter writer)
		{
			if (this.enrollid != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.enrollid, writer);
			}
			if (this.playerid != default(uint))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.playerid, writer);
			}
			if (this.action != default(uint))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.action, writer);
			}
			if (this.state != default(uint))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.state, writer);
			}
			if (this.context != default(uint))
			{
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.context, writer);
			}
		}
	}

	/// <summary>
	/// Four unsigned scalars; context is field 4 here rather than 5 as in MsgEnrollToMatch, so the
	/// two classes do not read each other's bytes field for field.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgEnterOrNotToMatch")]
	public class MsgEnterOrNotToMatch : ProtoBuf.Net.Msg
	{
		public MsgEnterOrNotToMatch()
		{
			this._MsgId = 3570802172u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"enrollid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint enrollid;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint playerid;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"answer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint answer;

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"context", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint context;

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.enrollid = reader.ReadUInt32();
						break;
					}
					case 2:
					{
						this.playerid = reader.ReadUInt32();
						break;
					}
					case 3:
					{
						this.answer = reader.ReadUInt32();
						break;
					}
					case 4:
					{
						this.context = reader.ReadUInt32();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		/// <summary>
		/// Output order follows field numbers 1 to 4, each written only when nonzero.
		/// </summary>
		public override void Write(ProtoWriter writer)
		{
			if (this.enrollid != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.enrollid, writer);
			}
			if (this.playerid != default(uint))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.playerid, writer);
			}
			if (this.answer != default(uint))
			{
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.answer, writer);
			}
			if (this.context != default(uint))
			{
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.context, writer);
			}
		}
	}

	/// <summary>
	/// Mixes an unsigned itemid as field 1, a signed ret as field 2 and a string reason as field 3.
	/// </summary>
	[Serializable, ProtoContract(Name = @"MsgUseItemInDungeon")]
	public class MsgUseItemInDungeon : ProtoBuf.Net.Msg
	{
		public MsgUseItemInDungeon()
		{
			this._MsgId = 1575443893u;
		}
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint itemid;

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ret;

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string reason = "";

		public override void Read(ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
					{
						this.itemid = reader.ReadUInt32();
						break;
					}
					case 2:
					{
						// ret is signed; a negative value arrives as a ten-byte varint and
						// ReadInt32 cuts it back to 32 bits.
						this.ret = reader.ReadInt32();
						break;
					}
					case 3:
					{
						this.reason = reader.ReadString();
						break;
					}
					default:
						reader.SkipField();
						break;
				}
		}

		/// <summary>
		/// With itemid 5, ret 0 and reason "ok", only fields 1 and 3 appear: 08 05 1A 02 6F 6B.
		/// </summary>
		public override void Write(ProtoWriter writer)
		{
			if (this.itemid != default(uint))
			{
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.itemid, writer);
			}
			if (this.ret != default(int))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteInt32(this.ret, writer);
			}
			if (this.reason != string.Empty)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				ProtoWriter.WriteString(this.reason, writer);
			}
		}
	}
}
