/*
 * Checks MsgRouter dispatch by message type. xUnit builds a new instance of the class for each
 * Fact, so router and received start empty in every test. OnMsg is the one handler shared by the
 * tests, and it records each message it gets so the tests can compare that list.
 */
using System.Collections.Generic;
using game_common.net_msg;
using ProtoBuf.Net;
using Xunit;

public class MsgRouterTests
{
    readonly MsgRouter router = new MsgRouter();
    readonly List<Msg> received = new List<Msg>();

    void OnMsg(Msg msg, MsgRouter target) { received.Add(msg); }

    [Fact]
    public void FireMsg_calls_only_the_handlers_of_the_exact_type()
    {
        router.AddMessageListener<MsgNotice>(OnMsg);
        router.AddMessageListener<Msg>(OnMsg);

        var notice = new MsgNotice { notice = "hello" };
        router.FireMsg(notice);
        router.FireMsg(new MsgKickByServer());

        // A Msg handler catches neither message: the notice is recorded once, through its own
        // type, and the kick message is not recorded.
        Assert.Equal(new Msg[] { notice }, received);
    }

    [Fact]
    public void Adding_a_handler_twice_calls_it_once()
    {
        router.AddMessageListener<MsgNotice>(OnMsg);
        router.AddMessageListener<MsgNotice>(OnMsg);

        router.FireMsg(new MsgNotice());

        Assert.Single(received);
    }

    [Fact]
    public void Removing_the_last_handler_stops_dispatch_and_keeps_the_others()
    {
        var other = new List<Msg>();
        router.AddMessageListener<MsgNotice>(OnMsg);
        // AddOrRemoveListener with true adds the handler; removing OnMsg from MsgNotice must leave
        // this other type's handler working.
        router.AddOrRemoveListener<MsgKickByServer>((m, r) => other.Add(m), true);
        router.RemoveMessageListener<MsgNotice>(OnMsg);

        router.FireMsg(new MsgNotice());
        router.FireMsg(new MsgKickByServer());

        Assert.Empty(received);
        Assert.Single(other);
    }
}
