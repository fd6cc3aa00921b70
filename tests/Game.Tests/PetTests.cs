using Xunit;

// The pets, from the host. The seed's account holds seven pets (list order on the pet pages:
// Lv20 霜牙狼 at its highest evolve, Lv15 烈焰狐, Lv12 冰原狼, Lv8 小岩龟, Lv3 雷鹰, Lv1 幼火狐, Lv5 雏鹰),
// the first four in the PVE formation.
public class PetTests
{
    const string Pets = "UI/PetStrengthUI/";
    const string Tips = "UI Root (2D)/Camera/Anchor/Panel/";
    const string Equip = "UI/EquipmentStrengthen/NGUIPixelFix/parent/";
    const string Formation = "UI/FormationUI/";

    static readonly string[] OpenPetPanel =
    {
        "click UI/GameMainUI/Panel/BotPanel/Bot/BotManu/3StrengthenPet",
        "frames 5",
    };

    static string[] Play(params object[] lines)
    {
        return Lines.Of(StartAndLoginTests.LogIn, StartAndLoginTests.EnterGame, Lines.Of(lines));
    }

    // The list shows each pet's icon, level, evolve frame and fight mark; the details page shows the pet.
    [Fact]
    public void PetPanelListsThePetsAndShowsAPetsDetails()
    {
        string output = HostRun.Run(Play(OpenPetPanel,
            "show UI/PetStrengthUI/ViewPet",
            "click " + Pets + "NGUIPixelFix/bottom/BtnPetInfo",
            "frames 3",
            "show UI/PetInfoPanel"));

        Assert.Contains("ViewPet/Panel/Grid/0/Mid/petIcon: sprite 30022", output);
        Assert.Contains("ViewPet/Panel/Grid/0/Out/lv: label \"Lv20\"", output);
        Assert.Contains("ViewPet/Panel/Grid/0/Out/fight: sprite chuzhan", output);
        Assert.Contains("ViewPet/Panel/Grid/4/Out/lv: label \"Lv3\"", output);
        Assert.DoesNotContain("ViewPet/Panel/Grid/4/Out/fight", output);
        Assert.Contains("PetInfoPanel/Attr/Panel/petname: label \"霜牙狼+3\"", output);
        Assert.Contains("PetInfoPanel/Attr/Panel/qualityIcon: sprite quality004", output);
        Assert.Contains("PetInfoPanel/PetDetailLabels/attack: label \"180\"", output);
        Assert.Contains("PetInfoPanel/PetDetailLabels/Blood: label \"2000\"", output);
    }

    // The sort panel keeps the pets of the checked star levels and camp, fighting pets and higher stars first.
    [Fact]
    public void SortKeepsThePetsOfTheCheckedStarsAndCamp()
    {
        string sort = Tips + "sortPetPanel/";
        string output = HostRun.Run(Play(OpenPetPanel,
            "click " + Pets + "NGUIPixelFix/bottom/Button",
            "frames 2",
            "click " + sort + "starCheckBoxPanel/1",
            "click " + sort + "starCheckBoxPanel/4",
            "click " + sort + "starCheckBoxPanel/5",
            "click " + sort + "pofessionCheckBoxPanel/1",
            "click " + sort + "pofessionCheckBoxPanel/2",
            "click " + sort + "okButton",
            "frames 2",
            "show UI/PetStrengthUI/ViewPet"));

        string sorted = output.Substring(output.IndexOf("clicked " + sort + "okButton"));
        Assert.Contains("ViewPet/Panel/Grid/0/Out/lv: label \"Lv20\"", sorted);
        Assert.Contains("ViewPet/Panel/Grid/1/Out/lv: label \"Lv15\"", sorted);
        Assert.Contains("ViewPet/Panel/Grid/2/Out/lv: label \"Lv12\"", sorted);
        Assert.DoesNotContain("ViewPet/Panel/Grid/3", sorted);
    }

    // A pet eats two others; the level and gold cost that the page previews from the exp table are what the
    // server gives and takes, the result panel shows the new level and the eaten pets are gone.
    [Fact]
    public void UpgradeEatsTheSelectedPetsAndShowsTheNewLevel()
    {
        string output = HostRun.Run(Play(OpenPetPanel,
            "click " + Pets + "ViewPet/Panel/Grid/4",
            "frames 2",
            "click " + Pets + "NGUIPixelFix/UpGrade/ViewPet/SelectPetPanel/Grid/0",
            "click " + Pets + "NGUIPixelFix/UpGrade/ViewPet/SelectPetPanel/Grid/1",
            "show " + Pets + "NGUIPixelFix/UpGrade",
            "click " + Pets + "NGUIPixelFix/UpGrade/Result/NoChange/Button",
            "frames 40",
            "show " + Tips + "PetEatResultPanel",
            "show UI/PetStrengthUI"));

        string preview = output.Substring(0, output.IndexOf("clicked " + Pets + "NGUIPixelFix/UpGrade/Result/NoChange/Button"));
        Assert.Contains("UpGrade/Operate/SelectNum/Label: label \"2\"", preview);
        Assert.Contains("Result/Attri/level: label \"7\"", preview);
        Assert.Contains("Result/Attri/MoneyObj/Money: label \"2629\"", preview);
        Assert.Contains("PetEatResultPanel/name: label \"雷鹰\"", output);
        Assert.Contains("PetEatResultPanel/lv: label \"Lv7 / [00ff00]15级\"", output);
        Assert.Contains("ViewPet/Panel/Grid/4/Out/lv: label \"Lv7\"", output);
        Assert.Contains("moneyOBj/money: label \"2371\"", output);
        Assert.DoesNotContain("ViewPet/Panel/Grid/5", output);
        Assert.DoesNotContain("UpGrade/ViewPet/SelectPetPanel/Grid/0", output.Substring(output.IndexOf("ran 40 frames")));
    }

    // A pet five levels above the player is refused with its tip; confirming with no pet chosen (a choice that
    // sorting the list undid) is refused by the server and nothing is eaten.
    [Fact]
    public void UpgradeRefusesAPetAtTheLevelCapAndAnEmptyChoice()
    {
        string output = HostRun.Run(Play(OpenPetPanel,
            "click " + Pets + "NGUIPixelFix/UpGrade/Result/NoChange/Button",
            "frames 2",
            "show " + Tips + "TipOneButtom",
            "click " + Pets + "ViewPet/Panel/Grid/4",
            "frames 2",
            "click " + Pets + "NGUIPixelFix/UpGrade/ViewPet/SelectPetPanel/Grid/0",
            "click " + Pets + "NGUIPixelFix/UpGrade/SelectBtn/Button",
            "frames 3",
            "click " + Tips + "sortPetPanel/okButton",
            "frames 3",
            "click " + Pets + "NGUIPixelFix/UpGrade/Result/NoChange/Button",
            "frames 5",
            "show UI/PetStrengthUI",
            "show " + Tips));

        Assert.Contains("TipOneButtom/Label: label \"宠物等级不能超过主角等级5级\"", output);
        Assert.Contains("pet#eat_pet -> errorCode 4", output);
        Assert.DoesNotContain("PetEatResultPanel", output);
        Assert.Contains("ViewPet/Panel/Grid/4/Out/lv: label \"Lv3\"", output);
        Assert.Contains("UpGrade/ViewPet/SelectPetPanel/Grid/1/Out/lv: label \"Lv1\"", output);
    }

    // A skill goes up a level for a pet of the same star level; the next level and its cost come from the skill table.
    [Fact]
    public void SkillUpRaisesTheSkillAndShowsTheNextLevel()
    {
        string skill = Pets + "NGUIPixelFix/Skill/";
        string output = HostRun.Run(Play(OpenPetPanel,
            "click " + Pets + "ViewPet/Panel/Grid/5",
            "frames 2",
            "click " + Pets + "NGUIPixelFix/OperationTypeButtons/Skill",
            "frames 2",
            "show " + skill + "Result",
            "click " + skill + "Button",
            "frames 5",
            "show " + skill.TrimEnd('/')));

        Assert.Contains("Skill/Result/skillLv: label \"Lv2\"", output);
        Assert.Contains("Skill/Result/MoneyObj/Money: label \"200\"", output);
        Assert.Contains("SkillItem0/CommonSkillItem/SkillLevel: label \"Lv.2\"", output);
        Assert.Contains("Skill/Result/skillLv: label \"Lv3\"", output);
        Assert.Contains("Skill/Result/skillDes: label \"向敌人投掷火球，造成90点火属性伤害\"", output);
        Assert.Contains("Skill/Result/MoneyObj/Money: label \"400\"", output);
        Assert.DoesNotContain("Skill/ViewPet/PetSelectPanel/Grid/0", output.Substring(output.IndexOf("upgrade_pet_skill")));
    }

    // Without a pet of the same star level to eat, the skill up is refused with its tip.
    [Fact]
    public void SkillUpWithoutAPetToEatShowsItsTip()
    {
        string output = HostRun.Run(Play(OpenPetPanel,
            "click " + Pets + "ViewPet/Panel/Grid/1",
            "frames 2",
            "click " + Pets + "NGUIPixelFix/OperationTypeButtons/Skill",
            "frames 2",
            "click " + Pets + "NGUIPixelFix/Skill/Button",
            "frames 2",
            "show " + Tips + "TipOneButtom"));

        Assert.Contains("TipOneButtom/Label: label \"请选择要吞噬的同星级宠物\"", output);
        Assert.DoesNotContain("upgrade_pet_skill", output);
    }

    // A pet at its highest evolve shows Max; another evolves for its materials and pet, to its next step.
    [Fact]
    public void EvolveRaisesAnEvolvablePetAndShowsMaxForOneAtTheTop()
    {
        string evolve = Pets + "NGUIPixelFix/Evolve/";
        string output = HostRun.Run(Play(OpenPetPanel,
            "click " + Pets + "NGUIPixelFix/OperationTypeButtons/Evolve",
            "frames 2",
            "show " + evolve.TrimEnd('/'),
            "click " + Pets + "ViewPet/Panel/Grid/6",
            "frames 2",
            "show " + evolve + "Current",
            "click " + evolve + "Button",
            "frames 5",
            "show " + evolve.TrimEnd('/'),
            "show " + Tips + "EvolveTips"));

        Assert.Contains("Evolve/Result/quality: label \"[3399ff]已进化到最高阶\"", output);
        Assert.Contains("Evolve/Button/Label: label \"Max\"", output);
        Assert.Contains("Evolve/Current/material1/name: label \"进化水晶\"", output);
        Assert.Contains("Evolve/Current/material1/Count: label \"[00ff00]6[ffffff]/2\"", output);
        Assert.Contains("EvolveTips/PetName: label \"[ffffff]雏鹰\"", output);
        Assert.Contains("EvolveTips/Level: label \"+1\"", output);
        Assert.Contains("Evolve/Result/quality: label \"[ffffff]【2阶】\"", output);
        Assert.Contains("Evolve/Current/material1/Count: label \"[00ff00]4[ffffff]/2\"", output);
    }

    // Training adds the server's step to attack, blood and magic, up to their maximum.
    [Fact]
    public void TrainingShowsTheNewValues()
    {
        string train = Pets + "NGUIPixelFix/Train/";
        string output = HostRun.Run(Play(OpenPetPanel,
            "click " + Pets + "ViewPet/Panel/Grid/1",
            "frames 2",
            "click " + Pets + "NGUIPixelFix/OperationTypeButtons/Train",
            "frames 2",
            "click " + train + "Button",
            "frames 5",
            "show " + train.TrimEnd('/')));

        Assert.Contains("TrainAttr/attackbe: label \"15\"", output);
        Assert.Contains("TrainAttr/attackaf: label \"+5\"", output);
        Assert.Contains("TrainAttr/attackmax: label \"50\"", output);
        Assert.Contains("TrainAttr/bloodbe: label \"90\"", output);
        Assert.Contains("TrainAttr/magicaf: label \"+3\"", output);
        Assert.Contains("TrainAttr/MoneyObj/Money: label \"100\"", output);
    }

    // Selling with nothing chosen shows its tip; two chosen pets are sold after the confirm (the plain
    // dialog, with its OK caption), the gold rises by the price the page showed and they leave the list.
    [Fact]
    public void SellingChosenPetsRaisesTheGoldAndTakesThemAway()
    {
        string sell = "UI/SellPetPanel/NGUIPixelFix/";
        string output = HostRun.Run(Play(
            "click UI/GameMainUI/Panel/Building/PetTower",
            "frames 3",
            "click UI/PetRecruitPetPanel/SellButton",
            "frames 2",
            "click " + sell + "right/sold",
            "frames 1",
            "show " + Tips + "TipOneButtom",
            "click " + sell + "bottom/Petpanel/grid/1",
            "click " + sell + "bottom/Petpanel/grid/0",
            "show " + sell + "right",
            "click " + sell + "right/sold",
            "frames 1",
            "show " + Tips + "Show",
            "click " + Tips + "Show/OkButton",
            "frames 3",
            "show " + sell.TrimEnd('/')));

        Assert.Contains("TipOneButtom/Label: label \"请先选择要出售的宠物\"", output);
        Assert.Contains("right/soldgold: label \"2500\"", output);
        Assert.Contains("Show/Label: label \"确定出售选中的宠物吗？\"", output);
        Assert.Contains("Show/OkButton/Label: label \"确定\"", output);
        Assert.Contains("title/gold: label \"7500\"", output);
        Assert.Contains("bottom/Petpanel/grid/0/Out/lv: label \"Lv5\"", output);
        Assert.DoesNotContain("bottom/Petpanel/grid/1", output.Substring(output.IndexOf("clicked " + Tips + "Show/OkButton")));
    }

    // A free recruit shows the new pet's card from the pet table; five recruits for gold show five new pets,
    // one more for gold shows the next, and recruiting again from its card pays once.
    [Fact]
    public void RecruitingOneAndFiveShowsTheNewPets()
    {
        string recruit = "UI/PetRecruitPetPanel/";
        string output = HostRun.Run(Play(
            "click UI/GameMainUI/Panel/Building/PetTower",
            "frames 3",
            "show " + recruit + "LeftBottom",
            "click " + recruit + "LeftBottom/RecruitButton",
            "frames 60",
            "show " + recruit.TrimEnd('/'),
            "click " + recruit + "PetInfo/EnSure",
            "click " + recruit + "LeftBottom/RecruitMoreButton",
            "frames 120",
            "show " + recruit.TrimEnd('/'),
            "click " + recruit + "FiveRecruit/EnSure",
            "click " + recruit + "LeftBottom/RefreshButton",
            "frames 60",
            "show " + recruit + "PetInfo/PetBaseInfo",
            "show " + recruit + "RightTop",
            // recruiting again locks the buttons until its pet is shown and closed
            "click " + recruit + "PetInfo/Agian",
            "click " + recruit + "LeftBottom/RefreshButton",
            "frames 60",
            "show " + recruit + "RightTop"));

        Assert.Contains("RecruitCost/Label: label \"(8/10)\"", output);
        Assert.Contains("PetInfo/PetBaseInfo/petName: label \"幼火狐\"", output);
        Assert.Contains("PetInfo/Describe/Label: label \"机灵的狐狸，尾巴上燃着火焰\"", output);
        Assert.Contains("RecruitCost/Label: label \"(7/10)\"", output);
        Assert.Contains("FiveRecruit/pet/CommonPetItem0/Mid/petIcon: sprite 30021", output);
        Assert.Contains("FiveRecruit/pet/CommonPetItem4/Mid/petIcon: sprite 30032", output);
        Assert.Contains("RightTop/MoneyNum: label \"4550\"", output);
        Assert.Contains("PetInfo/PetBaseInfo/petName: label \"岩甲龟\"", output);
        Assert.Contains("RightTop/MoneyNum: label \"4450\"", output);
        Assert.Contains("RightTop/MoneyNum: label \"4350\"", output);
        Assert.DoesNotContain("RightTop/MoneyNum: label \"4250\"", output);
    }

    // The first pet's equipment is strengthened (level, bonus and cost from the server) and a gem is inlaid
    // into its free hole; raising the quality is refused below its player level.
    [Fact]
    public void EquipmentIsStrengthenedAndTakesAGem()
    {
        string inlaid = Equip + "InlaidEquipment/";
        string output = HostRun.Run(Play(
            "click UI/GameMainUI/Panel/BotPanel/Bot/BotManu/2StrengthenEquipment",
            "frames 5",
            "click " + Equip + "EquipmentStrengthen/StrengthenButton",
            "frames 40",
            "show " + Equip + "EquipmentStrengthen",
            "show " + Equip + "EuqipmentGrid/EquipmentItem1",
            "click UI/EquipmentStrengthen/NGUIPixelFix/OperationTypeButtons/Inliad",
            "frames 2",
            "click " + inlaid + "GemDetailItems/GemDetailItem2/IconButtom",
            "click " + inlaid + "Panel/StrengthAttr/gemItem1",
            "click " + inlaid + "InlaidButton",
            "frames 5",
            "show " + inlaid.TrimEnd('/'),
            "show " + Tips + "TipOneButtom",
            "click UI/EquipmentStrengthen/NGUIPixelFix/OperationTypeButtons/RaiseDegree",
            "frames 2",
            "show " + Tips + "TipOneButtom"));

        Assert.Contains("EquipmentItem1/CommonObjectItem/Level: label \"[00ff00]+3\"", output);
        Assert.Contains("BeforeEquipmentUpItem/AttackLabel: label \"30\"", output);
        Assert.Contains("AfterEquipmentUpItem/AttackLabel: label \"35\"", output);
        Assert.Contains("EquipmentStrengthen/CostLabel: label \"120\"", output);
        Assert.Contains("GemDetailItem2/dodge: label \"气血    [00ff00]+150\"", output);
        Assert.Contains("gemItem1/Checkbox/Label: label \"1\"", output);
        Assert.Contains("TipOneButtom/Label: label \"镶嵌成功\"", output);
        Assert.Contains("TipOneButtom/Label: label \"12级开放\"", output);
    }

    // A PVE seat and a PVP seat get other pets; the server keeps both and the formation shows them again.
    [Fact]
    public void FormationSeatsAreSavedAndShownAgain()
    {
        string seats = Formation + "Mainfram/Pet/PetList/";
        string list = Formation + "PVXSelectUI/Panel/AllItems/";
        string output = HostRun.Run(Play(
            "click UI/GameMainUI/Panel/BotPanel/Bot/BotManu/5Team",
            "frames 3",
            "click " + seats + "PetItem3",
            "click " + list + "CommonPetItem#7",
            "click " + seats + "PetItem3",
            "click " + Formation + "TypeButton/PVPButton",
            "frames 2",
            "click " + seats + "PetItem2",
            "click " + list + "CommonPetItem#6",
            "click " + seats + "PetItem2",
            "click " + Formation + "title/Return",
            "frames 3",
            "click UI/GameMainUI/Panel/BotPanel/Bot/BotManu/5Team",
            "frames 3",
            "show UI/FormationUI/title",
            "show UI/FormationUI/PVXSelectUI/Panel/AllItems",
            "click UI/FormationUI/TypeButton/PVPButton",
            "frames 2",
            "show UI/FormationUI/PVXSelectUI/Panel/AllItems"));

        string reopened = output.Substring(output.LastIndexOf("clicked UI/GameMainUI/Panel/BotPanel/Bot/BotManu/5Team")).Replace("\r", "");
        string pve = reopened.Substring(0, reopened.IndexOf("clicked UI/FormationUI/TypeButton/PVPButton"));
        string pvp = reopened.Substring(pve.Length);
        Assert.Contains("title/Label: label \"1170\"", pve);
        Assert.Contains(Fighting("lv5"), pve);
        Assert.DoesNotContain(Fighting("lv8"), pve);
        Assert.Contains(Fighting("lv3"), pvp);
        Assert.DoesNotContain(Fighting("lv20"), pvp);
    }

    // A pet of the reopened formation's list that carries the fight mark.
    static string Fighting(string lv)
    {
        string item = "UI/FormationUI/PVXSelectUI/Panel/AllItems/CommonPetItem/Out/";
        return item + "fight: sprite chuzhan\n" + item + "lv: label \"" + lv + "\"";
    }
}
