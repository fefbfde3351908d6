using ClientCommon;
using ProtoBuf.Net;

// 此消息接收服务器发送的游戏关闭通知
class NotifyEscGame : Msg
{
}
