/*
 * Runs login-prefixed scripts through HostRun.Run for the friends, chat, mail, rank, package,
 * shop, VIP and lottery screens, and checks the printed labels, sprites and message names. The
 * Open* arrays are the click-and-wait prefixes for each screen, and the path constants shorten the
 * clicked and shown paths. After cuts the output after a given echo line; nested calls on its
 * result walk forward through clicks that share the same echo. Money and item counts are checked
 * as before-and-after values of one run.
 */
using Xunit;

// Friends, chat, mail, rank, package, shop, VIP and lottery, from the host.
public class SocialAndItemTests
{
    /// <summary>
    /// Static field initializers run in textual order within the class, so this is set before any
    /// test reads it.
    /// </summary>
    static readonly string[] Main = Lines.Of(StartAndLoginTests.LogIn, StartAndLoginTests.EnterGame);

    const string Friends = "UI/UI";
    /// <summary>
    /// Root of the applications panel under the friends screen; its friend items and buttons are
    /// appended to this path.
    /// </summary>
    const string Apply = "UI/UI/FriendAplication/NGUIPixelFix";
    const string Package = "UI/PackageUIPanel";
    const string Shop = "UI/ShopUI";
    /// <summary>
    /// The one-button tip panel used for refusals and confirmations across these screens; its
    /// OkButton closes it.
    /// </summary>
    const string Tip = "UI Root (2D)/Camera/Anchor/Panel/TipOneButtom";

    /// <summary>
    /// Each Open* array is one click on the main screen (two for the lottery) plus a frame wait,
    /// appended after Main in a script.
    /// </summary>
    static readonly string[] OpenFriends =
    {
        "click UI/GameMainUI/Panel/RightPanel/Right/RightManu/3Friends/SocialContact",
        "frames 5",
    };

    static readonly string[] OpenPackage =
    {
        "click UI/GameMainUI/Panel/BotPanel/Bot/BotManu/1Package",
        "frames 5",
    };

    static readonly string[] OpenShop =
    {
        "click UI/GameMainUI/Panel/TopManu/1Shop",
        "frames 5",
    };

    /// <summary>
    /// The lottery sits behind the activities screen's reward tab, so the activities screen has to
    /// open first.
    /// </summary>
    static readonly string[] OpenLottery =
    {
        "click UI/GameMainUI/Panel/TopManu/3ActivityAnnouncement",
        "frames 5",
        "click UI/ActivitysUI/TypeButton/RewardButton",
        "frames 2",
    };

    // What the host printed after the given typed line.
    static string After(string output, string line)
    {
        // Returns the text after the first occurrence of line, without the line itself: for "a
        // clicked X b" and "clicked X" it gives " b". A later identical click is reached by
        // calling After again on the result.
        int at = output.IndexOf(line);
        // A missing line fails here with its text rather than letting Substring throw on -1.
        Assert.True(at >= 0, "the host did not run: " + line);
        return output.Substring(at + line.Length);
    }

    // The friend list and the applications; agreeing to one makes a friend, clearing refuses the rest.
    [Fact]
    public void AgreeingToAnApplicationMakesAFriendAndClearingRefusesTheRest()
    {
        // Prints the friend list, opens the applications, agrees to item 1, clears the rest, goes
        // back to the default list and prints the whole UI.
        string output = HostRun.Run(Lines.Of(Main, OpenFriends,
            "show UI/UI",
            "click UI/UI/NGUIPixelFix/Button/Aplication",
            "frames 3",
            "show " + Apply,
            "click " + Apply + "/FriendData/Panel/FriendItems/1/Agree",
            "frames 3",
            "click " + Apply + "/Button/Claen",
            "frames 3",
            "show " + Apply,
            "click UI/UI/NGUIPixelFix/Button/Defalt",
            "frames 3",
            "show UI"));

        // Two of 25 places used before; agreeing to one application is checked below to give 3/25.
        Assert.Contains("title/FriendNumLable/Label: label \"2/25\"", output);
        Assert.Contains("FriendDefalt/NGUIPixelFix/FriendData/Panel/FriendItems/1/Name: label \"青云\"", output);
        Assert.Contains("FriendDefalt/NGUIPixelFix/FriendData/Panel/FriendItems/2/Level: label \"18\"", output);
        Assert.Contains("FriendItems/1/Exp: label \"50\"", output);
        Assert.Contains("FriendItems/1/Rate: label \"60%\"", output);
        Assert.Contains("FriendItems/2/Icon: sprite head_priest", output);
        Assert.Contains("FriendAplication/NGUIPixelFix/FriendData/Panel/FriendItems/1/Name: label \"小白\"", output);
        Assert.Contains("FriendAplication/NGUIPixelFix/FriendData/Panel/FriendItems/2/Name: label \"铁牛\"", output);

        // After the clear click no application item is printed at all, so clearing removes every
        // remaining one.
        string cleared = After(output, "clicked " + Apply + "/Button/Claen");
        Assert.DoesNotContain("FriendAplication/NGUIPixelFix/FriendData/Panel/FriendItems/", cleared);
        string list = After(output, "clicked UI/UI/NGUIPixelFix/Button/Defalt");
        // The agreed applicant becomes the third friend; the other applicant, refused by clearing,
        // is never shown in the new list.
        Assert.Contains("FriendDefalt/NGUIPixelFix/FriendData/Panel/FriendItems/3/Name: label \"小白\"", list);
        Assert.Contains("title/FriendNumLable/Label: label \"3/25\"", list);
        Assert.DoesNotContain("铁牛", list);
    }

    // A typed name is searched: a player found shows with his data, an unknown name shows nobody.
    [Fact]
    public void SearchShowsThePlayerOfATypedNameAndNobodyForAnUnknownOne()
    {
        // Types a known name and searches, then types an unknown one and searches again, printing
        // the search panel after each.
        string output = HostRun.Run(Lines.Of(Main, OpenFriends,
            "click UI/UI/NGUIPixelFix/Button/Find",
            "frames 2",
            "type UI/UI/FriendSearch/NGUIPixelFix/Input 紫霞",
            "click UI/UI/FriendSearch/NGUIPixelFix/Search",
            "frames 3",
            "show UI/UI/FriendSearch",
            "type UI/UI/FriendSearch/NGUIPixelFix/Input nobody",
            "click UI/UI/FriendSearch/NGUIPixelFix/Search",
            "frames 3",
            "show UI/UI/FriendSearch"));

        // The first After starts at the first typing, so found covers both searches; unknown, cut
        // at the second typing inside found, covers only the second.
        string found = After(output, "typed into UI/UI/FriendSearch/NGUIPixelFix/Input");
        Assert.Contains("SearchList/SerItem/Name: label \"紫霞\"", found);
        Assert.Contains("SearchList/SerItem/Level: label \"18\"", found);
        Assert.Contains("SearchList/SerItem/Rangking: label \"1\"", found);
        Assert.Contains("SearchList/SerItem/Add: button", found);
        string unknown = After(found, "typed into UI/UI/FriendSearch/NGUIPixelFix/Input");
        // The unknown name prints no search item, so the earlier result is not left in the list.
        Assert.DoesNotContain("SearchList/SerItem", unknown);
    }

    // A recommended player is asked to be a friend and leaves the recommendations; the next list
    // no longer offers him.
    [Fact]
    public void AskingARecommendedPlayerTakesHimOffTheRecommendations()
    {
        // Prints the recommendations, asks item 1 to be a friend, prints again, refreshes and
        // prints again.
        string output = HostRun.Run(Lines.Of(Main, OpenFriends,
            "click UI/UI/NGUIPixelFix/Button/Recommend",
            "frames 3",
            "show UI/UI/FriendRecommend",
            "click UI/UI/FriendRecommend/NGUIPixelFix/FriendData/Panel/FriendItems/1/Add",
            "frames 3",
            "show UI/UI/FriendRecommend",
            "click UI/UI/FriendRecommend/NGUIPixelFix/Button/Refresh",
            "frames 3",
            "show UI/UI/FriendRecommend"));

        Assert.Contains("FriendItems/1/Name: label \"阿飞\"", output);
        Assert.Contains("FriendItems/2/Name: label \"龙儿\"", output);
        Assert.Contains("FriendItems/2/Level: label \"25\"", output);
        // From the ask on, the asked player's name is never printed; the other player stays as
        // item 2 until the refresh moves him to item 1.
        string asked = After(output, "clicked UI/UI/FriendRecommend/NGUIPixelFix/FriendData/Panel/FriendItems/1/Add");
        Assert.DoesNotContain("阿飞", asked);
        Assert.Contains("FriendItems/2/Name: label \"龙儿\"", asked);
        string refreshed = After(asked, "clicked UI/UI/FriendRecommend/NGUIPixelFix/Button/Refresh");
        Assert.Contains("FriendItems/1/Name: label \"龙儿\"", refreshed);
        Assert.DoesNotContain("阿飞", refreshed);
    }

    // A friend's screen (OtherPlayer) shows his data and ranks; there he is deleted after a confirmation,
    // and the friend list loses him.
    [Fact]
    public void AFriendsScreenShowsHisDataAndDeletesHimAfterAConfirmation()
    {
        // Opens friend item 2's screen, clicks the button at AddFriend, which for a friend reads
        // as delete, and confirms in the Show panel.
        string output = HostRun.Run(Lines.Of(Main, OpenFriends,
            "click UI/UI/FriendDefalt/NGUIPixelFix/FriendData/Panel/FriendItems/2",
            "frames 5",
            "show UI/OtherPlayer",
            "click UI/OtherPlayer/Right/date/AddFriend",
            "frames 2",
            "show UI Root (2D)/Camera/Anchor/Panel/Show",
            "click UI Root (2D)/Camera/Anchor/Panel/Show/OkButton",
            "frames 5",
            "show UI"));

        Assert.Contains("UI/OtherPlayer/Left/date/name: label \"紫霞\"", output);
        Assert.Contains("UI/OtherPlayer/Left/UnchangeBG/Panel/LV: label \"18\"", output);
        Assert.Contains("UI/OtherPlayer/Left/UnchangeBG/Panel/VIPLV: label \"3\"", output);
        Assert.Contains("UI/OtherPlayer/Right/date/rankFight: label \"1\"", output);
        Assert.Contains("UI/OtherPlayer/Right/date/AddFriend/Label: label \"删除好友\"", output);
        Assert.Contains("petItem0/CommonPetItem/Out/lv: label \"Lv20\"", output);
        Assert.Contains("Panel/Show/Label: label \"确定删除该好友吗？\"", output);
        // After the confirmation the friend count drops from 2/25 to 1/25 and the friend's screen
        // is no longer printed.
        string deleted = After(output, "clicked UI Root (2D)/Camera/Anchor/Panel/Show/OkButton");
        Assert.Contains("title/FriendNumLable/Label: label \"1/25\"", deleted);
        Assert.DoesNotContain("UI/OtherPlayer", deleted);
    }

    // A message typed in the world channel goes to the server and comes back into the list; an empty
    // message is refused with its tip and sends nothing.
    [Fact]
    public void AWorldMessageComesBackIntoTheListAndAnEmptyOneIsRefused()
    {
        // Sends a typed line, prints the chat list, then presses send again with the input emptied
        // and prints the tip.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/ChatPanel/Chat",
            "frames 5",
            "type UI/ChatPanel/SendPanel/Input hello world",
            "click UI/ChatPanel/SendPanel/SendButton",
            "frames 5",
            "show UI/ChatPanel/View Root",
            "click UI/ChatPanel/SendPanel/SendButton",
            "frames 2",
            "show " + Tip));

        Assert.Contains("table/1/type: label \"[0000ff][世界]\"", output);
        Assert.Contains("table/1/10001: label \"[ff66ff]Hero:[810000]\"", output);
        // The message label holds the typed text with a leading space.
        Assert.Contains("table/1/chatMsg: label \" hello world\"", output);
        string sent = After(output, "clicked UI/ChatPanel/SendPanel/SendButton");
        // second is an offset within sent, not within output, so both Substring calls below work
        // on sent.
        int second = sent.IndexOf("clicked UI/ChatPanel/SendPanel/SendButton");
        Assert.DoesNotContain("chat#msg_send", sent.Substring(0, second));
        // The refusal tip is printed after the second send click.
        Assert.Contains("TipOneButtom/Label: label \"不能发送空消息\"", sent.Substring(second));
    }

    // From a friend's screen the chat opens on the private channel; the message shows as said to him.
    [Fact]
    public void APrivateMessageToAFriendShowsAsSaidToHim()
    {
        // Opens friend item 2's screen and uses its Chat button, so the chat opens without the
        // main screen's chat button.
        string output = HostRun.Run(Lines.Of(Main, OpenFriends,
            "click UI/UI/FriendDefalt/NGUIPixelFix/FriendData/Panel/FriendItems/2",
            "frames 5",
            "click UI/OtherPlayer/Right/date/Chat",
            "frames 5",
            "type UI/ChatPanel/SendPanel/Input hi friend",
            "click UI/ChatPanel/SendPanel/SendButton",
            "frames 5",
            "show UI/ChatPanel/View Root"));

        Assert.Contains("table/1/type: label \"[9900ff][私聊]\"", output);
        Assert.Contains("table/1/me: label \"我\"", output);
        // The row prints the friend's name where the world message printed the player's own,
        // together with the me label.
        Assert.Contains("table/1/10001: label \"[ff66ff]紫霞:[810000]\"", output);
        Assert.Contains("table/1/chatMsg: label \" hi friend\"", output);
    }

    // The mails show titles, dates and read state (the first is read on opening); another is read on
    // a click; taking its rewards raises the money and the items, and the mail goes.
    [Fact]
    public void MailShowsReadStateAndTakingARewardRaisesMoneyAndItems()
    {
        // Opens the mails and prints them, reads mail 1, takes its rewards, goes back and opens
        // the package to print item 200005.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/Building/1Mails",
            "frames 5",
            "show UI/MailsUI",
            "click UI/MailsUI/Line/MailItem/1",
            "frames 3",
            "show UI/MailsUI/Mail/Contain",
            "click UI/MailsUI/Mail/Contain/Get",
            "frames 3",
            "show UI/MailsUI",
            "click UI/MailsUI/title/Back",
            "frames 5",
            OpenPackage,
            "show " + Package + "/View/Panel/PackageGrid/200005"));

        Assert.Contains("MailItem/0/Title: label \"竞技场奖励\"", output);
        Assert.Contains("MailItem/0/IsRead: sprite UI_youjian_003", output);
        Assert.Contains("MailItem/1/Title: label \"欢迎来到森林村\"", output);
        Assert.Contains("MailItem/1/IsRead: sprite UI_youjian_002", output);
        Assert.Contains("MailItem/2/Title: label \"维护公告\"", output);
        Assert.Contains("Contain/Title: label \"竞技场奖励\"", output);
        // The first mail's contents are printed on opening, before any mail is clicked.
        Assert.Contains("Contain/Exp: label \"80\"", output);
        string read = After(output, "clicked UI/MailsUI/Line/MailItem/1");
        Assert.Contains("Contain/Title: label \"欢迎来到森林村\"", read);
        Assert.Contains("Contain/Money: label \"1000\"", read);
        Assert.Contains("Contain/List/1/Count: label \"2\"", read);
        Assert.Contains("Contain/Panel/Label: label \"年轻的驯兽师，这是村长为你准备的礼物。\"", read);
        string taken = After(output, "clicked UI/MailsUI/Mail/Contain/Get");
        // The money label reads 1800: the 800 the player starts with, as the shop tests show, plus
        // the mail's 1000.
        Assert.Contains("MailsUI/title/Money: label \"1800\"", taken);
        Assert.Contains("Contain/Get/Background: sprite UI_biaoqian_004", taken);
        // Taking the rewards removes mail 1 from the list printed afterwards.
        Assert.DoesNotContain("MailItem/1/", taken);
        // The package starts with 5 of item 200005 in the package test, so 7 means two arrived
        // from the mail.
        Assert.Contains("PackageGrid/200005/Num: label \"7\"", taken);
    }

    // A mail without rewards is deleted at once; one with rewards asks first, and "no" keeps it.
    [Fact]
    public void DeletingAMailWithRewardsAsksFirst()
    {
        // Deletes mail 2, which has no reward, then tries mail 1, says no, and tries mail 1 again
        // and says yes.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/Building/1Mails",
            "frames 5",
            "click UI/MailsUI/Line/MailItem/2/Button",
            "frames 3",
            "show UI/MailsUI",
            "click UI/MailsUI/Line/MailItem/1/Button",
            "frames 3",
            "show UI/MailsUI",
            "click UI/MailsUI/Show/No",
            "frames 2",
            "show UI/MailsUI",
            "click UI/MailsUI/Line/MailItem/1/Button",
            "click UI/MailsUI/Show/Yes",
            "frames 3",
            "show UI/MailsUI/Line"));

        // After mail 2's delete click its title is never printed again.
        string plain = After(output, "clicked UI/MailsUI/Line/MailItem/2/Button");
        Assert.DoesNotContain("维护公告", plain);
        // Up to the next click echo no Show dialog line is printed, so the reward-less mail went
        // without a question.
        Assert.DoesNotContain("MailsUI/Show/", plain.Substring(0, plain.IndexOf("clicked")));
        string asked = After(plain, "clicked UI/MailsUI/Line/MailItem/1/Button");
        Assert.Contains("MailsUI/Show/Label: label \"确定删除这封邮件吗？\"", asked);
        // Saying no prints no dialog until the next click, and mail 1 still shows with its title.
        string kept = After(asked, "clicked UI/MailsUI/Show/No");
        Assert.DoesNotContain("MailsUI/Show/", kept.Substring(0, kept.IndexOf("clicked")));
        Assert.Contains("MailItem/1/Title: label \"欢迎来到森林村\"", kept);
        // After yes mail 1's title is gone while mail 0 still prints.
        string deleted = After(kept, "clicked UI/MailsUI/Show/Yes");
        Assert.DoesNotContain("欢迎来到森林村", deleted);
        Assert.Contains("MailItem/0/Title: label \"竞技场奖励\"", deleted);
    }

    // Each rank type shows its list (top three with medals) and the player's own rank and value.
    [Fact]
    public void EachRankTypeShowsItsListAndThePlayersRank()
    {
        // Prints the default rank list, then the lists behind LevelButton1 and LevelButton2.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/Building/5Ranking",
            "frames 5",
            "show UI/RangkingUI",
            "click UI/RangkingUI/TypeButton/LevelButton1",
            "frames 3",
            "show UI/RangkingUI/DragPanel",
            "click UI/RangkingUI/TypeButton/LevelButton2",
            "frames 3",
            "show UI/RangkingUI/DragPanel"));

        // Only the text before the first tab click, so these checks cover the list shown on
        // opening.
        string level = output.Substring(0, output.IndexOf("clicked UI/RangkingUI/TypeButton/LevelButton1"));
        Assert.Contains("TypeButton/LevelButton1/Label: label \"战力排行\"", level);
        Assert.Contains("RankData/000/Name: label \"龙儿\"", level);
        Assert.Contains("RankData/000/SLevel: sprite UI_jingji_001", level);
        // Rows count from 000, so the player's row 003 shows rank 4, the same as the player frame.
        Assert.Contains("RankData/003/Rank: label \"4\"", level);
        Assert.Contains("RankData/003/Name: label \"Hero\"", level);
        Assert.Contains("PlayerFrame/Rank: label \"4\"", level);
        Assert.Contains("PlayerFrame/Level: label \"10\"", level);
        // Runs from the LevelButton1 click to the end, so it also covers the LevelButton2 list;
        // the pet name and 790 belong to the player frame.
        string fight = After(output, "clicked UI/RangkingUI/TypeButton/LevelButton1");
        Assert.Contains("RankData/000/Name: label \"山岳玄龟\"", fight);
        Assert.Contains("RankData/000/union: label \"龙儿\"", fight);
        Assert.Contains("PlayerFrame/Name: label \"烈焰狐\"", fight);
        Assert.Contains("PlayerFrame/Level: label \"790\"", fight);
        string wealth = After(output, "clicked UI/RangkingUI/TypeButton/LevelButton2");
        Assert.Contains("RankData/000/Level: label \"20000\"", wealth);
        // Row 002 is the player's and ranks 3, as in the player frame.
        Assert.Contains("RankData/002/Name: label \"Hero\"", wealth);
        Assert.Contains("PlayerFrame/Rank: label \"3\"", wealth);
        Assert.Contains("PlayerFrame/Level: label \"5000\"", wealth);
    }

    // The package shows its items by type; selling one raises the money and the item goes.
    [Fact]
    public void PackageShowsItemsByTypeAndSellingOneRaisesMoney()
    {
        // Prints the package, filters to consumables, sells item 200006 through its menu and the
        // sell popup, and prints the package again.
        string output = HostRun.Run(Lines.Of(Main, OpenPackage,
            "show " + Package,
            "click " + Package + "/NGUIPixelFix/GoodTypeButtons/Consumables",
            "frames 2",
            "show " + Package + "/View/Panel/PackageGrid",
            "click " + Package + "/View/Panel/PackageGrid/200006",
            "click " + Package + "/View/Panel/Poptip/PopUpGameObject/Sell",
            "frames 2",
            "show " + Package + "/View/Panel/PopUpGameObjectSell",
            "click " + Package + "/View/Panel/PopUpGameObjectSell/Confirm",
            "frames 3",
            "show " + Package));

        Assert.Contains("PackageGrid/200001/PackageSprite: sprite item_01", output);
        Assert.Contains("PackageGrid/200009/Num: label \"6\"", output);
        // 14 of 60 places used; one sale is checked below to leave 13 of 60.
        Assert.Contains("NGUIPixelFix/PackageCapacity: label \"14/60\"", output);
        string consumables = After(output, "clicked " + Package + "/NGUIPixelFix/GoodTypeButtons/Consumables");
        // Cut at the next click echo so the checks below cover only the filtered list.
        consumables = consumables.Substring(0, consumables.IndexOf("clicked"));
        Assert.Contains("PackageGrid/200005/Num: label \"5\"", consumables);
        Assert.Contains("PackageGrid/200008/PackageSprite: sprite item_09", consumables);
        // Items printed before the filter (200001, 200009) are absent from the consumables list.
        Assert.DoesNotContain("PackageGrid/200001/", consumables);
        Assert.DoesNotContain("PackageGrid/200009/", consumables);
        Assert.Contains("PopUpGameObjectSell/CostNum: label \"3\"", output);
        // Three of the item are sold for 150 in all.
        Assert.Contains("PopUpGameObjectSell/CostMoney: label \"150\"", output);
        Assert.Contains("PopUpGameObjectSell/ItemName: label \"[00ff00]金币袋[663333]?\"", output);
        string sold = After(output, "clicked " + Package + "/View/Panel/PopUpGameObjectSell/Confirm");
        // 950 is the player's 800 plus the 150 from the sale.
        Assert.Contains("RightTop/Gold: label \"950\"", sold);
        Assert.Contains("NGUIPixelFix/PackageCapacity: label \"13/60\"", sold);
        Assert.DoesNotContain("PackageGrid/200006", sold);
    }

    // A worn item's menu offers no sale, a loose one does; sorting and expanding show their tips, and
    // the package has ten more places.
    [Fact]
    public void AWornItemOffersNoSaleAndSortAndExpandShowTheirTips()
    {
        // Clicks worn item 200001, then loose item 200003, prints the menu after each, sorts,
        // closes the tip, expands and confirms.
        string output = HostRun.Run(Lines.Of(Main, OpenPackage,
            "click " + Package + "/View/Panel/PackageGrid/200001",
            "show " + Package + "/View/Panel/Poptip",
            "click " + Package + "/View/Panel/PackageGrid/200003",
            "show " + Package + "/View/Panel/Poptip",
            "click " + Package + "/NGUIPixelFix/ArrangeButton",
            "frames 3",
            "show " + Tip,
            "click " + Tip + "/OkButton",
            "click " + Package + "/NGUIPixelFix/ExpandButton",
            "click " + Package + "/View/Panel/PopUpGameObjectAddPa/Confirm",
            "frames 3",
            "show " + Tip,
            "show " + Package + "/NGUIPixelFix/PackageCapacity"));

        string worn = After(output, "clicked " + Package + "/View/Panel/PackageGrid/200001");
        // Cut at the next click so that only the worn item's menu is checked.
        worn = worn.Substring(0, worn.IndexOf("clicked"));
        Assert.Contains("PopUpGameObject/Info: button", worn);
        Assert.DoesNotContain("PopUpGameObject/Sell", worn);
        string loose = After(output, "clicked " + Package + "/View/Panel/PackageGrid/200003");
        Assert.Contains("PopUpGameObject/Sell: button", loose.Substring(0, loose.IndexOf("clicked")));
        Assert.Contains("TipOneButtom/Label: label \"整理完成\"", output);
        Assert.Contains("TipOneButtom/Label: label \"扩充成功\"", output);
        // Expanding raises the capacity from 60 to 70 while the 14 used places stay.
        Assert.Contains("NGUIPixelFix/PackageCapacity: label \"14/70\"", output);
    }

    // Goods bought with money lower the money and arrive in the package.
    [Fact]
    public void BuyingWithMoneyLowersTheMoneyAndTheItemArrives()
    {
        // Opens the buy popup of item 800001, picks 2 in its count list, confirms, prints the top
        // bar and the tip, then checks the package.
        string output = HostRun.Run(Lines.Of(Main, OpenShop,
            "show " + Shop,
            "click " + Shop + "/View/Panel/PropList/800001/BuyButton",
            "frames 2",
            "show " + Shop + "/View/Panel/PopUpBuyItem",
            "pick " + Shop + "/View/Panel/PopUpBuyItem/ButtonPanel/Popup List 2",
            "click " + Shop + "/View/Panel/PopUpBuyItem/ButtonPanel/Confirm",
            "frames 3",
            "show " + Shop + "/RightTop",
            "show " + Tip,
            "click " + Shop + "/ReturnButton",
            "frames 5",
            OpenPackage,
            "show " + Package + "/View/Panel/PackageGrid/200005"));

        Assert.Contains("PropList/800001/ItemName: label \"经验药水\"", output);
        Assert.Contains("PropList/800001/Panel1/TokenNum: label \"100\"", output);
        Assert.Contains("PropList/800002/Panel1/TokenNum: label \"20\"", output);
        Assert.Contains("ButtonPanel/ItemInfo: label \"使用后宠物获得500经验\"", output);
        string bought = After(output, "clicked " + Shop + "/View/Panel/PopUpBuyItem/ButtonPanel/Confirm");
        // 600 = 800 - 2 × 100, the item's price from its TokenNum; the other currency stays at
        // 5000.
        Assert.Contains("RightTop/Panel/Money: label \"600\"", bought);
        Assert.Contains("RightTop/Panel/Gold: label \"5000\"", bought);
        Assert.Contains("TipOneButtom/Label: label \"购买成功\"", bought);
        // 5 + 2 = 7 of item 200005 in the package.
        Assert.Contains("PackageGrid/200005/Num: label \"7\"", bought);
    }

    // Goods sent to a ticked friend are paid in gold for each of them, after a confirmation.
    [Fact]
    public void SendingGoodsToAFriendPaysForThemInGold()
    {
        // Opens sending for item 800002, picks 2, ticks user001, prints the send panel, sends and
        // confirms.
        string output = HostRun.Run(Lines.Of(Main, OpenShop,
            "click " + Shop + "/View/Panel/PropList/800002/SendButton",
            "frames 2",
            "pick " + Shop + "/SendItem/Panel/Popup List 2",
            "click " + Shop + "/SendItem/UserPanel/user001",
            "show " + Shop + "/SendItem",
            "click " + Shop + "/SendItem/Panel/SendButton",
            "show " + Shop + "/View/Panel/PopUpSendItem",
            "click " + Shop + "/View/Panel/PopUpSendItem/ButtonPanel/Confirm",
            "frames 3",
            "show " + Shop + "/RightTop"));

        Assert.Contains("SendItem/Panel/ItemName: label \"体力药剂\"", output);
        // The same path with two levels: both only have to appear somewhere in the output.
        Assert.Contains("SendItem/UserPanel/user001/Lv: label \"12\"", output);
        Assert.Contains("SendItem/UserPanel/user001/Lv: label \"18\"", output);
        Assert.Contains("SendItem/UserPanel/user001/text: label \"已选\"", output);
        Assert.Contains("SendItem/Panel/ManNum: label \"1\"", output);
        // 2 items × 20 each × 1 friend = 40.
        Assert.Contains("SendItem/Panel/TotalNum: label \"40\"", output);
        Assert.Contains("ButtonPanel/ItemInfo: label \"青云\"", output);
        Assert.Contains("ButtonPanel/friendnum: label \"已选择1位好友\"", output);
        Assert.Contains("ButtonPanel/ItemName: label \"赠送体力药剂给好友\"", output);
        string sent = After(output, "clicked " + Shop + "/View/Panel/PopUpSendItem/ButtonPanel/Confirm");
        // 5000 - 40 = 4960 in gold, while the 800 money stays.
        Assert.Contains("RightTop/Panel/Gold: label \"4960\"", sent);
        Assert.Contains("RightTop/Panel/Money: label \"800\"", sent);
    }

    // Goods that cost more money than the player holds are refused: the money stays, nothing arrives.
    [Fact]
    public void BuyingWithTooLittleMoneyIsRefused()
    {
        // Picks 10 of item 800001: 10 × 100 = 1000, more than the 800 held.
        string output = HostRun.Run(Lines.Of(Main, OpenShop,
            "click " + Shop + "/View/Panel/PropList/800001/BuyButton",
            "frames 2",
            "pick " + Shop + "/View/Panel/PopUpBuyItem/ButtonPanel/Popup List 10",
            "click " + Shop + "/View/Panel/PopUpBuyItem/ButtonPanel/Confirm",
            "frames 3",
            "show " + Shop + "/RightTop",
            "click " + Shop + "/ReturnButton",
            "frames 5",
            OpenPackage,
            "show " + Package + "/View/Panel/PackageGrid/200005"));

        string refused = After(output, "clicked " + Shop + "/View/Panel/PopUpBuyItem/ButtonPanel/Confirm");
        // The server's answer carries error code 2 for the buy.
        Assert.Contains("shop#buy_item -> errorCode 2", output);
        // The money and the package count keep their starting values, 800 and 5.
        Assert.Contains("RightTop/Panel/Money: label \"800\"", refused);
        Assert.Contains("PackageGrid/200005/Num: label \"5\"", refused);
    }

    // A recharge asks the server for an order and hands it to the billing stand-in, which answers
    // unpaid: no gold arrives.
    [Fact]
    public void ARechargeStaysUnpaidAndBringsNoGold()
    {
        // Switches the shop's view to recharge, prints it, clicks the first recharge item's buy
        // and waits ten frames.
        string output = HostRun.Run(Lines.Of(Main, OpenShop,
            "click " + Shop + "/chongButton",
            "frames 2",
            "show " + Shop + "/View",
            "click " + Shop + "/View/Panel/PropList/800005/BuyButton",
            "frames 10",
            "show " + Shop + "/RightTop"));

        Assert.Contains("PropList/800005/Panel1/TokenNum: label \"6RMB\"", output);
        Assert.Contains("PropList/800006/ItemName: label \"300晶钻\"", output);
        Assert.Contains("unpaid", output);
        // The gold stays at 5000 after the recharge click and no gold update is printed.
        string after = After(output, "clicked " + Shop + "/View/Panel/PropList/800005/BuyButton");
        Assert.Contains("RightTop/Panel/Gold: label \"5000\"", after);
        Assert.DoesNotContain("update_gold", after);
    }

    // The VIP page shows the player's level, what the next one costs, and the privileges and rewards
    // of a level from the VIP table; the arrow shows the next level's; the daily reward is taken once.
    [Fact]
    public void VipShowsTheLevelAndItsPrivilegesFromTheTable()
    {
        // Prints the VIP page, takes the daily reward, prints its button, moves to the next level
        // with the arrow and prints again.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/TopManu/3ActivityAnnouncement",
            "frames 5",
            "click UI/ActivitysUI/TypeButton/VIPButton",
            "frames 3",
            "show UI/ActivitysUI/Main/VIP",
            "click UI/ActivitysUI/Main/VIP/GetFL",
            "frames 3",
            "show UI/ActivitysUI/Main/VIP/GetFL",
            "click UI/ActivitysUI/Main/VIP/Ringht",
            "show UI/ActivitysUI/Main/VIP"));

        Assert.Contains("VIP/vipNum1: label \"1\"", output);
        Assert.Contains("VIP/Top/NVIPnum: label \"2\"", output);
        Assert.Contains("VIP/Top/MoreNum: label \"350\"", output);
        Assert.Contains("VIP/Allnum: label \"100\"", output);
        // The privilege label is one string with newline-separated numbered lines, checked as a
        // block.
        Assert.Contains("1.每日可购买体力次数 3\n2.每日可重置副本次数 1\n3.每日扫荡次数 5\n4.招募刷新折扣 9折", output);
        Assert.Contains("7.好友上限 25\n8.背包上限 110", output);
        Assert.Contains("Object1/1/4001/Sprite: sprite item_09", output);
        Assert.Contains("Object2/0/10011/Frame: sprite GreemFrame", output);
        // After the take the button shows a different sprite.
        string taken = After(output, "clicked UI/ActivitysUI/Main/VIP/GetFL");
        Assert.Contains("VIP/GetFL: sprite UI_biaoqian_004", taken);
        // After the arrow click the second level number reads 2 and the total reads 500.
        string next = After(output, "clicked UI/ActivitysUI/Main/VIP/Ringht");
        Assert.Contains("VIP/vipNum2: label \"2\"", next);
        Assert.Contains("VIP/Allnum: label \"500\"", next);
        Assert.Contains("7.开启一键扫荡\n8.好友上限 30", next);
    }

    // A draw pays the money; the server's reward shows once the box has opened.
    [Fact]
    public void ADrawShowsTheServersRewardAfterTheBoxOpens()
    {
        // Prints the lottery, draws one, prints the panel one frame later while the box opens,
        // then waits 25 frames and prints the screen.
        string output = HostRun.Run(Lines.Of(Main, OpenLottery,
            "show UI/ActivitysUI/Main/Lottery",
            "click UI/ActivitysUI/Main/Lottery/Panel/Main/BuyOne",
            "frames 1",
            "show UI/ActivitysUI/Main/Lottery/Panel",
            "frames 25",
            "show UI/ActivitysUI"));

        // One draw costs 200 and ten cost 1800.
        Assert.Contains("Panel/Main/MoneyOneNum: label \"200\"", output);
        Assert.Contains("Panel/Main/MoneyTenNum: label \"1800\"", output);
        Assert.Contains("Panel/Main/ExchangeOneNum: label \"0/1\"", output);
        string opening = After(output, "clicked UI/ActivitysUI/Main/Lottery/Panel/Main/BuyOne");
        // Cut at the frame-wait echo so the checks below see only the frame right after the draw.
        opening = opening.Substring(0, opening.IndexOf("ran 25 frames"));
        Assert.Contains("OpenBox/Box/BoxTop: sprite UI_choujiang_016", opening);
        // No reward is printed while the box is still opening.
        Assert.DoesNotContain("ShowAnim", opening);
        string opened = After(output, "ran 25 frames");
        Assert.Contains("Panel/ShowAnim/0/Label: label \"100\"", opened);
        Assert.Contains("Panel/ShowAnim/0/Money: sprite UI_qiandao_014", opened);
        // 600 = 800 - 200 for the draw; 5100 = 5000 + the 100 reward shown in the reward label.
        Assert.Contains("RightTop/Gold: label \"600\"", opened);
        Assert.Contains("RightTop/Money: label \"5100\"", opened);
    }

    // Drawn items join the package and drawn pets the pets; once the money is short, one more draw is
    // refused with its tip.
    [Fact]
    public void DrawnItemsAndPetsJoinThePlayerAndDrawingStopsWithoutMoney()
    {
        // One more draw with the 25 frames the opening needs before the next click.
        string[] oneMore = { "click UI/ActivitysUI/Main/Lottery/Panel/OpenBox/Buttons/OneMore", "frames 25" };
        // One first draw and four more, printing the rewards after the third and fourth. A last
        // OneMore click without a frames wait, whose tip is printed, is followed by a look at the
        // package and the team.
        string output = HostRun.Run(Lines.Of(Main, OpenLottery,
            "click UI/ActivitysUI/Main/Lottery/Panel/Main/BuyOne",
            "frames 25",
            oneMore, oneMore,
            "show UI/ActivitysUI/Main/Lottery/Panel/ShowAnim",
            oneMore,
            "show UI/ActivitysUI/Main/Lottery/Panel/ShowAnim",
            oneMore,
            "click UI/ActivitysUI/Main/Lottery/Panel/OpenBox/Buttons/OneMore",
            "show " + Tip,
            "click " + Tip + "/OkButton",
            "click UI/ActivitysUI/RightTop/goBack",
            "frames 5",
            OpenPackage,
            "show " + Package + "/View/Panel/PackageGrid/200005",
            "show " + Package + "/View/Panel/PackageGrid/200013",
            "click " + Package + "/NGUIPixelFix/RightTop/goBack",
            "frames 5",
            "click UI/GameMainUI/Panel/BotPanel/Bot/BotManu/5Team",
            "frames 5",
            "show UI/FormationUI/PVXSelectUI"));

        Assert.Contains("ShowAnim/0/Label: label \"经验药水\"", output);
        Assert.Contains("ShowAnim/0/Label: label \"雏鹰\"", output);
        Assert.Contains("TipOneButtom/Label: label \"钻石不足，无法抽奖\"", output);
        // 5 + 1: one item 200005 came from the draws.
        Assert.Contains("PackageGrid/200005/Num: label \"6\"", output);
        Assert.Contains("PackageGrid/200013/Num: label \"3\"", output);
        string pets = After(output, "clicked UI/GameMainUI/Panel/BotPanel/Bot/BotManu/5Team");
        // Exactly two pet rows in the selection print this pet icon.
        Assert.Equal(2, pets.Split("Mid/petIcon: sprite 30031").Length - 1);
    }
}
