using System;
namespace BTaskData
{
    // task stuct
    [Serializable]
    /// <summary>
    /// data of DailyTask
    /// </summary>
    public class DailyTask
    {
        /// <summary>
        /// Key joins the enum name and the ID with no separator, so type "A" with ID 12 gives
        /// "A12".
        /// </summary>
        public string Key { get { return Type+ID.ToString(); } }
        public TaskType Type;
        public int ID;
        public string Name;
        public int CurConditionVaule;
        public GiftState CurGiftState;
        /// <summary>
        /// Clears progress and puts the gift back to sleep, keeping identity fields such as Key,
        /// Name and Grade.
        /// </summary>
        public void Refresh()
        {
            CurConditionVaule = 0;
            CurGiftState = GiftState.gsSleep;
        }
        /// <summary>
        /// level of game card
        /// </summary>
        public int Grade;
        /// <summary>
        /// the target scene's type when click the task card,like battle scene or collection scene
        /// </summary>
        public CollectionType CurCollectType;
    }
    [Serializable]
    public class AchievementTask
    {
        public string Key { get { return Type.ToString() + ID.ToString(); } }
        /// <summary>
        /// Builds the key of the next task in the chain from the same Type, so chained tasks must
        /// share a type.
        /// </summary>
        public string NextKey { get { return Type.ToString() + NextID.ToString(); } }
        public TaskType Type;
        public int ID;
        public string Name;
        public int CurConditionVaule;
        public GiftState CurGiftState;
        public int NextID;
        public CollectionType CurCollectType;
    }
    /// <summary>
    /// Counter and state for one chest gift entry.
    /// </summary>
    [Serializable]
    public class ChestGift
    {
        public int ActiveChestGiftCount;
        public int GiftID;
        public GiftState CurState;
    }
}
