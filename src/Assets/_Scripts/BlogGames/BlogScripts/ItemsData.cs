/*
 * Plain data holder that lists, for each wardrobe category, the integer ids of unlocked items. The
 * lists start null until something assigns them, and no code here validates them.
 */
using System.Collections.Generic;

namespace Blog
{
    public class ItemsData
    {
        public List<int> unlockedSkins;
        public List<int> unlockedHairs;
        public List<int> unlockedLips;
        public List<int> unlockedBrows;
        public List<int> unlockedShades;
        public List<int> unlockedDresses;
        public List<int> unlockedTops;
        public List<int> unlockedBottoms;
        public List<int> unlockedJackets;
        public List<int> unlockedScarfs;
        public List<int> unlockedEarrings;
        public List<int> unlockedGlasses;
        public List<int> unlockedNecklaces;
               
    }
}
