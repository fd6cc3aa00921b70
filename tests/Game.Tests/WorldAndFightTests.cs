using Xunit;

// The world map and levels, the PVE fight and its result, the arena, the monster invasion and the
// mop-up, from the host. A fight runs on its own over frames: the start show and each wave show end by their
// clips' events, the creatures fight by their AI, and the level's end reports to the server.
public class WorldAndFightTests
{
    /// <summary>
    /// Every scenario here starts logged in on the main screen.
    /// </summary>
    static readonly string[] Main = Lines.Of(StartAndLoginTests.LogIn, StartAndLoginTests.EnterGame);

    // The world map, then the first map's level points.
    static readonly string[] FirstMap = Lines.Of(Main,
        "click UI/GameMainUI/Panel/Building/Fight",
        "frames 3",
        "click UI/MapUI/Panel/MapButton1",
        "frames 5");

    // A dungeon's point too hard for the seed's pets, fought to its loss.
    public static readonly string[] LostFight =
    {
        "click UI/GameMainUI/Panel/Building/City",
        "frames 5",
        "click UI/FuBenSelectPanel/scale/right/enterBtn",
        "frames 5",
        "click UI/FuBenLevel/LevelPoints/Points/point2",
        "frames 1200",
    };

    /// <summary>
    /// Ends in a slash, so a point's name is appended directly.
    /// </summary>
    const string Points = "UI/PoinsUI/Panel/LevelPoint/Background/Parent/";
    /// <summary>
    /// No trailing slash: callers append "/Attack/..." and the like.
    /// </summary>
    const string LevelPanel = "UI/PoinsUI/Panel/LevelPoint/CurLevelTaskList";
    const string Fight = "UI/FightSceneUI";
    const string Tip = "UI Root (2D)/Camera/Anchor/Panel/";

    // A level of the first map, entered from its panel.
    static string[] EnterLevel(int item)
    {
        // Item is the number after "LevelItem", from 1 as the tests use it.
        return Lines.Of(FirstMap,
            "click " + Points + "LevelItem" + item,
            "frames 3",
            "click " + LevelPanel + "/Attack/Attack");
    }

    // Maps are locked and open from the server's data; a map's points; a point's rewards and attacks.
    [Fact]
    public void TheWorldMapOpensAMapsLevelPoints()
    {
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/Building/Fight",
            "frames 3",
            "show UI/MapUI",
            "click UI/MapUI/Panel/MapButton1",
            "frames 5",
            "click " + Points + "LevelItem1",
            "frames 3",
            "show UI/PoinsUI"));

        Assert.Contains("MapButton1/Sprite: sprite Lv", output);
        Assert.Contains("MapButton1/Detail/Label: label \"33%\"", output);
        Assert.Contains("MapButton2/Sprite: sprite Lv-hui", output);
        Assert.Contains("MapButton2/Lv1: label \"15\"", output);
        Assert.Contains("LevelItem1/ShowLevelName/LevelName: label \"[ffffff]森林入口\"", output);
        Assert.Contains("LevelItem2/ShowLevelName/LevelName: label \"[ffffff]迷雾森林\"", output);
        Assert.Contains("CurLevelTaskList/Exp: label \"60\"", output);
        Assert.Contains("CurLevelTaskList/Gold: label \"100\"", output);
        Assert.Contains("CurLevelTaskList/Attack/curNum: label \"8\"", output);
    }

    // A locked map does not open; a locked point shows only its information, and attacking it starts no fight.
    [Fact]
    public void ALockedMapOrLevelIsRefused()
    {
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/Building/Fight",
            "frames 3",
            "click UI/MapUI/Panel/MapButton2",
            "frames 5",
            "show UI/PoinsUI",
            "click UI/MapUI/Panel/MapButton1",
            "frames 5",
            "click " + Points + "LevelItem3",
            "frames 3",
            "show UI/PoinsUI",
            "click UI/PoinsUI/HideLevel/Attack/Attack",
            "frames 10",
            "show " + Fight));

        // Carriage returns are stripped so the newline matches on any line ending. The newline
        // makes this match only the exact path and not a longer one with the same start.
        Assert.Contains("no active object at UI/PoinsUI\n", output.Replace("\r", ""));
        Assert.Contains("HideLevel/LevelName: label \"森林深处\"", output);
        // A locked point shows the HideLevel panel instead of CurLevelTaskList.
        Assert.DoesNotContain("CurLevelTaskList/LevelName", output);
        // The server refuses the locked point, so no fight scene may be active afterwards.
        Assert.Contains("level#enter -> errorCode 1", output);
        Assert.Contains("no active object at " + Fight, output);
    }

    // The dungeons show open and locked; one shows its points; a point too hard is lost, and the result
    // says so with no rewards.
    [Fact]
    public void ADungeonShowsItsPointsAndALostFightShowsTheFailure()
    {
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/Building/City",
            "frames 5",
            "show UI/FuBenSelectPanel",
            "click UI/FuBenSelectPanel/scale/right/enterBtn",
            "frames 5",
            "show UI/FuBenLevel",
            "click UI/FuBenLevel/LevelPoints/Points/point2",
            "frames 1200",
            "show UI/ResultPanel"));

        Assert.Contains("parent/0/describ: label \"火山深处的试炼\"", output);
        // An open dungeon has no time label; a locked one shows its opening level there instead.
        Assert.DoesNotContain("parent/0/time", output);
        Assert.Contains("parent/1/time: label \"20级开启\"", output);
        Assert.Contains("FuBenLevel/Detitle/count: label \"3\"", output);
        Assert.DoesNotContain("Points/point1", output);
        Assert.Contains("Points/point2/Background1: sprite battles-1", output);
        Assert.Contains("Points/point3/Background: sprite goldbox-1", output);
        Assert.Contains("carbon#point_result", output);
        Assert.Contains("resultpar/result: sprite UI_jiesuan_002", output);
        Assert.Contains("Exp/playerExp: label \"0\"", output);
        Assert.Contains("FailPanel/buyPet: button", output);
    }

    // The lost fight's build button opens the tower page; upgrading raises the player's tower for its price
    // and the page shows the gold and money that are left and the upgrade's wait (an hour, less the game time since
    // login); clearing the wait ends it for the building's money.
    [Fact]
    public void TheTowerPageUpgradesTheTowerForItsPrice()
    {
        string output = HostRun.Run(Lines.Of(Main, LostFight,
            "click UI/ResultPanel/FailPanel/build",
            "frames 10",
            "click UI/buildingTower/Bottom/Button",
            "frames 10",
            "show UI/buildingTower",
            "click UI/buildingTower/Right/ClearButton",
            "frames 5",
            "show UI/buildingTower"));

        Assert.Contains("send message: build#upgrade_build", output);
        // Splits the run at the clear click: before it is the state after the upgrade, after it is
        // the state after the clear. If the click line is missing, IndexOf gives -1 and Substring
        // throws.
        int cleared = output.IndexOf("clicked UI/buildingTower/Right/ClearButton");
        string upgraded = output.Substring(0, cleared);
        // Gold and money left after the upgrade's price. Clearing the wait then takes money from
        // 800 to 500, so the clear costs 300.
        Assert.Contains("buildingTower/Top/Gold: label \"4200\"", upgraded);
        Assert.Contains("buildingTower/Top/Money: label \"800\"", upgraded);
        // Only the prefix is matched, because the wait left depends on how many frames have run
        // since login.
        Assert.Contains("buildingTower/Right/Time: label \"[ff0033]00:5", upgraded);
        Assert.Contains("buildingTower/Left/Lv: label \"lv.2\"", upgraded);
        Assert.Contains("buildingTower/Right/MoneyNum: label \"800\"", upgraded);
        Assert.Contains("buildingTower/Right/heroLv: label \"lv.5\"", upgraded);
        Assert.Contains("buildingTower/Bottom/defense: label \"1000\"", upgraded);
        Assert.Contains("buildingTower/Bottom/nextDefense: label \"1500\"", upgraded);
        Assert.Contains("buildingTower/Bottom/attack: label \"50\"", upgraded);
        Assert.Contains("buildingTower/Bottom/nextAttack: label \"80\"", upgraded);
        Assert.Contains("send message: build#clear_build_cd", output);
        Assert.Contains("buildingTower/Top/Money: label \"500\"", output.Substring(cleared));
        Assert.DoesNotContain("buildingTower/Right/Time", output.Substring(cleared));
        // No error code anywhere means both the upgrade and the clear were accepted.
        Assert.DoesNotContain("errorCode", output);
    }

    // The fight starts, its waves come from the level's data, the creatures fight over frames and the end
    // is reported to the server.
    [Fact]
    public void APveFightRunsItsWavesToTheEnd()
    {
        // Shows are timed to the waves: wave 1 after 5 frames, wave 2 after 500 more, and the end
        // and its result after a further 500.
        string output = HostRun.Run(Lines.Of(EnterLevel(1),
            "frames 5",
            "show " + Fight,
            "frames 500",
            "show " + Fight,
            "frames 500",
            "show " + Fight + "/controlPanel",
            "show UI/ResultPanel"));

        Assert.Contains("FightSceneUI/waveLabel: label \"1/2\"", output);
        Assert.Contains("FightSceneUI/bloodLabel: label \"1000\"", output);
        Assert.Contains("controlPanel/2/0/Mid/petIcon: sprite 30012", output);
        Assert.Contains("FightSceneUI/stop: button", output);
        Assert.Contains("FightSceneUI/waveLabel: label \"2/2\"", output);
        // A value of 0.x means this creature has taken damage but still has blood.
        Assert.Matches("controlPanel/2/1/BloodBar: bar 0\\.\\d", output);
        Assert.Contains("send message: level#result", output);
        Assert.Contains("resultpar/result: sprite UI_jiesuan_001", output);
    }

    // A charged pet skill is pressed and dropped: on empty ground it stays charged, on a monster it is spent.
    [Fact]
    public void AChargedPetSkillFiresOnlyWhenDroppedOnAMonster()
    {
        string pet = Fight + "/controlPanel/2/0";
        string output = HostRun.Run(Lines.Of(EnterLevel(1),
            "frames 130",
            "show " + pet,
            "press " + pet + " 300 300",
            "drag 80 600",
            "release",
            "frames 1",
            "show " + pet,
            "press " + pet + " 300 300",
            "drag 840 160",
            "release",
            "frames 1",
            "show " + pet));

        // Three pieces in order: before the first release, between the releases, and after the
        // second release.
        string[] shows = output.Split("released");
        Assert.Contains("2/0/selectSkillOk: sprite UI_zhandou_043", shows[0]);
        // Exactly 1, with the newline keeping out longer values, so the drop on empty ground spent
        // none of the charge.
        Assert.Contains("2/0/BloodYellowBar: bar 1\n", shows[1].Replace("\r", ""));
        Assert.Contains("2/0/selectSkillOk: sprite UI_zhandou_043", shows[1]);
        // The part after "ran 1 frames" holds only the last show, since the charged sprite was
        // printed before the second drag too.
        Assert.DoesNotContain("selectSkillOk", shows[2].Split("ran 1 frames")[1]);
        Assert.Matches("2/0/BloodYellowBar: bar 0\\.0", shows[2]);
    }

    // Pausing stops the fight (the skills charge no more) until it is resumed.
    [Fact]
    public void PauseStopsTheFightUntilItResumes()
    {
        // This pet's charge bar serves as the clock: it must not move while paused.
        string bar = Fight + "/controlPanel/2/2/BloodYellowBar";
        string output = HostRun.Run(Lines.Of(EnterLevel(1),
            "frames 60",
            "click " + Fight + "/stop",
            "show " + bar,
            "frames 100",
            "show " + bar,
            "show " + Fight + "/stop",
            "click " + Fight + "/stop",
            "frames 20",
            "show " + bar,
            "show " + Fight + "/stop"));

        // bars[1] is the value at the pause, bars[2] is the value after 100 paused frames, and
        // bars[3] is the value 20 frames after resuming. Each value is the first line of its
        // piece.
        string[] bars = System.Text.RegularExpressions.Regex.Split(output, "BloodYellowBar: bar ");
        string paused = bars[1].Split('\n')[0];
        Assert.Equal(paused, bars[2].Split('\n')[0]);
        Assert.NotEqual(paused, bars[3].Split('\n')[0]);
        // Both sprites of the stop button must appear, one for each of its two states; which state
        // is which is not checked.
        Assert.Contains("stop: sprite UI_zhandou_010", output);
        Assert.Contains("stop: sprite UI_zhandou_014", output);
    }

    // A won level shows its stars, exp, gold and drops (its first-win pet), and opens the next level.
    [Fact]
    public void AWonLevelShowsItsRewardsAndOpensTheNextLevel()
    {
        // 1400 frames let this level's fight end on its own before the result is read.
        string output = HostRun.Run(Lines.Of(EnterLevel(2),
            "frames 1400",
            "show UI/ResultPanel",
            "click UI/ResultPanel/BTN/closeBtn",
            "frames 10",
            "click " + LevelPanel + "/CloseButton",
            "frames 2",
            "click " + Points + "LevelItem3",
            "frames 3",
            "show " + LevelPanel));

        Assert.Contains("send message: level#result", output);
        Assert.Contains("resultpar/result: sprite UI_jiesuan_001", output);
        Assert.Contains("RightPanel/star/1: sprite UI_jiesuan_006", output);
        Assert.Contains("Exp/playerExp: label \"80\"", output);
        Assert.Contains("GoldExp/playerMoney: label \"120\"", output);
        Assert.Contains("Item/Item0/CommonObjectItem/Sprite: sprite item_10", output);
        Assert.Contains("Item/Item1/CommonPetItem/Mid/petIcon: sprite 30041", output);
        // After the win, level 3 opens with its attack panel, while in the locked test it showed
        // only HideLevel.
        Assert.Contains("CurLevelTaskList/LevelName: label \"森林深处\"", output);
        Assert.Contains("CurLevelTaskList/Attack/Attack: button", output);
    }

    // The arena lists the players ranked above; a won challenge takes the opponent's rank; with no
    // challenge left the next one is refused.
    [Fact]
    public void AnArenaWinTakesTheRankAndNoChallengeLeftIsRefused()
    {
        // Grid/3 is the opponent one rank above. The win moves the player's rank from 6 to 5 and
        // the challenges from 1/10 to 0/10.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/Building/PK",
            "frames 5",
            "show UI/FightAreaPanel",
            "click UI/FightAreaPanel/ListPanel/PlayerList/Grid/3/FightBtn",
            "frames 5",
            "show UI/PVPFightSceneUI",
            "frames 1500",
            "show UI/ResultPanel/RightPanel/pvp",
            "frames 80",
            "click UI/ResultPanel/BTN/closeBtn",
            "frames 5",
            "show UI/FightAreaPanel/MyRank",
            "show UI/FightAreaPanel/OperateUI",
            "click UI/FightAreaPanel/ListPanel/PlayerList/Grid/0/FightBtn",
            "frames 2",
            "show " + Tip + "Show"));

        Assert.Contains("FightAreaPanel/MyRank/rank: label \"6\"", output);
        Assert.Contains("FightAreaPanel/OperateUI/Times: label \"1/10\"", output);
        Assert.Contains("Grid/3/name: label \"阿飞\"", output);
        Assert.Contains("Grid/3/viceoryLv: label \"50%\"", output);
        Assert.Contains("PVPFightSceneUI/other/nameLabel: label \"阿飞\"", output);
        Assert.Contains("pvp/RankObj/rank: label \"5\"", output);
        Assert.Contains("pvp/RankObj/up: sprite UI_xiaotubiao_024", output);
        Assert.Contains("FightAreaPanel/MyRank/rank: label \"5\"", output);
        Assert.Contains("FightAreaPanel/OperateUI/Times: label \"0/10\"", output);
        Assert.Contains("Show/Label: label \"挑战次数已达上限，是否花费5晶钻增加1次挑战次数？\"", output);
        // Split length minus one counts the sends, so exactly one PVP fight went to the server and
        // the refused challenge sent none.
        Assert.Equal(1, output.Split("send message: fight#fight_pvp").Length - 1);
    }

    // The invasion events show each boss with its blood and time left; attacking one fights it and the
    // result shows the rank and the boss's blood left.
    [Fact]
    public void AnInvadingBossIsAttackedAndItsResultShows()
    {
        string item = "UI/MonsterInvasion/PVXSelectUI/Panel/table/item/SelectItem1";
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/LeftManu/MonsterInvasion",
            "frames 5",
            "show UI/MonsterInvasion",
            "click " + item + "/AttackButton",
            "frames 5",
            "show " + Fight,
            "frames 1000",
            "show UI/ResultPanel"));

        // The labels keep their two leading spaces. A boss at 0 blood is shown in [ff0033].
        Assert.Contains("SelectItem0/BloodNum: label \"  3000/3000\"", output);
        Assert.Contains("SelectItem1/UserName: label \"青云\"", output);
        Assert.Contains("SelectItem1/BloodNum: label \"  2000/5000\"", output);
        // Only the prefix is matched, because the time left falls as frames run.
        Assert.Contains("SelectItem1/Time: label \"00:59:5", output);
        Assert.Contains("SelectItem2/BloodNum: label \"  [ff0033]0/2000\"", output);
        Assert.Contains("FightSceneUI/waveLabel: label \"1/1\"", output);
        Assert.Contains("send message: event#result", output);
        Assert.Contains("event/OutRank/rank: label \"1\"", output);
        Assert.Contains("event/OutHurt/blood: label \"0\"", output);
        Assert.Contains("GoldExp/playerMoney: label \"300\"", output);
    }

    // A cleared level is swept five times and the drops show; with no sweep left the next sweep offers to
    // buy one; a level never cleared cannot be swept.
    [Fact]
    public void MopUpSweepsAClearedLevelAndShowsTheDrops()
    {
        // Starts from the map without a fight. "MopUps" sweeps five times, while "MopUp" sweeps
        // once and is used for the refusals.
        string output = HostRun.Run(Lines.Of(FirstMap,
            "click " + Points + "LevelItem1",
            "frames 3",
            "click " + LevelPanel + "/Attack/MopUps",
            "frames 5",
            "show UI/PoinsUI/Panel/LevelPoint/GetTaskList",
            "show UI/PoinsUI/Detail/count",
            "click UI/PoinsUI/Panel/LevelPoint/GetTaskList/ReturnButton",
            "frames 2",
            "click " + Points + "LevelItem1",
            "frames 3",
            "click " + LevelPanel + "/Attack/MopUp",
            "frames 2",
            "show " + Tip + "Show",
            "click " + Tip + "Show/CancelButton",
            "frames 2",
            "click " + Points + "LevelItem2",
            "frames 3",
            "click " + LevelPanel + "/Attack/MopUp",
            "frames 2",
            "show " + Tip + "TipOneButtom"));

        Assert.Contains("GetTaskList/Tittle: label \"扫荡奖励\"", output);
        Assert.Contains("GetTaskList/Result/LGold: label \"500\"", output);
        Assert.Contains("GetTaskList/Result/LExp: label \"300\"", output);
        Assert.Contains("RewardList/Table/Item0/Sprite: sprite item_06", output);
        // No sweeps are left after the five, which is why the next single sweep offers to buy one.
        Assert.Contains("PoinsUI/Detail/count: label \"0\"", output);
        Assert.Contains("Show/Label: label \"扫荡需要", output);
        Assert.Contains("TipOneButtom/Label: label \"通关后才能扫荡\"", output);
        // Only the five-sweep run reached the server. The offer to buy and the refusal for the
        // uncleared level sent no sweep.
        Assert.Equal(1, output.Split("send message: level#skip_level_result").Length - 1);
    }
}
