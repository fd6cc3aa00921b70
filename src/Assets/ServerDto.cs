/*
 * Holds one game server's entry (addresses, ports, name, online count, status), filled from a
 * parsed dictionary.
 */
using System.Collections.Generic;
using AppUtility;

public class ServerDto : BassStruct
{
    public int id = -1;
    public string charIp;
    public string charPort;
    public string createDate;
    public string name;
    public int onlineCount;
    public string socketIp;
    public int socketPort;
    public int status;

    public ServerDto(Dictionary<string, object> dic)
    {
        // A null dictionary leaves every field at its default, so id stays -1.
        if (dic != null)
        {
            parseData(dic);
        }
    }
}
