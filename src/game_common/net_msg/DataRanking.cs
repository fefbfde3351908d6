/*
 * Defines a ranking-reward request and its response, both Msg subclasses that set a fixed message
 * id in the constructor and encode their own protobuf fields. Write emits only non-default fields,
 * in ascending field number. Read loops over field headers until the reader reports none left,
 * assigns the fields it knows and skips the rest. A field that was left out keeps its initializer
 * value.
 */
using UnityEngine;
using ProtoBuf. Net;
using System;
using ProtoBuf;
using System. ComponentModel;

// runtime gen msgid=MsgRequestRankReward
namespace game_common.net_msg
{
	/// <summary>
	/// 请求排名奖励
	/// </summary>
	[Serializable, ProtoBuf. ProtoContract(Name = @"MsgRequestRankReward")]
	public partial class MsgRequestRankReward : Msg
	{
		public MsgRequestRankReward()
		{
            // The id is a fixed per-class value, so a new instance already carries it before any
            // field is set.
            _MsgId = 3871110189;
		}
		[DefaultValue("")]
		[ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ranklist_name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string ranklist_name = "";

		public override void Read(ProtoBuf.ProtoReader reader)
		{
			while(true)
			{
				// ReadFieldHeader returns 0 when the data runs out, which ends the loop; a
				// non-zero value is the field number of the next entry.
				int i = reader. ReadFieldHeader();
				if (i<=0)
					break;
				else
				switch (i)
				{
				     case 1:
		ranklist_name = reader.ReadString();
				break;

					default:
						reader.SkipField();
						break;
				}
			}
		}

		public override void Write(ProtoBuf.ProtoWriter writer)
		{
			// An empty name writes nothing, and the reader then keeps its default empty string, so
			// empty and absent look the same on the wire.
			if(ranklist_name != "")
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(ranklist_name, writer);
			}
		}

	}

}

// runtime gen msgid=MsgResponseRankReward
namespace game_common.net_msg
{
	/// <summary>
	/// 排名奖励结果
	/// </summary>
	[Serializable, ProtoBuf. ProtoContract(Name = @"MsgResponseRankReward")]
	public partial class MsgResponseRankReward : Msg
	{
		public MsgResponseRankReward()
		{
            _MsgId = 1621479759;
		}
		[DefaultValueAttribute(0L)]
		[ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fail_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public uint fail_id = default(uint);

		[DefaultValue("")]
		[ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ranklist_name", DataFormat = ProtoBuf.DataFormat.Default)]
		public string ranklist_name = "";

		public override void Read(ProtoBuf.ProtoReader reader)
		{
			while(true)
			{
				int i = reader. ReadFieldHeader();
				if (i<=0)
					break;
				else
				switch (i)
				{
				     case 1:
		ranklist_name = reader.ReadString();
				break;
				     case 2:
		fail_id = reader.ReadUInt32();
				break;

					default:
						reader.SkipField();
						break;
				}
			}
		}

		public override void Write(ProtoBuf.ProtoWriter writer)
		{
			if(ranklist_name != "")
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoBuf.ProtoWriter.WriteString(ranklist_name, writer);
			}
			// A zero fail_id is never written, and the field initializer is also zero, so a reader
			// cannot tell a sent zero from an absent field.
			if(fail_id != default(uint))
			{
				ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteUInt32(fail_id, writer);
			}
		}

	}

}
