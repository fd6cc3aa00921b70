/*
 * Converts a server millisecond timestamp into DateTime ticks by scaling it and adding a fixed
 * epoch.
 */
using System;

namespace AppUtility
{
	internal class GlobolFun : Singleton<GlobolFun> {
		public GlobolFun () {
		}

		public long SeverTimeToClientTime(long time) {
			return time * 10000 + new DateTime(1970, 1, 1,8,0,0).Ticks;
		}
	}
}
