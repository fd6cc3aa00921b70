/*
 * Drives the game through a host with scripted text commands ("frames N", "click", "type", "show")
 * and checks the text the host prints. The public LogIn and EnterGame scripts are reused by the
 * world and fight tests through Lines.Of, and they must run in that order.
 */
using Xunit;

// The start, logging in, picking a server and the main screen, from the host.
public class StartAndLoginTests
{
    /// <summary>
    /// Clicks the login button, fills in the tester account with the accepted password and submits,
    /// with frames before and after for the panels.
    /// </summary>
    public static readonly string[] LogIn =
    {
        "frames 10",
        "click UI/LoginUIPanel/LoginButton",
        "type UI/LoginPanel/scale/LoginAccount/AccountInput tester",
        "type UI/LoginPanel/scale/LoginAccount/PasswordInput 123456",
        "click UI/LoginPanel/scale/LoginAccount/EnterBtn",
        "frames 5",
    };

    /// <summary>
    /// Meant to follow LogIn: it presses enter on the LoginSuccess panel and gives the main screen
    /// 20 frames.
    /// </summary>
    public static readonly string[] EnterGame =
    {
        "click UI/LoginPanel/scale/LoginSuccess/EnterBtn",
        "frames 20",
    };

    [Fact]
    public void StartShowsTheLoginPanel()
    {
        string output = HostRun.Run("frames 10", "show UI");

        Assert.Contains("UI/LoginUIPanel/LoginButton: button", output);
    }

    [Fact]
    public void LoginOnAPickedServerReachesTheMainScreen()
    {
        // Picks server grid item 1 and shows AccountInfo before EnterGame, so the picked server's
        // label is checked on the login panel.
        string output = HostRun.Run(Lines.Of(LogIn,
            "click UI/LoginPanel/scale/LoginSuccess/AccountInfo/ServerChange",
            "frames 2",
            "click UI/LoginPanel/scale/ServerList/ServerlistPanel/Grid/1",
            "frames 2",
            "show UI/LoginPanel/scale/LoginSuccess/AccountInfo",
            EnterGame,
            "show UI/GameMainUI/Panel"));

        Assert.Contains("LoginSuccess/AccountInfo/Server: label \"[00ff00]二区 赤焰火山\"", output);
        Assert.Contains("CharacterSheet/UserNameLabel: label \"Hero\"", output);
        Assert.Contains("CharacterSheet/RoleLevelLabel: label \"10\"", output);
        Assert.Contains("Panel/GoldNum: label \"5000\"", output);
    }

    [Fact]
    public void AWrongPasswordShowsItsTip()
    {
        // Spelled out rather than reusing LogIn, because only the password differs.
        string output = HostRun.Run("frames 10",
            "click UI/LoginUIPanel/LoginButton",
            "type UI/LoginPanel/scale/LoginAccount/AccountInput tester",
            "type UI/LoginPanel/scale/LoginAccount/PasswordInput 999999",
            "click UI/LoginPanel/scale/LoginAccount/EnterBtn",
            "frames 5",
            "show UI Root (2D)/Camera/Anchor/Panel/TipOneButtom");

        Assert.Contains("TipOneButtom/Label: label \"密码错误\"", output);
        // If LoginSuccess never appears in the output, the wrong password did not get past the
        // account form.
        Assert.DoesNotContain("LoginSuccess", output);
    }
}
