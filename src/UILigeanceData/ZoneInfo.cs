/*
 * Plain data holder for one zone: its id, state, saved fight data and two unlock map references;
 * it has no behaviour.
 */
using UnityEngine;
using NL.U3D.UI;
using UnityEngine.UI;

namespace UILigeanceData
{
    public class ZoneInfo
    {
        public int ZoneId;
        public EZoneState ZoneState;
        public BOutlineFightSaveData FightSaveData;
        public BUnlockOutlineMap CanBeUsedMap;
        public BUnlockOutlineMap CurNeedToUnlockMap;
    }
}
