namespace Common.Quest
{
    public class Quest
    {
        public string title;
        public string description;
        public int goal;
        public int reward;
        public int currentProgress;
        public bool claimed;
        public QuestType type;

        // tip iz Quests.xml <type>
        public void SetQuestType(int i)
        {
            type = (QuestType)i;
        }
    }
}

// van namespace-a jer ga EditorChapterManager (Blog) koristi bez using Common.Quest
public enum QuestType
{
    OutfitChange
}
