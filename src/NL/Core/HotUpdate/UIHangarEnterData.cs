namespace NL.Core.HotUpdate
{
    public static class UIHangarEnterData
    {
        /// <summary>
        /// Bag item ids the hangar shows: 100 gold, 102 energy (fuel), 103-105 the low, middle and
        /// high gems (the same ids BUIHangarUpPlaneTrudeMod writes out), and a role's chips at
        /// witRoleChipStart + role id (106 + id, as BUIHangarHeroStateCom reads them).
        /// </summary>
        public enum PublicItemType : int
        {
            witGold = 100,
            witEnergy = 102,
            witSightCommon = 103,
            witSightRare = 104,
            witSightEpic = 105,
            witRoleChipStart = 106,
        }
    }
}
