/*
 * Tests what the Json helper returns and writes, and how MessgeHandle sends a reply to the handler
 * registered for its command. The dispatch test calls RegisterAllMessage first and initialises
 * fileMgr before that, then checks that a reply with error code "0" changes GameDataCenter and one
 * with code "2" does not.
 */
using System.Collections.Generic;
using AppUtility;
using GameLogical;
using GameMessgeHandle;
using Xunit;

// The JSON the server speaks, and the dispatch of a reply to the handler registered for its command.
public class NetworkTests
{
    [Fact]
    public void JsonGivesDictionariesListsAndBoxedWholeNumbers()
    {
        Dictionary<string, object> reply = (Dictionary<string, object>)Json.Deserialize(
            "{\"errorCode\":\"0\",\"n\":42,\"big\":3000000000,\"f\":2.5,\"list\":[1,\"x\\n\\u4e00\",true,null],\"in\":{}}");

        // A whole number that fits in an int comes back boxed as int; 3000000000 is past int
        // range, so it comes back as long.
        Assert.Equal(42, reply["n"]);
        Assert.Equal(3000000000L, reply["big"]);
        Assert.Equal(2.5, reply["f"]);
        Assert.Equal(new List<object> { 1, "x\n一", true, null }, reply["list"]);
        Assert.IsType<Dictionary<string, object>>(reply["in"]);
        // Serialize writes no spaces, escapes the inner quote and writes null for a null value.
        Assert.Equal("{\"a\":[1,\"b\\\"\"],\"c\":null}",
            Json.Serialize(new Dictionary<string, object> { { "a", new List<object> { 1, "b\"" } }, { "c", null } }));
    }

    [Fact]
    public void AReplyReachesItsHandlerAndAnErrorLeavesTheDataAlone()
    {
        common.fileMgr.GetInstance().Init();
        MessgeHandle.RegisterAllMessage();
        NewPlayerGuide.m_CheckPackage = true;

        MessgeHandle.HandleMessage(PackageMessageRegister.SHOW_PACK_ITEMS, "0", Json.Deserialize(
            "{\"playerPackDto\":{\"packCount\":30,\"itemDtoList\":[{\"id\":\"5\",\"itemconfigId\":1001,\"count\":1,\"boxItems\":[]}]}}"));
        // With error code "2", the packCount of 99 and the empty list must not replace what the
        // "0" reply stored.
        MessgeHandle.HandleMessage(PackageMessageRegister.SHOW_PACK_ITEMS, "2", Json.Deserialize(
            "{\"playerPackDto\":{\"packCount\":99,\"itemDtoList\":[]}}"));

        PlayerPackDto pack = GameDataCenter.GetInstance().playerPackDto;
        Assert.Equal(30, pack.packCount);
        // itemName does not appear in the reply, so it has to be filled in from somewhere other
        // than the JSON.
        Assert.Equal("铁剑", Assert.Single(pack.itemDtoList).itemName);
    }
}
