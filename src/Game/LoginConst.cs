/// <summary>
/// 登录服务器返回的 flag（登录、注册接口 LoginServer/webservice/game/...）
/// </summary>
public enum LOGIN_FLAG
{
    LOGIN_FLAG_OK = 0,                      //成功
    LOGIN_FLAG_USERNAME_ERROR = 1,          //用户名不存在或不合法
    LOGIN_FLAG_PASSWORD_ERROR = 2,          //密码错误或为空
    LOGIN_FLAG_OFF_LINE = 3,                //账号被禁止登录
    LOGIN_FLAG_USERNAME_EXIST = 4,          //注册时用户名已存在
    LOGIN_FLAG_SENSITIVE_WORD = 5,          //用户名含敏感字
    LOGIN_FLAG_PASSWORD_TOO_SHIORT = 6,     //注册太频繁（密码太短）
}

/// <summary>
/// 注册错误码（与登录服务器注册接口的 flag 相同）
/// </summary>
public enum ErrorCode
{
    Error_Default = -1,                     //客户端检查未通过
    Error_OK = 0,                           //成功
    Error_UserRegis_NoNameString = 1,       //用户名为空或不合法
    Error_UserRegis_NoPassString = 2,       //密码为空
    Error_UserRegis_Exit = 4,               //用户名已存在
    Error_UserRegis_NameValidString = 5,    //用户名含敏感字
    Error_UserRegis_VeryQuickly = 6,        //注册太频繁
    Error_UserRegis_NoAgreen = 7,           //没有同意服务协议
}

/// <summary>
/// 注册界面的返回值
/// </summary>
public enum AccID_LOGIN
{
    AccID_REGISTER_SUCCESS = 0,                         //可以注册
    AccID_REGISTER_USERNAME_ERROR = 1,                  //用户名或密码不合要求
    AccID_REGISTER_REFUSED_TO_ANGREE_AGREEMENT = 2,     //没有同意服务协议
}

/// <summary>
/// 服务器（区）id
/// </summary>
public enum SERVERAREAID
{
    NO_SELECTED_SERVER_AERA = -1,           //还没有选服务器
    SERVERAREA_DEFIUT_ID = 0,               //默认服务器，不用通知登录服务器
}

/// <summary>
/// 服务器状态
/// </summary>
public enum SERVERSTATEID
{
    FLUENCY_STATE = 1,                      //流畅，可以进入
}
