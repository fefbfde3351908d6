/*
 * Carries nine text fields that describe the client device and game build, as one protobuf message
 * whose Read and Write are written by hand to match ProtoMember numbers 1 to 9. Write emits a
 * field only when its value differs from string.Empty. Read assigns only the fields present in the
 * stream, so an empty field survives a round trip as the initializer's string.Empty. Callers
 * construct the message, fill the fields and pass it to a ProtoWriter; on the receiving side, Read
 * fills a new instance.
 */
using System;
using ProtoBuf;
using SimpleFramework;
using ProtoBuf.Net;

namespace game_common.net_msg
{
	[System.Serializable]
	[ProtoContract(Name = @"MsgClientDeviceInfo")]
	public class MsgClientDeviceInfo : ProtoBuf.Net.Msg
	{

		/// <summary>
		/// Every new instance carries the same fixed _MsgId, which is held in the Msg base class.
		/// </summary>
		public MsgClientDeviceInfo()
		{
			_MsgId = 3964038243;
		}
		/// <summary>
		/// Field numbers 1 to 9 are repeated by hand in the Read switch and in the Write headers,
		/// so renumbering a field means changing all three places in step.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"os", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string os = string.Empty;

		[ProtoMember(2, IsRequired = false, Name = @"os_version", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string os_version = string.Empty;

		[ProtoMember(3, IsRequired = false, Name = @"device", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string device = string.Empty;

		[ProtoMember(4, IsRequired = false, Name = @"device_type", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string device_type = string.Empty;

		[ProtoMember(5, IsRequired = false, Name = @"screen", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string screen = string.Empty;

		[ProtoMember(6, IsRequired = false, Name = @"mno", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mno = string.Empty;

		[ProtoMember(7, IsRequired = false, Name = @"nm", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string nm = string.Empty;

		[ProtoMember(8, IsRequired = false, Name = @"did", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string did = string.Empty;

		[ProtoMember(9, IsRequired = false, Name = @"game_version", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string game_version = string.Empty;

		public override void Read(global::ProtoBuf.ProtoReader reader)
		{
			int num;
			// ReadFieldHeader returns 0 once the message ends, which stops the loop, and each pass
			// consumes one field; if a field number appears twice, the later string overwrites the
			// earlier one.
			while (((num = reader.ReadFieldHeader()) > 0))
			{
				switch (num)
				{
					case 1:
						this.os = reader.ReadString();
						break;
					case 2:
						this.os_version = reader.ReadString();
						break;
					case 3:
						this.device = reader.ReadString();
						break;
					case 4:
						this.device_type = reader.ReadString();
						break;
					case 5:
						this.screen = reader.ReadString();
						break;
					case 6:
						this.mno = reader.ReadString();
						break;
					case 7:
						this.nm = reader.ReadString();
						break;
					case 8:
						this.did = reader.ReadString();
						break;
					case 9:
						this.game_version = reader.ReadString();
						break;
					// Unknown field numbers are skipped, so extra fields in the stream leave this
					// object unchanged instead of failing the read.
					default:
						reader.SkipField();
						break;
				}
			}
		}
		public override void Write(global::ProtoBuf.ProtoWriter writer)
		{
			// The != here compares string contents, so a value equal to "" is not written at all;
			// for example, os = "" produces no bytes for field 1, and the reader keeps its own
			// initial string.Empty.
			if (this.os != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(this.os, writer);
			}
			if (this.os_version != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(this.os_version, writer);
			}
			if (this.device != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(this.device, writer);
			}
			if (this.device_type != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(this.device_type, writer);
			}
			if (this.screen != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(this.screen, writer);
			}
			if (this.mno != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(this.mno, writer);
			}
			if (this.nm != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(this.nm, writer);
			}
			if (this.did != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(this.did, writer);
			}
			if (this.game_version != string.Empty)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.ProtoWriter.WriteString(this.game_version, writer);
			}
		}
	}
}
