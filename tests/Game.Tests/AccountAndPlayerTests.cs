using Xunit;

// Register, phone SDK login and logout, creating a player, player equipment,
// sound and the shared tips, from the host.
public class AccountAndPlayerTests
{
    const string Tip = "UI Root (2D)/Camera/Anchor/Panel/TipOneButtom";
    const string Dialog = "UI Root (2D)/Camera/Anchor/Panel/Show";
    const string Register = "UI/LoginPanel/scale/Register";

    static readonly string[] OpenRegister =
    {
        "frames 10",
        "click UI/LoginUIPanel/LoginButton",
        "click UI/LoginPanel/scale/LoginAccount/RegisterBtn",
    };

    static string[] LogInAs(string account)
    {
        return new[]
        {
            "frames 10",
            "click UI/LoginUIPanel/LoginButton",
            "type UI/LoginPanel/scale/LoginAccount/AccountInput " + account,
            "type UI/LoginPanel/scale/LoginAccount/PasswordInput 123456",
            "click UI/LoginPanel/scale/LoginAccount/EnterBtn",
            "frames 5",
            "click UI/LoginPanel/scale/LoginSuccess/EnterBtn",
            "frames 20",
        };
    }

    // A new account is registered on the login server and the game logs in with it; the password's "&"
    // reaches the server as part of the password.
    [Fact]
    public void RegisteringANewAccountLogsInWithIt()
    {
        string output = HostRun.Run(Lines.Of(OpenRegister,
            "click " + Register + "/Checkbox",
            "type " + Register + "/AccountInput player7",
            "type " + Register + "/PasswordInput abc&defg",
            "click " + Register + "/RegisterBtn",
            "show UI/LoginPanel/scale",
            StartAndLoginTests.EnterGame,
            "show UI/NewPlayerCreat"));

        Assert.Contains("LoginSuccess/History/Account: label \"player7\"", output);
        Assert.Contains("LoginSuccess/AccountInfo/Server: label \"[00ff00]一区 青木森林\"", output);
        Assert.DoesNotContain("UI/LoginPanel/scale/Register/RegisterBtn: button", output);
        // the new account has no player yet: the game goes on to create one
        Assert.Contains("UI/NewPlayerCreat/Button: button", output);
    }

    // The client's own checks and the login server's refusals each show their tip; nothing logs in.
    [Fact]
    public void RegisterRefusalsShowTheirTips()
    {
        string output = HostRun.Run(Lines.Of(OpenRegister,
            "click " + Register + "/Checkbox",
            "type " + Register + "/AccountInput tester",
            "type " + Register + "/PasswordInput abcdef",
            "click " + Register + "/RegisterBtn",
            "show " + Tip,
            "click " + Tip + "/OkButton",
            "show " + Tip,
            "type " + Register + "/AccountInput player8",
            "type " + Register + "/PasswordInput abc",
            "click " + Register + "/RegisterBtn",
            "show " + Tip));

        string[] tips = TipsIn(output);
        Assert.Equal(new[] { "账号已存在", "密码长度不能少于6位" }, tips);
        Assert.Contains("no active object at " + Tip, output);
        Assert.DoesNotContain("webservice/game/login", output);
    }

    // TipsShow: registering without agreeing asks for the agreement; OK agrees through the
    // dialog's callback and the next try registers, Cancel only closes it.
    [Fact]
    public void TheAgreementDialogAgreesOnOkOnly()
    {
        string output = HostRun.Run(Lines.Of(OpenRegister,
            "type " + Register + "/AccountInput player9",
            "type " + Register + "/PasswordInput abcdef",
            "click " + Register + "/RegisterBtn",
            "show " + Dialog,
            "click " + Dialog + "/CancelButton",
            "show " + Dialog,
            "click " + Register + "/RegisterBtn",
            "click " + Dialog + "/OkButton",
            "show " + Dialog,
            "click " + Register + "/RegisterBtn",
            "show UI/LoginPanel/scale/LoginSuccess/History"));

        Assert.Contains("Show/Title: label \"注册\"", output);
        Assert.Contains("Show/Label: label \"请先阅读并同意用户协议\"", output);
        Assert.Contains("Show/OkButton/Label: label \"确定\"", output);
        Assert.Equal(2, Count(output, "no active object at " + Dialog));
        Assert.Equal(1, Count(output, "webservice/game/register"));
        Assert.Contains("History/Account: label \"player9\"", output);
    }

    // The SDK's sign-in asks the login server for the account and logs in with it; the SDK's
    // logout returns to the login entry.
    [Fact]
    public void PhoneSdkLoginAndLogout()
    {
        string output = HostRun.Run("frames 10",
            "click UI/LoginUIPanel/SDKLoginButton",
            "frames 3",
            "show UI",
            "click UI/LoginPanel/scale/LoginSuccess/EnterBtn",
            "frames 20",
            "show UI/NewPlayerCreat",
            "sdk off#",
            "frames 3",
            "show UI");

        Assert.Contains("/LoginServer/User?sid=10001", output);
        Assert.Contains("LoginSuccess/History/Account: label \"pp10001\"", output);
        Assert.Contains("UI/NewPlayerCreat/Button: button", output);
        string afterLogout = output.Substring(output.IndexOf("sdk sent off#"));
        Assert.Contains("UI/LoginUIPanel/SDKLoginButton: button", afterLogout);
        Assert.DoesNotContain("NewPlayerCreat", afterLogout);
        Assert.DoesNotContain("LoginPanel/scale", afterLogout);
    }

    // An account without a player creates one: profession and name go to the server, and after the
    // guide's pet choice the main screen shows the new player with the head of the picked profession.
    [Fact]
    public void CreatingAPlayerEntersTheMainScreen()
    {
        string output = HostRun.Run(Lines.Of(LogInAs("newbie"),
            "click UI/NewPlayerCreat/Buttons/G",
            "type UI/NewPlayerCreat/Input Lucy",
            "click UI/NewPlayerCreat/Button",
            "frames 10",
            "click UI/Selectpet/Pet/Pet/0/10021/root/creature",
            "click UI/Selectpet/Pet/Button",
            "frames 10",
            "show UI/GameMainUI/Panel/CharacterSheet"));

        Assert.Contains("CharacterSheet/UserNameLabel: label \"Lucy\"", output);
        Assert.Contains("CharacterSheet/RoleLevelLabel: label \"1\"", output);
        Assert.Contains("CharacterSheet/RoleIcon: sprite head_priest", output);
    }

    // An empty name is not sent; a name the server refuses leaves the player on the create page.
    [Fact]
    public void AnEmptyOrTakenNameCreatesNoPlayer()
    {
        string output = HostRun.Run(Lines.Of(LogInAs("newbie"),
            "click UI/NewPlayerCreat/Button",
            "frames 3",
            "type UI/NewPlayerCreat/Input Hero",
            "click UI/NewPlayerCreat/Button",
            "frames 5",
            "show UI"));

        Assert.Equal(1, Count(output, "send message: common#create_player"));
        Assert.Contains("errorCode 2 (name taken: Hero)", output);
        Assert.DoesNotContain("common#player_login", output);
        Assert.Contains("UI/NewPlayerCreat/Input: input \"Hero\"", output);
        Assert.DoesNotContain("GameMainUI", output);
    }

    // After a lost fight the hero button opens the player's info: name and level from the server, the fight
    // pets' fight power, the hero gems of the pack with their value from the item table, and the gear to dress up in.
    [Fact]
    public void PlayerInfoShowsTheHeroAfterALostFight()
    {
        const string Info = "UI/NewPlayerUI";
        string output = HostRun.Run(Lines.Of(LogInAs("tester"), WorldAndFightTests.LostFight,
            "click UI/ResultPanel/FailPanel/hero",
            "frames 5",
            "show " + Info,
            "click " + Info + "/ReturnButton",
            "frames 5",
            "show UI/GameMainUI/Panel/CharacterSheet",
            "show " + Info));

        Assert.Contains(Info + "/PlayerUser/name: label \"Hero\"", output);
        Assert.Contains(Info + "/PlayerUser/lv: label \"Lv.10\"", output);
        Assert.Contains(Info + "/PlayerUser/fightPower: label \"367\"", output);
        Assert.Contains(Info + "/GemPack/GemList/0/Icon: sprite item_11", output);
        Assert.Contains(Info + "/GemPack/GemList/0/Label: label \"4\"", output);
        Assert.Contains(Info + "/GemPack/GemList/0/name: label \"攻击    +10\"", output);
        Assert.Contains(Info + "/EquipObjectLisr/Grid/0/Sprite: sprite item_01", output);
        Assert.Contains("CharacterSheet/UserNameLabel: label \"Hero\"", output);
        Assert.Contains("no active object at " + Info, output);
    }

    // An equipment's tip in the package shows the player's item from the server with its table values (an
    // armour with no crit shows its life); closing the tip (TipsPanelUI) brings the package back.
    [Fact]
    public void PlayerEquipmentTipShowsItsTableValues()
    {
        const string Tips = "UI Root (2D)/Camera/Anchor/Panel/TipsPanel";
        string output = HostRun.Run(Lines.Of(LogInAs("tester"),
            "click UI/GameMainUI/Panel/BotPanel/Bot/BotManu/1Package",
            "frames 5",
            "click UI/PackageUIPanel/View/Panel/PackageGrid/200001",
            "click UI/PackageUIPanel/View/Panel/Poptip/PopUpGameObject/Info",
            "show " + Tips,
            "show UI/PackageUIPanel/View",
            "click " + Tips + "/CloseButton",
            "show " + Tips,
            "show UI/PackageUIPanel/View/Panel/PackageGrid/200001",
            "click UI/PackageUIPanel/View/Panel/PackageGrid/200002",
            "click UI/PackageUIPanel/View/Panel/Poptip/PopUpGameObject/Info",
            "show " + Tips));

        Assert.Contains("playerWeaponPanel/name: label \"[00ff00]铁剑\"", output);
        Assert.Contains("playerWeaponPanel/part: label \"武器\"", output);
        Assert.Contains("playerWeaponPanel/attack: label \"攻  击：20\"", output);
        Assert.Contains("playerWeaponPanel/money: label \"200\"", output);
        Assert.Contains("playerWeaponPanel/describe: label \"普通的铁制长剑\"", output);
        Assert.Contains("playerWeaponPanel/Icon/CommonObjectItem/Sprite: sprite item_01", output);
        Assert.Contains("no active object at UI/PackageUIPanel/View\n", output.Replace("\r", ""));
        Assert.Contains("no active object at " + Tips, output);
        Assert.Contains("PackageGrid/200001/PackageSprite: sprite item_01", output);
        Assert.Contains("playerWeaponPanel/attack: label \"生  命：120\"", output);
    }

    // The login screen and the main screen each play their own music on the camera; a button plays its
    // click sound once.
    [Fact]
    public void EachScreenPlaysItsMusic()
    {
        string output = HostRun.Run("frames 10",
            "show UI Root (2D)/Camera",
            "click UI/LoginUIPanel/LoginButton",
            "click UI/LoginPanel/scale/LoginAccount/RegisterBtn",
            "show UI Root (2D)/Camera",
            "click UI/LoginPanel/scale/Register/Return",
            "type UI/LoginPanel/scale/LoginAccount/AccountInput tester",
            "type UI/LoginPanel/scale/LoginAccount/PasswordInput 123456",
            "click UI/LoginPanel/scale/LoginAccount/EnterBtn",
            "frames 5",
            "click UI/LoginPanel/scale/LoginSuccess/EnterBtn",
            "frames 20",
            "show UI Root (2D)/Camera");

        string[] parts = output.Split(new[] { "clicked " }, System.StringSplitOptions.None);
        Assert.Contains("UI Root (2D)/Camera: audio BG_login playing", parts[0]);
        Assert.Contains("UI Root (2D)/Camera/object: audio UI002 stopped", parts[2]);
        Assert.Contains("UI Root (2D)/Camera: audio BG_play playing", parts[parts.Length - 1]);
        Assert.DoesNotContain("BG_login", parts[parts.Length - 1]);
    }

    // TipsInfoList: the sign-in reward floats up as a tip text and is gone after its show time; while the
    // phone SDK pauses the game the game's clock stands and the text stays.
    [Fact]
    public void RewardTextFloatsAndGoesOnTheGameClock()
    {
        string output = HostRun.Run(Lines.Of(LogInAs("tester"),
            "click UI/GameMainUI/Panel/ManuList/6Sign",
            "frames 5",
            "click UI/SignIn/SignButton",
            "sdk pause#",
            "frames 60",
            "show UI/TipsText",
            "sdk play#",
            "frames 60",
            "show UI/TipsText"));

        Assert.Contains("UI/TipsText/Label: label \"雏鹰*1\"", output);
        Assert.Contains("no active object at UI/TipsText", output);
    }

    static string[] TipsIn(string output)
    {
        System.Collections.Generic.List<string> tips = new System.Collections.Generic.List<string>();
        foreach (string line in output.Replace("\r", "").Split('\n'))
        {
            string prefix = Tip + "/Label: label \"";
            if (line.StartsWith(prefix))
                tips.Add(line.Substring(prefix.Length).TrimEnd('"'));
        }
        return tips.ToArray();
    }

    static int Count(string text, string part)
    {
        int n = 0;
        for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + part.Length))
            n++;
        return n;
    }
}
