using System;

namespace ProtoBuf.Net
{
    /// <summary>
    /// Base of every protocol message and data contract. A subclass sets <see cref="_MsgId"/> in its
    /// constructor (the CRC-32 of its full type name) and encodes its own fields in Read/Write with the
    /// protobuf-net reader and writer; the id itself is not part of the body.
    /// </summary>
    [Serializable]
    public abstract class Msg
    {
        public uint _MsgId;

        /// <summary>Reads the fields of this message from the body the reader is positioned on.</summary>
        public virtual void Read(ProtoReader reader)
        {
            // A message without fields skips whatever the peer sent.
            while (reader.ReadFieldHeader() > 0)
            {
                reader.SkipField();
            }
        }

        /// <summary>Writes the fields of this message; a message without fields writes an empty body.</summary>
        public virtual void Write(ProtoWriter writer)
        {
        }
    }
}
