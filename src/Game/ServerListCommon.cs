using System.Collections.Generic;

/// <summary>
/// 登录服务器返回的服务器列表和选中的服务器
/// </summary>
public class ServerListCommon
{
    public List<ServerDto> serverList = new List<ServerDto>();
    //上次登录（选中）的服务器
    public ServerDto serverDto;
    //选中的服务器id，-1 还没有选
    public int ServerID = (int)SERVERAREAID.NO_SELECTED_SERVER_AERA;
    //登录服务器上的账号id
    public string playId;
}
