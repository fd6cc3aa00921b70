using AppUtility;

namespace GameMessgeHandle
{
    /// <summary>
    /// 创建角色请求
    /// </summary>
    public class CreatePlayer : BassStruct
    {
        public string name;
        public int image;               //头像，11000 + 职业
        public int sex;                 //性别，由选择的角色决定
        public string flag;             //渠道
    }
}
