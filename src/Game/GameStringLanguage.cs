/// <summary>
/// 字典表(CsvType.CSV_TYPE_DICTIONARY)中有名字的文字ID，用 gameGlobal.GetStr 取
/// </summary>
public class GameStringLanguage
{
    public enum str_id
    {
        ID_Equipment_MosaIC_Success = 1040,     // 镶嵌成功
    }
}
