/*
 * Holds one beginner-guide step record as plain public fields. The constructor passes a non-null
 * dictionary to the inherited parseData.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class GuideMoudleData : BassStruct
    {
        public int id;
        public string Name;
        public int x;
        public int y;
        public int h;
        public int w;
        public float a;
        public int MidClick;
        public int Stop;
        public int Broad;
        public int NPC;
        public int Nx;
        public int Ny;
        public int Ndir;
        public int Lx;
        public int Ly;
        public int Ldir;
        public string str;
        public int Fx;
        public int Fy;
        public int Fdir;
        public int Finger;
        public string Fmove;
        /// <summary>
        /// 生成新手引导数据
        /// </summary>
        /// <param name="dic">新手引导数据</param>
        public GuideMoudleData(Dictionary<string, object> dic)
        {
            // When dic is null, nothing is parsed, and every field stays 0, 0f or null.
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
