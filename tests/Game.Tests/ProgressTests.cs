/*
 * Drives the game through HostRun.Run with scripted command lines (click, type, show, frames and
 * an sdk line) put together by Lines.Of. Each test then searches the returned text for printed
 * label, sprite and button lines, the echoed "clicked" lines and sent message names. Main (login,
 * then entering the game) is the prefix most scripts share. LevelPoints, ToLevelPoints, NewPlayer,
 * Next, Guided and Fight put the longer runs together. Many checks cut the output at the index of
 * a "clicked" echo so that an assertion covers only what was printed before or after that click.
 */
using System.Collections.Generic;
using Xunit;

// Tasks, achievements, activities, sign-in, liveness, handbook and the new-player guide, from the host.
public class ProgressTests
{
    /// <summary>
    /// Static field initializers run in textual order, so Main is set before LevelPoints reads it;
    /// StartAndLoginTests' fields are initialized when they are first read here.
    /// </summary>
    static readonly string[] Main = Lines.Of(StartAndLoginTests.LogIn, StartAndLoginTests.EnterGame);

    /// <summary>
    /// Goes on from Main to the first map area's level points, with a frame wait after each click
    /// so the opened screen runs before the next command.
    /// </summary>
    static readonly string[] LevelPoints = Lines.Of(Main,
        "click UI/GameMainUI/Panel/Building/Fight",
        "frames 3",
        "click UI/MapUI/Panel/MapButton1",
        "frames 3");

    /// <summary>
    /// Ends in a slash so that an item name such as LevelTaskItem001 can be appended directly, as
    /// the scripts do with "click " + LevelTasks + name.
    /// </summary>
    const string LevelTasks = "UI/PoinsUI/Panel/LevelPoint/CurLevelTaskList/TaskList/TaskListPanel/TaskList/";

    // The task list shows the main and extra tasks with their state and progress; a level's
    // tasks show on it; a task is accepted after its talk; a task the server reports done gives its reward.
    [Fact]
    public void TasksShowAndOneIsAcceptedAndADoneOneGivesItsReward()
    {
        // The run opens LevelItem2 and clicks its first task to open the talk, then clicks the
        // dialog to accept. It closes the selected task, opens the task list and picks its first
        // item, whose CancelButton then takes the reward.
        string output = HostRun.Run(Lines.Of(LevelPoints,
            "click UI/PoinsUI/Panel/LevelPoint/Background/Parent/LevelItem2",
            "frames 2",
            "show UI/PoinsUI/Panel/LevelPoint/CurLevelTaskList",
            "click " + LevelTasks + "LevelTaskItem001",
            "frames 2",
            "show UI/PoinsUI/Panel/LevelPoint/DialogBox",
            "click UI/PoinsUI/Panel/LevelPoint/DialogBox",
            "frames 1",
            "show UI/PoinsUI/Panel/LevelPoint/CurSelectTask",
            "click UI/PoinsUI/Panel/LevelPoint/CurSelectTask/CloseButton",
            "click UI/GetTaskListPanel/showhide",
            "frames 1",
            "show UI/GetTaskListPanel",
            "click UI/GetTaskListPanel/TaskListPanel/GetTaskList/GetTaskItem0",
            "show UI/PoinsUI/Panel/LevelPoint/CurSelectTask",
            "click UI/PoinsUI/Panel/LevelPoint/CurSelectTask/CancelButton",
            "frames 2",
            "show UI/GetTaskListPanel"));

        // Contains searches the whole output, so the two names and the two button labels checked
        // for the same LevelTaskItem001 path only have to be printed at some point in the run, not
        // at the same moment.
        Assert.Contains("LevelTaskItem001/TaskName: label \"寻找宝石\"", output);
        Assert.Contains("LevelTaskItem001/Label: label \"接受\"", output);
        Assert.Contains("LevelTaskItem001/TaskName: label \"清剿史莱姆\"", output);
        Assert.Contains("LevelTaskItem001/Label: label \"挑战\"", output);
        // Only the message name is checked here, not where in the output it appears relative to
        // the clicks.
        Assert.Contains("task#accept_task", output);
        Assert.Contains("DialogBox/Text: label \"我的宝石被史莱姆吞掉了，能帮我找回来吗？\"", output);
        Assert.Contains("DialogBox/Panel/NpcName: label \"林间少女\"", output);
        Assert.Contains("CurSelectTask/Require/require: label \"击败史莱姆掉落的攻击宝石：0/3\"", output);
        // The bracketed hex prefix is the label's colour markup and is part of the expected text,
        // so a change of colour alone fails these checks.
        Assert.Contains("GetTaskItem0/TaskName: label \"[00ff00][主线]初入森林(已完成)\"", output);
        Assert.Contains("GetTaskItem1/TaskInfo: label \"消灭迷雾森林中的5只史莱姆。迷雾森林>史莱姆[ff0000]2[ffffff]/5\"", output);
        Assert.Contains("GetTaskItem2/TaskName: label \"[3399cc][支线]寻找宝石(未完成)\"", output);
        Assert.Contains("CurSelectTask/GoldNum: label \"100\"", output);
        Assert.Contains("CurSelectTask/CancelButton/Label: label \"领取奖励\"", output);
        Assert.Contains("task#submit_task", output);
        // If the echo of the reward click is missing, IndexOf returns -1 and Substring throws, so
        // the test fails with an exception rather than an assertion message.
        string after = output.Substring(output.IndexOf("clicked UI/PoinsUI/Panel/LevelPoint/CurSelectTask/CancelButton"));
        // Printed only after the reward click: the first list item now names the next main task,
        // and the finished task's name must not show at all.
        Assert.Contains("GetTaskItem0/TaskName: label \"[ffcc00][主线]清剿史莱姆(未完成)\"", after);
        Assert.DoesNotContain("初入森林", after);
    }

    // A task's monster is fought on its level: the fight holds the task's one wave, and its end is
    // reported for the task.
    [Fact]
    public void ATasksMonsterIsFoughtAndTheEndReportedForTheTask()
    {
        // The first pass over LevelItem2 (task, dialog, close) accepts the task; the second click
        // on the same task item leads to the fight, and frames 800 leaves it time to end.
        string output = HostRun.Run(Lines.Of(LevelPoints,
            "click UI/PoinsUI/Panel/LevelPoint/Background/Parent/LevelItem2",
            "frames 2",
            "click " + LevelTasks + "LevelTaskItem001",
            "frames 2",
            "click UI/PoinsUI/Panel/LevelPoint/DialogBox",
            "click UI/PoinsUI/Panel/LevelPoint/CurSelectTask/CloseButton",
            "click UI/PoinsUI/Panel/LevelPoint/Background/Parent/LevelItem2",
            "frames 2",
            "click " + LevelTasks + "LevelTaskItem001",
            "frames 5",
            "show UI/FightSceneUI",
            "frames 800"));

        Assert.Contains("task#fight_task_npc", output);
        // The wave label reads one of one, so the task's fight holds a single wave.
        Assert.Contains("FightSceneUI/waveLabel: label \"1/1\"", output);
        Assert.Contains("task#npc_result", output);
    }

    // The achievement types show their lists and progress from the achievement table and the
    // server's list; a finished one's reward is taken and its points count.
    [Fact]
    public void AchievementTypesShowTheirListsAndAFinishedRewardIsTaken()
    {
        // Opens the achievements, takes the reward of row 5 on the first type shown, then switches
        // to type button 3 and prints that list.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/RightPanel/Right/RightManu/4Achievement",
            "frames 5",
            "show UI/AchieveUI/Achievement",
            "click UI/AchieveUI/Achievement/AchieveList/Grid/5/state/GetButton",
            "frames 2",
            "show UI/AchieveUI/Achievement",
            "click UI/AchieveUI/Achievement/TypeButton/TypeButton3",
            "frames 2",
            "show UI/AchieveUI/Achievement/AchieveList"));

        Assert.Contains("TypeButton3/Label: label \"闯关\"", output);
        Assert.Contains("Grid/5/achieveName: label \"小有名气\"", output);
        Assert.Contains("Grid/5/jindu: label \"[4eff18]10/10\"", output);
        Assert.Contains("Grid/4/jindu: label \"[e51212]52000[ffffff]/100000\"", output);
        Assert.Contains("Grid/5/RewardList/Glod/GlodNum: label \"200\"", output);
        // Both point values must appear, 20 and 30, so the points label is printed with two
        // different values during the run.
        Assert.Contains("PlayerUser/Num: label \"20\"", output);
        Assert.Contains("PlayerUser/Num: label \"30\"", output);
        // Splits the output at the take click: the GetButton is printed before it and never after
        // it, while the 10/10 progress is still printed after it, so taking the reward removes
        // only the button.
        int taken = output.IndexOf("clicked UI/AchieveUI/Achievement/AchieveList/Grid/5/state/GetButton");
        Assert.Contains("Grid/5/state/GetButton: button", output.Substring(0, taken));
        Assert.DoesNotContain("Grid/5/state/GetButton: button", output.Substring(taken));
        Assert.Contains("Grid/5/jindu: label \"[4eff18]10/10\"", output.Substring(taken));
        Assert.Contains("Grid/6/describe: label \"通关迷雾森林\"", output);
        Assert.Contains("Grid/1/RewardList/Pet/name: label \"经验药水*1\"", output);
        // No list shown in this run may print a name label for a row called 3.
        Assert.DoesNotContain("Grid/3/achieveName", output);
    }

    // Only a finished, untaken achievement offers its reward: an unfinished one and a taken one
    // show no take button, so nothing is asked of the server.
    [Fact]
    public void UnfinishedAndTakenAchievementsOfferNoReward()
    {
        // Clicks row 4's button on the first type, then switches to type 2 and clicks row 2's
        // button; for an inactive path the host prints "no active object at" with the path, which
        // the checks below look for.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/RightPanel/Right/RightManu/4Achievement",
            "frames 5",
            "click UI/AchieveUI/Achievement/AchieveList/Grid/4/state/GetButton",
            "click UI/AchieveUI/Achievement/TypeButton/TypeButton2",
            "frames 1",
            "show UI/AchieveUI/Achievement/AchieveList",
            "click UI/AchieveUI/Achievement/AchieveList/Grid/2/state/GetButton"));

        Assert.Contains("no active object at UI/AchieveUI/Achievement/AchieveList/Grid/4/state/GetButton", output);
        // Row 2 shows full progress yet has no active button, so a finished achievement whose
        // reward is already taken is reached here.
        Assert.Contains("Grid/2/jindu: label \"[4eff18]10/10\"", output);
        Assert.Contains("no active object at UI/AchieveUI/Achievement/AchieveList/Grid/2/state/GetButton", output);
        // No achievement submit anywhere in the output, so neither click reached the server.
        Assert.DoesNotContain("achieve#submit_achieve", output);
    }

    // The titles page shows the player's name, profession and head and the titles of the title table; a locked
    // one (its achievement's reward not taken) cannot be worn, a got one is worn and shows its sprite and the bonus of
    // its attribute item, and its list item stays marked when the page opens again.
    [Fact]
    public void TitlesShowAndAGotOneIsWorn()
    {
        // Clicks the locked row 2 first and row 1 second, then leaves with ReturnButton and opens
        // the titles again to show row 1's selected marker once more.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/RightPanel/Right/RightManu/4Achievement",
            "frames 5",
            "click UI/AchieveUI/Achievement/TitleButton",
            "frames 1",
            "click UI/AchieveUI/Title/TittleList/Grid/2",
            "show UI/AchieveUI/Title",
            "click UI/AchieveUI/Title/TittleList/Grid/1",
            "show UI/AchieveUI/Title",
            "frames 1",
            "show UI/AchieveUI/Title/TittleList/Grid/1/selected",
            "click UI/AchieveUI/Title/TopFrame/ReturnButton",
            "frames 1",
            "click UI/AchieveUI/Achievement/TitleButton",
            "frames 1",
            "show UI/AchieveUI/Title/TittleList/Grid/1/selected"));

        Assert.Contains("Title/PlayerUser/name: label \"Hero\"", output);
        Assert.Contains("Title/PlayerUser/profession: label \"战士\"", output);
        Assert.Contains("Title/PlayerUser/playerIcon/icon: sprite head_warrior", output);
        Assert.Contains("TittleList/Grid/1/Name: label \"宠物大师\"", output);
        Assert.Contains("TittleList/Grid/2/Name: label \"常胜将军\"", output);
        // Both indexes come from echoes printed in script order, row 2 before row 1, so locked is
        // below worn and the Substring length worn - locked is positive.
        int locked = output.IndexOf("clicked UI/AchieveUI/Title/TittleList/Grid/2");
        int worn = output.IndexOf("clicked UI/AchieveUI/Title/TittleList/Grid/1");
        // Between the two clicks the title sprite prints with nothing after "sprite " and the line
        // ends right there, so wearing the locked title set no sprite.
        Assert.Contains("Title/PlayerUser/tittle: sprite \n", output.Substring(locked, worn - locked));
        Assert.Contains("Title/PlayerUser/tittle: sprite title1", output.Substring(worn));
        // The bonus lines come from the worn title's attribute item: attack 15, strike 0.
        Assert.Contains("ItemList/AttackItem/num: label \"15\"", output.Substring(worn));
        Assert.Contains("ItemList/StrikeItem/num: label \"0\"", output.Substring(worn));
        Assert.Contains("clicked UI/AchieveUI/Achievement/TitleButton", output.Substring(worn));
        // Fails on any "no active object" report in the run, so every clicked path, including both
        // title rows and the reopened TitleButton, must be active when it is clicked.
        Assert.DoesNotContain("no active object", output);
    }

    // The notices show with their dates, times and levels from the server; a notice's detail opens.
    [Fact]
    public void NoticesShowWithTheirDatesAndTheirDetailOpens()
    {
        // Clicks the button of notice index 1; the detail checks below hold that same notice's
        // name, date and description.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/TopManu/3ActivityAnnouncement",
            "frames 5",
            "show UI/ActivitysUI/Main/ActivityUI/ActiveList",
            "click UI/ActivitysUI/Main/ActivityUI/ActiveList/1/btn",
            "show UI/ActivitysUI/Main/ActivityUI/ShowDetail"));

        Assert.Contains("ActiveList/0/Title: label \"开服庆典\"", output);
        Assert.Contains("ActiveList/0/Date: label \"2014.6.1 -- 2014.6.30\"", output);
        Assert.Contains("ActiveList/1/Time: label \"20.00 -- 22.00\"", output);
        Assert.Contains("ActiveList/1/Lv: label \"10\"", output);
        Assert.Contains("ShowDetail/Scroll View/Text/Name: label \"竞技场周赛\"", output);
        Assert.Contains("ShowDetail/Scroll View/Text/Date: label \"2014.6.1 -- 2014.12.31\"", output);
        Assert.Contains("ShowDetail/Scroll View/Text/Des: label \"每周日晚竞技场排名发放奖励。\"", output);
    }

    // The sign-in shows each day's reward (gold, stones, items, pets); signing in takes today's
    // reward once, and the sign button goes away.
    [Fact]
    public void SignInShowsTheDaysAndSignsInOnce()
    {
        // Opens the sign-in, signs once, then prints the tip and the sign-in page again.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/ManuList/6Sign",
            "frames 3",
            "show UI/SignIn",
            "click UI/SignIn/SignButton",
            "frames 1",
            "show UI/TipsText",
            "show UI/SignIn"));

        // The signed-days label reads 3 before signing; the 4 checked after the tip shows it rises
        // by one.
        Assert.Contains("SignIn/SignDate/date: label \"3\"", output);
        Assert.Contains("Item000/Num: label \"100\"", output);
        Assert.Contains("Item000/ReWard: sprite gold", output);
        Assert.Contains("Item001/ReWard: sprite buleStone", output);
        Assert.Contains("Item002/Num: label \"经验药水\"", output);
        Assert.Contains("Item003/Num: label \"雏鹰\"", output);
        Assert.Contains("UI/SignIn/SignButton: button", output);
        // The tip carries the same name as Item003's label with a count of 1.
        Assert.Contains("TipsText/Label: label \"雏鹰*1\"", output);
        Assert.Contains("SignIn/SignDate/date: label \"4\"", output);
        // After the sign click the sign button is no longer printed but the close button still is,
        // so only signing is gone from the page.
        int signed = output.IndexOf("clicked UI/SignIn/SignButton");
        Assert.DoesNotContain("UI/SignIn/SignButton: button", output.Substring(signed));
        Assert.Contains("UI/SignIn/CloseButton: button", output.Substring(signed));
    }

    // The liveness points, tasks and reward boxes show; a reached box's reward is taken.
    [Fact]
    public void LivenessShowsPointsAndTakesAReachedReward()
    {
        // Opens liveness through its menu button, switches to the activity tab, prints the page,
        // takes Box2's reward and prints the tip and page again.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/ManuList/5LivenessButton",
            "frames 5",
            "click UI/ActivitysUI/TypeButton/ActivityButton",
            "frames 3",
            "show UI/ActivitysUI/Main/liveness",
            "click UI/ActivitysUI/Main/liveness/Right/Box2",
            "frames 1",
            "show UI/TipsText",
            "show UI/ActivitysUI/Main/liveness"));

        // The player has 45 of 100 points; Box2 needs 40, and 45 ≥ 40, so Box2 is reachable.
        Assert.Contains("Right/huoyue: label \"45/100\"", output);
        Assert.Contains("Right/Box2/Label: label \"40\"", output);
        Assert.Contains("Right/Box3/Count: label \"200\"", output);
        Assert.Contains("LivenessItem002/Times: label \"3/5\"", output);
        Assert.Contains("LivenessItem003/Type: label \"[336633]签到\"", output);
        // Before the take Box2 prints one frame sprite, and after it the other is checked, so the
        // box's frame changes with the take.
        Assert.Contains("Right/Box2/huibox: sprite OrangeFrame", output);
        Assert.Contains("TipsText/Label: label \"经验药水*1\"", output);
        int taken = output.IndexOf("clicked UI/ActivitysUI/Main/liveness/Right/Box2");
        Assert.Contains("Right/Box2/huibox: sprite WriteFram", output.Substring(taken));
        // the list is built once again, not added to the old one
        string after = output.Substring(taken);
        // Equal also holds when the item is absent, since both calls then give -1; it fails only
        // when the item's Times line prints twice after the take.
        Assert.Equal(after.IndexOf("LivenessItem002/Times"), after.LastIndexOf("LivenessItem002/Times"));
    }

    // A box whose reward was taken already shows its tip.
    [Fact]
    public void ATakenLivenessRewardShowsItsTip()
    {
        // Box1 is clicked straight away with no take first, so its reward counts as taken from the
        // start of the run.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/ManuList/5LivenessButton",
            "frames 5",
            "click UI/ActivitysUI/TypeButton/ActivityButton",
            "frames 3",
            "click UI/ActivitysUI/Main/liveness/Right/Box1",
            "frames 1",
            "show UI Root (2D)/Camera/Anchor/Panel/TipOneButtom"));

        Assert.Contains("TipOneButtom/Label: label \"奖励已经领取过了\"", output);
        // The already-taken tip comes without any active reward message being sent.
        Assert.DoesNotContain("active#active_reward", output);
    }

    // The handbook shows the pets of the pet table by star, filters them, and opens a pet's details (after
    // another pet's, whose fewer skills leave none of theirs behind).
    [Fact]
    public void HandbookShowsThePetsAndTheirDetails()
    {
        // Opens pet 0's details and closes them, then opens pet 4's details and prints them; only
        // then does it filter with star button 2 and print the items.
        string output = HostRun.Run(Lines.Of(Main,
            "click UI/GameMainUI/Panel/ManuList/IllustratedHandbook",
            "frames 3",
            "show UI/IHUI/HandBook",
            "click UI/IHUI/HandBook/Items/0",
            "frames 1",
            "click UI Root (2D)/Camera/Anchor/Panel/TipsPanel/CloseButton",
            "frames 1",
            "click UI/IHUI/HandBook/Items/4",
            "frames 1",
            "show UI Root (2D)/Camera/Anchor/Panel/TipsPanel",
            "click UI/IHUI/HandBook/Right/2",
            "frames 1",
            "show UI/IHUI/HandBook/Items"));

        // The handbook open sends this message name; its place in the output is not checked.
        Assert.Contains("common#view_light", output);
        Assert.Contains("HandBook/Right/2/Label: label \"4 星\"", output);
        Assert.Contains("HandBook/Items/0/Sprite: sprite 30031", output);
        Assert.Contains("HandBook/Items/4/Sprite: sprite 30012", output);
        Assert.Contains("HandBook/Items/11/Sprite: sprite 30023", output);
        Assert.Contains("petPanel/Pet/Camp/Name: label \"烈焰狐\"", output);
        // These skill lines are checked over the whole output, so the two paths, Skill0 and
        // Skill/Skill2, may come from either of the two opened pets.
        Assert.Contains("petPanel/Skill/Skill0/Name: label \"[3399ff]火球术\"", output);
        Assert.Contains("petPanel/Skill/Skill/Skill2/Label: label \"[9900ff]雷霆一击\"", output);
        // After the star filter item 0 holds a different pet sprite, and no item 3 sprite is
        // printed from then on.
        int filtered = output.IndexOf("clicked UI/IHUI/HandBook/Right/2");
        Assert.Contains("HandBook/Items/0/Sprite: sprite 30013", output.Substring(filtered));
        Assert.DoesNotContain("HandBook/Items/3/Sprite", output.Substring(filtered));
    }

    /// <summary>
    /// A separate account that creates a character named Rookie, instead of Main's login; the typed
    /// name is what the dialog's NpcName and the character sheet checks look for.
    /// </summary>
    static readonly string[] NewPlayer =
    {
        "frames 10",
        "click UI/LoginUIPanel/LoginButton",
        "type UI/LoginPanel/scale/LoginAccount/AccountInput newbie",
        "type UI/LoginPanel/scale/LoginAccount/PasswordInput 123456",
        "click UI/LoginPanel/scale/LoginAccount/EnterBtn",
        "frames 5",
        "click UI/LoginPanel/scale/LoginSuccess/EnterBtn",
        "frames 10",
        "type UI/NewPlayerCreat/Input Rookie",
        "click UI/NewPlayerCreat/Button",
        "frames 10",
    };

    /// <summary>
    /// The guide's text label; Guided prints it after each line so that every guide step reached
    /// shows in the output.
    /// </summary>
    const string GuideLabel = "UI/Camera/Guide/Panel/GuideMask/Label";
    /// <summary>
    /// The click target in the guide mask that Next uses to move past steps that wait for a click.
    /// </summary>
    const string GuideMiddle = "UI/Camera/Guide/Panel/GuideMask/Middle";

    // Each typed line of the guide's run, followed by a look at the guide's line.
    static string[] Guided(params string[] lines)
    {
        // For lines a and b the result is a, show label, b, show label: twice the input's length,
        // with the label printed even after a frames wait.
        List<string> all = new List<string>();
        foreach (string line in lines)
        {
            all.Add(line);
            all.Add("show " + GuideLabel);
        }
        return all.ToArray();
    }

    // A fight on the level point, going on from its guide steps that wait for a click.
    static string[] Fight(string point, int guideClicks)
    {
        // The list gets two lines per guide click, so guideClicks 2 gives four. The script clicks
        // the point, then Attack, then those clicks, then waits 70 and 1500 frames for the fight
        // to end, prints the result and closes it.
        List<string> clicks = new List<string>();
        for (int i = 0; i < guideClicks; i++)
        {
            clicks.AddRange(Next);
        }
        return Lines.Of(
            "click UI/PoinsUI/Panel/LevelPoint/Background/Parent/" + point, "frames 2",
            "click UI/PoinsUI/Panel/LevelPoint/CurLevelTaskList/Attack/Attack", "frames 3",
            clicks, "frames 70", "frames 1500",
            "show UI/ResultPanel/RightPanel/resultpar",
            "click UI/ResultPanel/BTN/closeBtn", "frames 3");
    }

    /// <summary>
    /// The same path as the end of LevelPoints, without Main, for use in the middle of the guide
    /// run.
    /// </summary>
    static readonly string[] ToLevelPoints =
    {
        "click UI/GameMainUI/Panel/Building/Fight", "frames 3", "click UI/MapUI/Panel/MapButton1", "frames 3",
    };

    /// <summary>
    /// Fight reads Next only when it runs inside a test, after every static field is set, so
    /// declaring Next after Fight is harmless.
    /// </summary>
    static readonly string[] Next = { "click " + GuideMiddle, "frames 2" };

    // A new player first picks a pet from the guide's list after the opening movie; then the guide runs
    // its nine stages from the main screen: the map, the level's task talk, six won fights, the pet upgrade,
    // recruiting and the formation. Each step shows its line from the guide table and the click it waits for goes
    // on; each stage's end sends the server the new step once, and after the last one the mask is gone, also
    // when the player logs in again.
    [Fact]
    public void ANewPlayersGuideRunsFromThePetChoiceToItsEnd()
    {
        // Picks pet 0 after the opening and presses the button. Guided then wraps the whole guide
        // path, the first fight, five Fight calls, the pet upgrade, recruiting and the formation.
        // After the sdk line the run logs in again with the same account and prints the character
        // sheet and the guide label.
        string output = HostRun.Run(Lines.Of(NewPlayer,
            "frames 5",
            "show UI/Selectpet/Pet/Pet/0/Name",
            "click UI/Selectpet/Pet/Pet/0/10021/root/creature",
            "click UI/Selectpet/Pet/Button",
            "frames 10",
            "show " + GuideLabel,
            Guided(Lines.Of(ToLevelPoints,
                "click UI/PoinsUI/Panel/LevelPoint/Background/Parent/LevelItem1", "frames 2",
                "click " + LevelTasks + "LevelTaskItem001", "frames 2",
                "show UI/PoinsUI/Panel/LevelPoint/DialogBox",
                "click UI/PoinsUI/Panel/LevelPoint/DialogBox", "frames 1",
                "show UI/PoinsUI/Panel/LevelPoint/DialogBox",
                "click UI/PoinsUI/Panel/LevelPoint/DialogBox", "frames 1",
                "click UI/PoinsUI/Panel/LevelPoint/CurSelectTask/EnsureButton", "frames 3",
                Next, Next, "frames 1500", "show UI/ResultPanel/RightPanel/resultpar", Next,
                "click UI/ResultPanel/BTN/closeBtn", "frames 3",
                "click UI/PoinsUI/ReturnButton", "frames 3", Next, Next,
                ToLevelPoints, Fight("LevelItem2", 1),
                Fight("LevelItem2", 2),
                Fight("LevelItem3", 1),
                "click UI/PoinsUI/ReturnButton", "frames 3",
                "click UI/GameMainUI/Panel/BotPanel/Bot/BotManu/3StrengthenPet", "frames 5",
                "click UI/PetStrengthUI/ViewPet/Panel/Grid/0", "frames 2",
                "click UI/PetStrengthUI/NGUIPixelFix/UpGrade/ViewPet/SelectPetPanel/Grid/0", "frames 1",
                "click UI/PetStrengthUI/NGUIPixelFix/UpGrade/Result/NoChange/Button", "frames 40", Next,
                "click UI/PetStrengthUI/NGUIPixelFix/moneyOBj/ReturnButton", "frames 3",
                "click UI/GameMainUI/Panel/Building/PetTower", "frames 3",
                "click UI/PetRecruitPetPanel/LeftBottom/RecruitButton", "frames 60",
                "click UI/PetRecruitPetPanel/PetInfo/EnSure", "frames 3",
                "click UI/PetRecruitPetPanel/RightTop/goBack", "frames 3",
                "click UI/GameMainUI/Panel/BotPanel/Bot/BotManu/5Team", "frames 3",
                "click UI/FormationUI/Mainfram/Pet/PetList/PetItem2", "frames 1",
                "click UI/FormationUI/PVXSelectUI/Panel/AllItems/CommonPetItem#3", "frames 1",
                "click UI/FormationUI/Mainfram/Pet/PetList/PetItem2", "frames 1",
                "click UI/FormationUI/title/Return", "frames 3",
                ToLevelPoints, Fight("LevelItem3", 1),
                Fight("LevelItem3", 1), Next,
                "click UI/PoinsUI/ReturnButton", "frames 3")),
            "sdk off#",
            "frames 10",
            "click UI/LoginUIPanel/LoginButton",
            "frames 5",
            "click UI/LoginPanel/scale/LoginSuccess/EnterBtn",
            "frames 10",
            "show UI/GameMainUI/Panel/CharacterSheet",
            "show " + GuideLabel));

        // Every text here must be printed as the guide label, in this order; a line left out of
        // the guide, or shown out of order, fails the loop below.
        string[] steps =
        {
            "点击闯关，开始新的冒险。", "这是世界地图，点击第一个区域。", "选择要攻打的据点。", "点击任务，听听村长怎么说。",
            "点击对话继续。", "点击确定，出发去完成任务。", "战斗开始了，记得用宠物的技能。", "技能好了就拖到怪物身上。",
            "打完所有怪物就胜利了。", "胜利后会得到金币、经验和道具。", "点击关闭，回到地图。", "点击返回。", "回到主城可以培养宠物。",
            "以后还可以和其他玩家的宠物对战。",
            "点击新的据点。", "点击出发。", "这一关的怪物更强，注意宠物的气血。", "加油，打败所有怪物！",
            "有任务的据点上有标记，点击它。", "点击出发去完成任务。", "打败任务要求的怪物就能完成任务。", "战斗中可以随时暂停。", "加油！",
            "新的据点开放了，点击它。", "点击出发。", "替补宠物可以拖到出战宠物上换下它。", "加油！",
            "点击宠物强化，让宠物变得更强。", "选择要强化的宠物。", "选择要吃掉的宠物。", "点击升级。", "宠物升级了，攻击和气血都提高了。",
            "点击收宠塔招募新的宠物。", "点击招募。", "得到了新的宠物！", "点击确定。",
            "点击队伍，安排出战的宠物。", "点击一个阵位。", "选一只新宠物放上阵位。",
            "点击闯关，去完成任务。", "点击区域。", "点击有任务的据点。", "点击出发去完成任务。", "打败任务的怪物。", "加油！",
            "选择一个据点，再打一场。", "点击出发。", "宠物会自己攻击，技能好了就拖到怪物身上。", "战斗结束后会回到地图。",
            "地图上还有更多据点等你挑战。", "恭喜你完成了新手引导，去冒险吧！",
        };
        // Each search starts at the index where the previous step was found, not after it. So the
        // steps must appear in order, and two identical steps in a row would both match one
        // printed line.
        int at = 0;
        foreach (string step in steps)
        {
            at = output.IndexOf("GuideMask/Label: label \"" + step + "\"", at);
            // The assertion fails before a -1 could be passed on as the next start index.
            Assert.True(at >= 0, "guide step not shown in order: " + step);
        }
        // The pet list is asked for at the pet choice, and its first pet's name is printed.
        Assert.Contains("send message: guide#select_pet_list", output);
        Assert.Contains("Pet/Pet/0/Name: label \"冰原狼\"", output);
        Assert.Contains("DialogBox/Text: label \"年轻的驯兽师，欢迎来到森林村！\"", output);
        Assert.Contains("DialogBox/PanelR/NpcName: label \"Rookie\"", output);
        // Split on the win sprite yields one more piece than it has matches: the first fight plus
        // 2 + 1 + 2 fights from Fight and 1 more from Fight("LevelItem2", 2) make six wins.
        Assert.Equal(6, output.Split("resultpar/result: sprite UI_jiesuan_001").Length - 1);
        // Nine step messages, one per guide stage, so no stage end is sent twice.
        Assert.Equal(9, output.Split("send message: guide#next_step").Length - 1);
        // From the last step message on, the guide label is never printed again, though the return
        // click still follows in that text.
        string after = output.Substring(output.LastIndexOf("send message: guide#next_step"));
        Assert.DoesNotContain("GuideMask/Label:", after);
        Assert.Contains("clicked UI/PoinsUI/ReturnButton", after);
        // Only the text after the sdk echo is searched, so the character name comes from the
        // second login.
        Assert.Contains("CharacterSheet/UserNameLabel: label \"Rookie\"", after.Substring(after.IndexOf("sdk sent off#")));
        Assert.DoesNotContain("Exception", output);
    }

    // The pet choice's button sends nothing until a pet is picked; its tip asks for one.
    [Fact]
    public void ThePetChoiceWantsAPetPicked()
    {
        // Carriage returns are removed so that the patterns below can end at a bare newline.
        string output = HostRun.Run(Lines.Of(NewPlayer,
            "frames 5",
            "click UI/Selectpet/Pet/Button",
            "frames 1",
            "show UI Root (2D)/Camera/Anchor/Panel/TipOneButtom",
            "show UI/Selectpet/Pet")).Replace("\r", "");

        Assert.Contains("TipOneButtom/Label: label \"Pleast select a Pet\"", output);
        // The message name followed directly by a newline, which guide#select_pet_list does not
        // match.
        Assert.DoesNotContain("send message: guide#select\n", output);
        // The button is still printed as active after the refused click.
        Assert.Contains("UI/Selectpet/Pet/Button: button", output);
    }

    // A player whose guide is done (the server's step at its end) gets no guide mask.
    [Fact]
    public void AFinishedGuideIsNotShownAgain()
    {
        // Prints the whole UI tree after opening the map, so any guide object that was shown would
        // appear here.
        string output = HostRun.Run(Lines.Of(Main, "click UI/GameMainUI/Panel/Building/Fight", "frames 3", "show UI"));

        Assert.Contains("UI/MapUI/Panel/MapButton1", output);
        Assert.DoesNotContain("GuideMask", output);
    }
}
