/*
 * Checks how the game turns server dictionaries into data objects. The first test builds a pet and
 * an item straight from parsed JSON, including nested lists and keys the JSON leaves out. The
 * second sends building replies through MessgeHandle, so RegisterAllMessage must run before any
 * HandleMessage call, and then reads the result from the BuildingMgr singleton.
 */
using System.Collections.Generic;
using AppUtility;
using GameLogical;
using GameLogical.Building;
using GameLogical.GameEnitity;
using GameMessgeHandle;
using Xunit;

// How the server's dictionaries become the game's data: nested lists, and keys the server leaves out.
public class DataTests
{
    [Fact]
    public void APetFillsItsNestedListsAndKeepsDefaultsForMissingKeys()
    {
        common.fileMgr.GetInstance().Init();
        PetDto pet = new PetDto((Dictionary<string, object>)Json.Deserialize(
            "{\"id\":\"100001\",\"betConfigId\":10012,\"lv\":15," +
            "\"skillDtoList\":[{\"skillConfigId\":10101,\"seat\":1,\"isOpen\":1},{\"skillConfigId\":10102,\"seat\":2,\"isOpen\":0}]," +
            "\"equipmentDtoList\":[{\"id\":\"300001\",\"itemconfigId\":2001,\"lv\":3,\"mosaicItemList\":[]}]}"));

        Assert.Equal(15, pet.lv);
        // Each skill entry becomes its own object, kept in JSON order; the entry with isOpen 0 is
        // still kept.
        Assert.Equal(new[] { 10101, 10102 }, pet.skillDtoList.ConvertAll(s => s.skillConfigId));
        Assert.Equal(3, Assert.Single(pet.equipmentDtoList).lv);
        // curExp and name are absent from the JSON, so they are expected to stay at 0 and null.
        Assert.Equal(0, pet.curExp);
        Assert.Null(pet.name);

        ItemDto item = new ItemDto((Dictionary<string, object>)Json.Deserialize(
            "{\"id\":\"9\",\"itemconfigId\":3003,\"isBox\":1,\"boxItems\":[{\"id\":1001,\"name\":\"铁剑\"}]}"));

        // useLv and isBind are also absent, yet they are expected to be 1 rather than 0.
        Assert.Equal(1, item.useLv);
        Assert.Equal(1, item.isBind);
        Assert.Equal("铁剑", Assert.Single(item.boxItems).name);
    }

    [Fact]
    public void AnUpgradedBuildingReplacesItsOldLevelAndKeepsTheOthers()
    {
        MessgeHandle.RegisterAllMessage();
        // Unlocking fills the list with buildings 1 (lv 2) and 2 (lv 1); the upgrade reply then
        // carries only building 1, at lv 3.
        MessgeHandle.HandleMessage(BuildingMessageRegister.BUILD_UNLOCK_BUILD, "0", Json.Deserialize(
            "{\"unlockBuildList\":[{\"id\":1,\"type\":1,\"lv\":2},{\"id\":2,\"type\":2,\"lv\":1}]}"));
        MessgeHandle.HandleMessage(BuildingMessageRegister.UPGRADE_BUILD, "0", Json.Deserialize(
            "{\"buildDto\":{\"id\":1,\"type\":1,\"lv\":3}}"));

        BuildingMgr buildings = BuildingMgr.GetInstance();
        Assert.Equal(3, buildings.GetBuilding(1).lv);
        Assert.Equal(1, buildings.GetBuilding(2).lv);
        // The count stays at 2 because the upgraded building replaces id 1 instead of being added
        // as a third entry.
        Assert.Equal(2, buildings.GetBuildList().Count);
    }
}
