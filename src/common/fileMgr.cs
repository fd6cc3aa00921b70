/*
 * Owns the client configuration and one csvReader per table type. The constructor registers a
 * reader and, for every table except the monster table, a Resources path for each CsvType. Init
 * then loads the config and every table that has a path. The monster table is loaded separately
 * through LoadMonsterCsv, which also tells the loading screen to continue. GetData and ContainsKey
 * look records up by table type and id.
 */
using AppUtility;
using GameLogical;
using System.Collections.Generic;
using UnityEngine;

namespace common
{
    /// <summary>
    /// 配置管理：游戏配置和各张配置表（Resources 下的 Config/GameConfig 和 csv/*）
    /// </summary>
    public class fileMgr : Singleton<fileMgr>
    {
        public const string CONFIG_PATH = "Config/GameConfig";
        public const string CSV_PATH = "csv/";

        public ConfigData config;

        public csvReader dictionaryCsvData;
        public csvReader resouceCsvData;
        public csvReader itemCsvData;
        public csvReader petCsvData;
        public csvReader skillCsvData;
        public csvReader buffCsvData;
        public csvReader monsterCsvData;
        public csvReader taskCsvData;
        public csvReader talkCsvData;
        public csvReader expUpGradeCsvData;
        public csvReader NameCsvData;
        public csvReader vipCsvData;
        public csvReader levelCsvData;
        public csvReader minLevelData;
        public csvReader achieveCsvData;
        public csvReader playerCsvData;
        public csvReader titleCsvData;

        private Dictionary<CsvType, csvReader> m_csvList = new Dictionary<CsvType, csvReader>();
        private Dictionary<CsvType, string> m_csvName = new Dictionary<CsvType, string>();

        public fileMgr()
        {
            // A config built from null keeps its field defaults, so config is never null before
            // Init runs.
            config = new ConfigData(null);
            // Each delegate decides the record class a table's rows become; all seventeen CsvType
            // values get a reader, so indexing m_csvList by type always finds one.
            dictionaryCsvData = AddCsv(CsvType.CSV_TYPE_DICTIONARY, "dictionary", delegate(Dictionary<string, object> dic) { return new DictionaryData(dic); });
            resouceCsvData = AddCsv(CsvType.CSV_TYPE_RESOUCE, "resource", delegate(Dictionary<string, object> dic) { return new ResourceMoudleData(dic); });
            itemCsvData = AddCsv(CsvType.CSV_TYPE_ITEM, "item", delegate(Dictionary<string, object> dic) { return new ItemMoudleData(dic); });
            petCsvData = AddCsv(CsvType.CSV_TYPE_PET, "pet", delegate(Dictionary<string, object> dic) { return new PetMoudleData(dic); });
            skillCsvData = AddCsv(CsvType.CSV_TYPE_SKILL, "skill", delegate(Dictionary<string, object> dic) { return new SkillMoudleData(dic); });
            buffCsvData = AddCsv(CsvType.CSV_TYPE_BUFF, "buff", delegate(Dictionary<string, object> dic) { return new BuffMoudleData(dic); });
            // A null name gives the monster table no path, so Init skips it.
            monsterCsvData = AddCsv(CsvType.CSV_TYPE_MONSTER, null, delegate(Dictionary<string, object> dic) { return new MonsterMoudleData(dic); });
            taskCsvData = AddCsv(CsvType.CSV_TYPE_TASK, "task", delegate(Dictionary<string, object> dic) { return new TaskMoudleData(dic); });
            talkCsvData = AddCsv(CsvType.CSV_TYPE_TALK, "talk", delegate(Dictionary<string, object> dic) { return new TalkMoudleDate(dic); });
            expUpGradeCsvData = AddCsv(CsvType.CSV_TYPE_EXPUPGRADE, "expupgrade", delegate(Dictionary<string, object> dic) { return new ExpUpGradeMoudleData(dic); });
            NameCsvData = AddCsv(CsvType.CSV_TYPE_NAME, "name", delegate(Dictionary<string, object> dic) { return new NameMoudleData(dic); });
            vipCsvData = AddCsv(CsvType.CSV_TYPE_VIP, "vip", delegate(Dictionary<string, object> dic) { return new VIPMoudleData(dic); });
            levelCsvData = AddCsv(CsvType.CSV_TYPE_LEVEL, "level", delegate(Dictionary<string, object> dic) { return new LevelMoudleData(dic); });
            minLevelData = AddCsv(CsvType.CSV_TYPE_MINLEVEL, "minlevel", delegate(Dictionary<string, object> dic) { return new MinLevelMoudleData(dic); });
            achieveCsvData = AddCsv(CsvType.CSV_TYPE_ACHIEVE, "achieve", delegate(Dictionary<string, object> dic) { return new AchieveMoudleData(dic); });
            playerCsvData = AddCsv(CsvType.CSV_TYPE_PLAYER, "player", delegate(Dictionary<string, object> dic) { return new PlayerMoudleData(dic); });
            titleCsvData = AddCsv(CsvType.CSV_TYPE_TITLE, "title", delegate(Dictionary<string, object> dic) { return new TitleMoudleData(dic); });
        }

        private csvReader AddCsv(CsvType type, string name, csvReader.CreateData create)
        {
            csvReader reader = new csvReader(create);
            // Dictionary.Add throws if a type is registered twice.
            m_csvList.Add(type, reader);
            if (name != null)
            {
                m_csvName.Add(type, CSV_PATH + name);
            }
            return reader;
        }

        /// <summary>
        /// 读游戏配置和怪物表以外的所有配置表（怪物表由 LoadMonsterCsv 另外加载）
        /// </summary>
        public void Init()
        {
            // The config loads before the tables; paths are relative to a Resources folder and
            // have no extension.
            LoadConfig(Resources.Load(CONFIG_PATH, typeof(TextAsset)) as TextAsset);
            foreach (KeyValuePair<CsvType, string> csv in m_csvName)
            {
                LoadCsv(csv.Key, Resources.Load(csv.Value, typeof(TextAsset)) as TextAsset);
            }
        }

        public void LoadConfig(TextAsset asset)
        {
            // A missing asset leaves the previous config in place.
            if (asset == null)
            {
                Debug.LogError("can not load config: " + CONFIG_PATH);
                return;
            }
            config = new ConfigData(ConfigData.ReadText(asset.text));
        }

        public void LoadCsv(CsvType type, TextAsset asset)
        {
            // A missing asset is logged and the table keeps its earlier data; the reader clears a
            // table only when text is present.
            if (asset == null)
            {
                Debug.LogError("can not load csv: " + type);
                return;
            }
            m_csvList[type].LoadCsv(asset.text);
        }

        /// <summary>
        /// 怪物表加载完成（RescoureLoader 回调），然后进入选择角色
        /// </summary>
        public void LoadMonsterCsv(TextAsset asset)
        {
            LoadCsv(CsvType.CSV_TYPE_MONSTER, asset);
            // The finish call runs even when the monster asset was missing, going to the loading
            // UI if it is active and otherwise to the loading page.
            if (gameGlobal.gloadingUI != null && gameGlobal.gloadingUI.gameObject.activeSelf)
            {
                gameGlobal.gloadingUI.EnterGameLoadingFinish();
            }
            else
            {
                gameGlobal.g_LoadingPage.EnterGameLoadingFinish();
            }
        }

        /// <summary>
        /// 取配置表中的一条数据，没有时返回 null（服务器发来的ID也有 long 型的）
        /// </summary>
        public BassStruct GetData(long id, CsvType type)
        {
            BassStruct data;
            // The long id is cast to int; in the default unchecked context only the low 32 bits
            // remain, so 4294967297 looks up 1. Callers cast the record to its table's class.
            if (m_csvList[type].dataDic.TryGetValue((int)id, out data))
            {
                return data;
            }
            return null;
        }

        /// <summary>
        /// Same lookup as GetData, but with an int id and only a yes or no answer.
        /// </summary>
        public bool ContainsKey(int id, CsvType type)
        {
            return m_csvList[type].dataDic.ContainsKey(id);
        }
    }
}
