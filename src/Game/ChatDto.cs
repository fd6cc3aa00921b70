using System.Collections.Generic;
using AppUtility;

/// <summary>
/// 聊天频道，与 ChatDto.type 相同
/// </summary>
public enum ChatChanelType
{
    CHAT_CHANEL_TYPE_WORLD = 0,     //世界
    CHAT_CHANEL_TYPE_PRIVATE,       //私聊
    CHAT_CHANEL_TYPE_SOCIETY,       //公会
    CHAT_CHANEL_TYPE_SONA,          //喇叭
    CHAT_CHANEL_TYPE_SYSTEM,        //系统
}

/// <summary>
/// 打开聊天界面之前的界面
/// </summary>
public enum Last_Page
{
    Null = 0,
    Friend,         //查看其他玩家（好友）界面
}

/// <summary>
/// 一条聊天消息
/// </summary>
public class ChatDto : BassStruct
{
    public int type;                //ChatChanelType
    public string content;
    public string senderId;
    public string senderName;
    public int senderSex;           //1男
    public string receiverId;
    public string receiverName;

    public ChatDto(Dictionary<string, object> dic)
    {
        if (dic != null)
        {
            parseData(dic);
        }
    }
}
