namespace game_common.net_msg
{
  using ProtoBuf;
  using global::ProtoBuf.Net;
  
  
}
