/*
 * Five message classes derive from ProtoBuf.Net.Msg. Each sets a fixed _MsgId in its constructor
 * and carries ProtoMember-tagged fields along with explicit Read and Write overrides. Write emits
 * a field only when it differs from its default, and writes repeated fields one tagged element at
 * a time. Read loops over field headers, dispatches on the field number and skips unknown numbers.
 * Read does not reset fields that are absent, so on a fresh instance the initializers supply the
 * zero or empty values, and lists are appended to rather than replaced.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Net;
using game_common.net_msg;

namespace game_common.net_msg {
	[Serializable, ProtoContract(Name = @"MsgBecomeVipNotice")]
	public class MsgBecomeVipNotice : ProtoBuf.Net.Msg {
		/// <summary>
		/// Each constructor stores its class's fixed message id in the inherited _MsgId field.
		/// </summary>
		public MsgBecomeVipNotice() {
			_MsgId = 702601296u;
		}

		/// <summary>
		/// Field number 1 here must match case 1 in Read and the header number in Write.
		/// DataFormat.TwosComplement corresponds to the plain varint UInt32 calls used there.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"playerid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint playerid = (uint)0;

		[ProtoMember(2, IsRequired = false, Name = @"playername", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string playername = System.String.Empty;

		[ProtoMember(3, IsRequired = false, Name = @"viplevel", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint viplevel = (uint)0;

		[ProtoMember(4, IsRequired = false, Name = @"noticetemplate", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint noticetemplate = (uint)0;

		[ProtoMember(5, IsRequired = false, Name = @"playerlevel", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint playerlevel = (uint)0;

		[ProtoMember(6, IsRequired = false, Name = @"guildname", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string guildname = System.String.Empty;

		/// <summary>
		/// Reads until ReadFieldHeader returns 0, which ends the message. A field seen twice keeps
		/// its last value, and absent fields keep whatever the instance already held.
		/// </summary>
		public override void Read(ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) {
				switch (field) {
					case 1: this.playerid = reader.ReadUInt32(); break;
					case 2: this.playername = reader.ReadString(); break;
					case 3: this.viplevel = reader.ReadUInt32(); break;
					case 4: this.noticetemplate = reader.ReadUInt32(); break;
					case 5: this.playerlevel = reader.ReadUInt32(); break;
					case 6: this.guildname = reader.ReadString(); break;
					// Unknown field numbers are skipped, so messages that carry extra field
					// numbers can still be read.
					default: reader.SkipField(); break;
				}
			}
		}

		/// <summary>
		/// Zero uints and empty strings are not written. For example, playerid 0 produces no field
		/// 1 at all, and the reader leaves playerid at its initializer value of 0.
		/// </summary>
		public override void Write(ProtoWriter writer) {
			if (this.playerid != default(uint)) {
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.playerid, writer);
			}
			if (this.playername != String.Empty) {
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				ProtoWriter.WriteString(this.playername, writer);
			}
			if (this.viplevel != default(uint)) {
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.viplevel, writer);
			}
			if (this.noticetemplate != default(uint)) {
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.noticetemplate, writer);
			}
			if (this.playerlevel != default(uint)) {
				ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.playerlevel, writer);
			}
			if (this.guildname != String.Empty) {
				ProtoWriter.WriteFieldHeader(6, WireType.String, writer);
				ProtoWriter.WriteString(this.guildname, writer);
			}
		}
	}

	[Serializable, ProtoContract(Name = @"MsgGetVipDayLeftTimes")]
	public class MsgGetVipDayLeftTimes : ProtoBuf.Net.Msg {
		public MsgGetVipDayLeftTimes() {
			_MsgId = 301464765u;
		}

		/// <summary>
		/// The lists are readonly and created up front, so Read only ever appends. Reading twice
		/// into one instance therefore accumulates the entries of both messages.
		/// </summary>
		[ProtoMember(1, Name = @"name", DataFormat = DataFormat.Default)]
		public readonly System.Collections.Generic.List<string> name = new System.Collections.Generic.List<string>();

		[ProtoMember(2, Name = @"times", DataFormat = DataFormat.TwosComplement)]
		public readonly System.Collections.Generic.List<uint> times = new System.Collections.Generic.List<uint>();

		public override void Read(ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) {
				// num and num2 hold the current field number, so the do-while loops can keep
				// consuming consecutive headers that carry that same number.
				int num=0;
				int num2=0;
				switch (field) {
					case 1: //name
						num = reader.FieldNumber;
						// Strings cannot be packed, so each name arrives as its own field 1 entry.
						// TryReadFieldHeader advances only when the next header is also field 1.
						do {
							this.name.Add(reader.ReadString());
						} while (reader.TryReadFieldHeader(num));
						break;
					case 2: //times
						// A length-delimited wire type means the uints were sent packed in one
						// block; HasSubValue keeps reading varints until that block's length is
						// used up.
						if (reader.WireType == WireType.String) {
							SubItemToken subItemToken5 = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
								this.times.Add(reader.ReadUInt32());
							}
							ProtoReader.EndSubItem(subItemToken5, reader);
						} else {
							num2 = reader.FieldNumber;
							do {
								this.times.Add(reader.ReadUInt32());
							} while (reader.TryReadFieldHeader(num2));
						}
						break;
					default: reader.SkipField(); break;
				}
			}
		}

		/// <summary>
		/// Write always uses the unpacked form, one header per element, which the Read above
		/// accepts; an empty list writes nothing.
		/// </summary>
		public override void Write(ProtoWriter writer) {
			if (this.name != null) {
				foreach (string temp in this.name) {
					ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
					ProtoWriter.WriteString(temp, writer);
				}
			}
			if (this.times != null) {
				foreach (uint temp in this.times) {
					ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
					ProtoWriter.WriteUInt32(temp, writer);
				}
			}
		}
	}

		/// <summary>
		/// Uses the same scalar pattern as MsgBecomeVipNotice, with four uint fields numbered 1 to
		/// 4.
		/// </summary>
		[Serializable, ProtoContract(Name = @"MsgEnergyPourInto")]
	public class MsgEnergyPourInto : ProtoBuf.Net.Msg {
		public MsgEnergyPourInto() {
			_MsgId = 2422713891u;
		}

		[ProtoMember(1, IsRequired = false, Name = @"pourinfo", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint pourinfo = (uint)0;

		[ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint result = (uint)0;

		[ProtoMember(3, IsRequired = false, Name = @"lefttimes", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint lefttimes = (uint)0;

		[ProtoMember(4, IsRequired = false, Name = @"cur_pow", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint cur_pow = (uint)0;

		public override void Read(ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) {
				switch (field) {
					case 1: this.pourinfo = reader.ReadUInt32(); break;
					case 2: this.result = reader.ReadUInt32(); break;
					case 3: this.lefttimes = reader.ReadUInt32(); break;
					case 4: this.cur_pow = reader.ReadUInt32(); break;
					default: reader.SkipField(); break;
				}
			}
		}

		/// <summary>
		/// A lefttimes of 0 is not sent, so the receiver cannot tell 0 from absent; on a fresh
		/// instance both read as 0.
		/// </summary>
		public override void Write(ProtoWriter writer) {
			if (this.pourinfo != default(uint)) {
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.pourinfo, writer);
			}
			if (this.result != default(uint)) {
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.result, writer);
			}
			if (this.lefttimes != default(uint)) {
				ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.lefttimes, writer);
			}
			if (this.cur_pow != default(uint)) {
				ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.cur_pow, writer);
			}
		}
	}

	[Serializable, ProtoContract(Name = @"MsgVipGiftBuyRecord")]
	public class MsgVipGiftBuyRecord : ProtoBuf.Net.Msg {
		public MsgVipGiftBuyRecord() {
			_MsgId = 90083760u;
		}

		[ProtoMember(1, Name = @"buy", DataFormat = DataFormat.TwosComplement)]
		public readonly System.Collections.Generic.List<uint> buy = new System.Collections.Generic.List<uint>();

		public override void Read(ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) {
				switch (field) {
					case 1: //buy
						// Uses the same packed-or-unpacked handling as times above, with the
						// branches in the opposite order; either way, every received value is
						// appended to buy.
						if (reader.WireType != WireType.String) {
							int num = reader.FieldNumber;
							do {
								this.buy.Add(reader.ReadUInt32());
							} while (reader.TryReadFieldHeader(num));
						} else {
							SubItemToken subItemToken = ProtoReader.StartSubItem(reader);
							while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
								this.buy.Add(reader.ReadUInt32());
							}
							ProtoReader.EndSubItem(subItemToken, reader);
						}
						break;
					default: reader.SkipField(); break;
				}
			}
		}

		/// <summary>
		/// Each value gets its own field 1 header, so three entries write three header/varint
		/// pairs.
		/// </summary>
		public override void Write(ProtoWriter writer) {
			if (this.buy != null) {
				foreach (uint temp in this.buy) {
					ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
					ProtoWriter.WriteUInt32(temp, writer);
				}
			}
		}
	}

	[Serializable, ProtoContract(Name = @"MsgBuyVipGift")]
	public class MsgBuyVipGift : ProtoBuf.Net.Msg {
		public MsgBuyVipGift() {
			_MsgId = 3219228436u;
		}

		[ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint id = (uint)0;

		[ProtoMember(2, IsRequired = false, Name = @"result", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue((uint)0)]
		public uint result = (uint)0;

		/// <summary>
		/// Both fields are optional; a message with neither field leaves id and result at 0.
		/// </summary>
		public override void Read(ProtoReader reader) {
			int field;
			while ((field = reader.ReadFieldHeader()) > 0) {
				switch (field) {
					case 1: this.id = reader.ReadUInt32(); break;
					case 2: this.result = reader.ReadUInt32(); break;
					default: reader.SkipField(); break;
				}
			}
		}

		/// <summary>
		/// A result of 0 is omitted on the wire, like any other default.
		/// </summary>
		public override void Write(ProtoWriter writer) {
			if (this.id != default(uint)) {
				ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.id, writer);
			}
			if (this.result != default(uint)) {
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoWriter.WriteUInt32(this.result, writer);
			}
		}
	}
}
