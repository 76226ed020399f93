/*
 * Defines enums for story actors, emotions, story item kinds, chapter states and hair styles, plus
 * a helper that turns a member name into its position in an enum.
 */
using UnityEngine;

namespace Blog
{
    public static class GlobalEnum
    {

        /// <summary>
        /// No member sets a value, so each equals its declaration index, which is what GetEnumType
        /// returns.
        /// </summary>
        public enum ActorEmotion
        {
            Neutral,//0
            Smile,
            Laugh,
            Joy,
            Kawaii,
            Silly,//5
            Shocked,
            Pissed,
            Sad,
            Cry,
            Spoiled,//10
            Determined,
            Angry,
            Surprise,
            Shy,
            Fear,//15
            Relief,
            Dance,
            Contempt,
            Upset,
            Confused,//20
            Pose1,
            Pose2,
            Pose3,
            Pose4,
            PoseHappy,//25
            PoseSad
        }


        public enum ActorType
        {
            Narator,
            Me,
            Other
        }


        public enum StoryItemType
        {
            Narator,
            StoryLine,
            Choices,
            Response,
            ChoicesQuest,
            TheEnd
        }

        public enum ChapterStatus
        {
            Unlock,
            FreeToUnlock,
            Lock,
            End,
            Promotion
        }

        public enum HairType
        {
            Straight,
            Braid,
            Curls,
            Ponytail,
            Loose
        }

        /// <summary>
        /// Compares names exactly and case-sensitively, in declaration order; for example, "Laugh"
        /// with ActorEmotion returns 2.
        /// </summary>
        public static int GetEnumType(string type, System.Type enumType)
        {
            string[] names = System.Enum.GetNames(enumType);
            int retValue = 0;
            foreach (var item in names)
            {
                if (item == type)
                {
                    return retValue;
                }
                ++retValue;
            }
            // With no match, the count of names is returned, for example 6 for StoryItemType,
            // which is one past the last index.
            Debug.LogError($"GetEnumType : _{type}_");
            return retValue;
        }

    }
}
