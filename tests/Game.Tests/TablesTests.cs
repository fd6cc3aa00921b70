/*
 * Checks that items and strings take their values from the config tables that fileMgr loads, and
 * that a row is found only under its own table type.
 */
using System.Collections.Generic;
using common;
using GameLogical;
using Xunit;

// The config tables and the string table, read through the game's own callers.
public class TablesTests
{
    public TablesTests()
    {
        // xUnit builds a new instance for each test, so the tables are loaded before every test.
        fileMgr.GetInstance().Init();
    }

    [Fact]
    public void AnItemTakesItsTypeQualityAndNameFromTheItemTable()
    {
        // Count comes from this dictionary, while type, quality and name come from item row 8001.
        ItemDto gem = new ItemDto(new Dictionary<string, object>
        {
            { "id", "7" }, { "itemconfigId", 8001 }, { "count", 2 }, { "boxItems", new List<object>() },
        });

        Assert.Equal(8, gem.type);
        Assert.Equal(2, gem.quality);
        Assert.Equal("攻击宝石", gem.itemName);
        Assert.Equal(2, gem.count);
    }

    [Fact]
    public void LookupsFindRowsByIdAndTypeAndNothingElse()
    {
        Assert.Equal("升级", gameGlobal.GetStr(39));
        Assert.Null(gameGlobal.GetStr(987654));
        Assert.IsType<ItemMoudleData>(fileMgr.GetInstance().GetData(1001, CsvType.CSV_TYPE_ITEM));
        Assert.NotNull(fileMgr.GetInstance().GetData(8001, CsvType.CSV_TYPE_ITEM));
        // Id 8001 exists under the item table but returns null under the dictionary table.
        Assert.Null(fileMgr.GetInstance().GetData(8001, CsvType.CSV_TYPE_DICTIONARY));
    }
}
