/*
 * Holds chat state: a receiver id, a message, separate world, private and broadcast lists, and a
 * last page.
 */
using System.Collections.Generic;

public class ChatData  {

    public string receiveID ;
    string sendMsg;
    public   List<ChatDto> m_worldChatList = new List<ChatDto>();
    public  List<ChatDto> m_privateChatList = new List<ChatDto>();
    public  List<ChatDto> m_broadCastList = new List<ChatDto>();
     
     
    public Last_Page lastPage; 
}
