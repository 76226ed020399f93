/*
 * Holds the game's shared state in static fields and copies the player's story position, names and
 * avatar choices to PlayerPrefs so they survive restarts. SetStoryBook must run first: it builds
 * the StoryBook, runs the Parser reads, then restores the saved position and profile values or
 * writes defaults. Most other members dereference storyBook afterwards. Branch choices are
 * recorded per scene by SetNextScene as strings keyed by scene name, and GetNextScene and
 * GetStartScene later read those records to pick a scene index. Avatar options share one pair of
 * private helpers that store and read string ids, which StoryBook lookups turn into objects.
 */
using Common.Quest;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Blog
{
    public static class GlobalVariables
    {
        /// <summary>
        /// Root folder under Resources for every sprite and texture path built below; for example,
        /// GetSpriteByName("x", "UI") loads from "Blog/UI".
        /// </summary>
        public static string projectName = "Blog";
        /// <summary>
        /// In-memory flag only. ShowStartLanguage uses a PlayerPrefs key with the same name and
        /// never reads or writes this field.
        /// </summary>
        public static bool isAppStarted = false;
        public static bool isFirstSceneLoaded = false;
        /// <summary>
        /// Its empty value is the literal string "null", the same sentinel the sprite lookups check
        /// for, not a C# null.
        /// </summary>
        public static string actorToShow = "null";

        //change scene
        public static int isNextScene = 0;
        public static int isChoserAnima = 0;
        /// <summary>
        /// Set to "none" at the end of every SetStoryBook call, whatever the saved data holds.
        /// </summary>
        public static string strAnimActor;

        //edit character
        public static string strMyName;
        /// <summary>
        /// These string fields are the in-memory copies. Each setter below writes the matching
        /// PlayerPrefs key, and SetStoryBook reloads them at start.
        /// </summary>
        public static string strDogName;
        public static string strBlogName;
        public static string strMyChlothes;
        public static string strWeponBowOnMe;
        //unlock blog
        public static int newBlogId = 0;

        /// <summary>
        /// Must be assigned before AddQuestScore runs, because that method reads and changes it
        /// without a null check.
        /// </summary>
        public static Quest currentQuest;

        //storyBook
        public static StoryBook storyBook;

        //unlock all
        public static bool isUnlockAll = false;

        public static int semafor = 0;
        public static int semaforLimit = 1;


        /// <summary>
        /// Must be the first call that touches storyBook, since the other methods here dereference
        /// it. Calling it again replaces the StoryBook, so in-memory progress is dropped and
        /// reloaded from PlayerPrefs.
        /// </summary>
        public static void SetStoryBook()
        {
            storyBook = new StoryBook();
            Parser.ReadXMLBook();
            Parser.ReadEditorCharacter();

            //load current position
            if (PlayerPrefs.HasKey("currentScene"))
            {
                // Only the currentScene key gates the restore. The other four keys are read with
                // GetInt, which yields 0 for a missing key, so a partial save restores missing
                // fields as 0, including the answer index, which ResetStory would set to -1.
                storyBook.SetCurrentChapter(PlayerPrefs.GetInt("currentChapter"));
                int currentNumOfScene = PlayerPrefs.GetInt("currentScene");
                storyBook.SetCurrentScene(currentNumOfScene);
                currentNumOfScene = PlayerPrefs.GetInt("currentStoryItem");
                storyBook.SetCurrentStoryItem(currentNumOfScene);
                currentNumOfScene = PlayerPrefs.GetInt("currentAnswer");
                storyBook.SetCurrentAnswerIndex(currentNumOfScene);
                currentNumOfScene = PlayerPrefs.GetInt("currentLine");
                storyBook.SetCurrentLine(currentNumOfScene);
            }
            else
            {
                // On first run, ResetStory both moves the book to the start and writes all five
                // keys, so the next launch takes the restore branch above.
                ResetStory();
            }

            //load my name
            if (PlayerPrefs.HasKey("myname"))
            {
                strMyName = PlayerPrefs.GetString("myname");
                // CheckTestOnBtn is called only after strMyName is filled, both on this load path
                // and in SetMyName.
                HelpTest.CheckTestOnBtn();
            }
            else
            {
                // Defaults go through the setters so they are written to PlayerPrefs too; from
                // then on the HasKey branch is taken.
                SetMyName("Player");
            }

            if (PlayerPrefs.HasKey("dogname"))
            {
                strDogName = PlayerPrefs.GetString("dogname");
            }
            else
            {
                SetDogName("Lady Daredevil");
            }

            if (PlayerPrefs.HasKey("blogname"))
            {
                strBlogName = PlayerPrefs.GetString("blogname");
            }
            else
            {
                // The dog name and the blog name fall back to the same default string.
                SetBlogName("Lady Daredevil");
            }

            if (PlayerPrefs.HasKey("myclothes"))
            {
                strMyChlothes = PlayerPrefs.GetString("myclothes");
            }
            else
            {
                SetMyClothes("SchoolUniform");
            }

            // A saved value wins. Otherwise the default depends on whether the Finished_4 key
            // exists, which SetFinished("4") writes, so that case starts with "On" and all others
            // start with "Off".
            if (PlayerPrefs.HasKey("WeponBowOnMe"))
            {
                strWeponBowOnMe = PlayerPrefs.GetString("WeponBowOnMe");
            }
            else
            {
                if (PlayerPrefs.HasKey("Finished_4"))
                {
                    SetWeponBowOnMe("On");
                }
                else
                {
                    SetWeponBowOnMe("Off");
                }

            }

            // Runs on every load, after the saved data has been applied.
            strAnimActor = "none";
        }

        /// <summary>
        /// Returns an index into listChapter. It walks the chapters in order, stops before the
        /// first End or Lock chapter, and stops at, and includes, the first FreeToUnlock chapter.
        /// Example: states [other, other, FreeToUnlock, Lock] give 2. A list starting with Lock or
        /// End, and an empty list, both give 0.
        /// </summary>
        public static int GetLastUnlockSceneIndex()
        {
            int retValue = 0;
            for (int i = 0; i < storyBook.listChapter.Count; i++)
            {
                StoryChapter chapter = storyBook.listChapter[i];
                if (chapter.state == GlobalEnum.ChapterStatus.End || chapter.state == GlobalEnum.ChapterStatus.Lock)
                {
                    break;
                }
                retValue = i;
                if (chapter.state == GlobalEnum.ChapterStatus.FreeToUnlock)
                {
                    break;
                }
            }
            return retValue;
        }

        /// <summary>
        /// Sets chapter, scene, story item and line to 0 and the answer index to -1, the one field
        /// that does not reset to 0, then persists the same five values. A caller moving to another
        /// chapter must set it afterwards, as SetChapterStory does.
        /// </summary>
        public static void ResetStory()
        {
            storyBook.SetCurrentChapter(0);
            storyBook.SetCurrentScene(0);
            storyBook.SetCurrentStoryItem(0);
            storyBook.SetCurrentAnswerIndex(-1);
            storyBook.SetCurrentLine(0);

            PlayerPrefs.SetInt("currentChapter", 0);
            PlayerPrefs.SetInt("currentScene", 0);
            PlayerPrefs.SetInt("currentStoryItem", 0);
            PlayerPrefs.SetInt("currentAnswer", -1);
            PlayerPrefs.SetInt("currentLine", 0);
            // PlayerPrefs.Save writes the values out immediately rather than waiting for the
            // application to quit.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Writes the same five keys that SetStoryBook reads and ResetStory writes; renaming a key
        /// in one place needs the same change in the other two.
        /// </summary>
        public static void SaveCurrentProgress()
        {

            PlayerPrefs.SetInt("currentChapter", storyBook.GetCurrentNumOfChapter());
            PlayerPrefs.SetInt("currentScene", storyBook.GetCurrentNumOfScene());
            PlayerPrefs.SetInt("currentStoryItem", storyBook.GetCurrentNumOfStoryItem());
            PlayerPrefs.SetInt("currentAnswer", storyBook.GetCurrentAnswerIndex());
            PlayerPrefs.SetInt("currentLine", storyBook.GetCurrentNumOfLine());
            PlayerPrefs.Save();
            Debug.Log($"- {storyBook.GetCurrentNumOfChapter()}- {storyBook.GetCurrentNumOfScene()} - {storyBook.GetCurrentNumOfStoryItem()} - {storyBook.GetCurrentNumOfLine()}");
        }

        public static void SetChapterStory(int index)
        {
            if (storyBook.GetCurrentNumOfChapter() != index)
            {
                ResetStory();
                storyBook.SetCurrentChapter(index);
                // ResetStory saved chapter 0; this second save overwrites it with index.
                SaveCurrentProgress();
            }
        }

        /// <summary>
        /// Stored as the enum's integer value under ChapterStatus_&lt;index&gt;. GetChapterStatus
        /// returns that integer, not the enum.
        /// </summary>
        public static void SetChapterStatus(int index, GlobalEnum.ChapterStatus status)
        {
            PlayerPrefs.SetInt("ChapterStatus_" + index, (int)status);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Returns -1 when no status was ever stored for index, so callers can test for -1 to find
        /// an unset chapter.
        /// </summary>
        public static int GetChapterStatus(int index)
        {
            string key = "ChapterStatus_" + index;

            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetInt(key);
            }
            return -1;
        }

        /// <summary>
        /// Within this class only the key's presence is checked (SetStoryBook tests Finished_4);
        /// the stored value is always "End".
        /// </summary>
        public static void SetFinished(string chapNumber)
        {
            PlayerPrefs.SetString("Finished_" + chapNumber, "End");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Records the branch taken out of the current scene under NextScene_&lt;scene name&gt;.
        /// For example, "22a" while in scene_21 writes NextScene_scene_21 = "22a", and a later call
        /// for the same scene overwrites it. GetNextScene treats Check, Check1 and Check2 as
        /// markers and any other value as a scene-name suffix.
        /// </summary>
        public static void SetNextScene(string toScene)
        {
            StoryScene currentScene = storyBook.GetCurrentScene();

            PlayerPrefs.SetString("NextScene_" + currentScene.nameScene, toScene);

            PlayerPrefs.Save();
        }

        /// <summary>
        /// Picks the next scene index in the current chapter. With no record for the current scene
        /// it returns the current index plus one, so 4 gives 5. With a record, the three marker
        /// values defer to a choice recorded at an earlier scene; any other value is looked up by
        /// name.
        /// </summary>
        public static int GetNextScene()
        {
            int retValue = storyBook.GetCurrentNumOfScene();

            string currentScene = storyBook.GetCurrentScene().nameScene;

            if (PlayerPrefs.HasKey("NextScene_" + currentScene))
            {
                string nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                // With the Check marker, the result depends on which scene is current and on the
                // record of an earlier scene (scene_20, scene_21, scene_32 or scene_58). Each
                // combination maps to a fixed index in the current chapter.
                if (nameNextScene == "Check")
                {
                    // Example: in scene_24 with NextScene_scene_20 = "21b" this returns 5, and any
                    // other recorded value returns 4.
                    if (currentScene == "scene_24")
                    {
                        currentScene = "scene_20";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            if (nameNextScene == "21b")
                            {
                                return 5;
                            }
                            else
                            {
                                return 4;
                            }
                        }
                    }
                    else if (currentScene == "scene_27")
                    {
                        // scene_27, scene_32, scene_43 and scene_53 all consult the scene_21
                        // record but map it to different indices: scene_27 gives 5 for "22a" and 6
                        // otherwise, while scene_53 gives 14 and 15.
                        currentScene = "scene_21";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            if (nameNextScene == "22a")
                            {
                                return 5;
                            }
                            else
                            {
                                return 6;
                            }
                        }
                    }
                    else if (currentScene == "scene_32")
                    {
                        currentScene = "scene_21";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            if (nameNextScene == "22a")
                            {
                                return 4;
                            }
                            else
                            {
                                return 5;
                            }
                        }
                    }
                    else if (currentScene == "scene_43")
                    {
                        currentScene = "scene_21";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            if (nameNextScene == "22a")
                            {
                                return 1;
                            }
                            else
                            {
                                return 2;
                            }
                        }
                    }
                    else if (currentScene == "scene_53")
                    {
                        currentScene = "scene_21";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            if (nameNextScene == "22a")
                            {
                                return 14;
                            }
                            else
                            {
                                return 15;
                            }
                        }
                    }
                    else if (currentScene == "scene_55")
                    {
                        // scene_55 consults the scene_32 record instead: "33b" gives 2 and any
                        // other value gives 1.
                        currentScene = "scene_32";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            if (nameNextScene == "33b")
                            {//33b 33a
                                return 2;
                            }
                            else
                            {
                                return 1;
                            }
                        }
                    }
                    else if (currentScene == "scene_63")
                    {
                        currentScene = "scene_58";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            // scene_58 has three recorded outcomes. Each of scene_63, scene_71,
                            // scene_73 and scene_75 maps 59a, 59b and 59c to three consecutive
                            // indices; scene_63 gives 7, 8 and 9.
                            if (nameNextScene == "59a")
                            {
                                return 7;
                            }
                            else if (nameNextScene == "59b")
                            {
                                return 8;
                            }
                            else if (nameNextScene == "59c")
                            {
                                return 9;
                            }
                        }
                    }
                    else if (currentScene == "scene_71")
                    {
                        currentScene = "scene_58";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            if (nameNextScene == "59a")
                            {
                                return 13;
                            }
                            else if (nameNextScene == "59b")
                            {
                                return 14;
                            }
                            else if (nameNextScene == "59c")
                            {
                                return 15;
                            }
                        }
                    }
                    else if (currentScene == "scene_73")
                    {
                        currentScene = "scene_58";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            if (nameNextScene == "59a")
                            {
                                return 17;
                            }
                            else if (nameNextScene == "59b")
                            {
                                return 18;
                            }
                            else if (nameNextScene == "59c")
                            {
                                return 19;
                            }
                        }
                    }
                    else if (currentScene == "scene_75")
                    {
                        currentScene = "scene_58";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                            if (nameNextScene == "59a")
                            {
                                return 21;
                            }
                            else if (nameNextScene == "59b")
                            {
                                return 22;
                            }
                            else if (nameNextScene == "59c")
                            {
                                return 23;
                            }
                        }
                    }

                }
                else if (nameNextScene == "Check1")
                {
                    // Check1 and Check2 both read the scene_21 record but map it differently:
                    // Check1 gives 5 for "22a" and 7 for "22b", while Check2 gives 6 and 8.
                    currentScene = "scene_21";
                    if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                    {
                        nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                        if (nameNextScene == "22a")
                        {//scene_21 = 22a 
                            return 5;
                        }
                        else if (nameNextScene == "22b")
                        {
                            return 7;
                        }
                    }
                }
                else if (nameNextScene == "Check2")
                {
                    currentScene = "scene_21";
                    if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                    {
                        nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                        if (nameNextScene == "22a")
                        {//scene_21 = 22a 
                            return 6;
                        }
                        else if (nameNextScene == "22b")
                        {
                            return 8;
                        }
                    }
                }

                // Plain record: the result is the position of the scene named "scene_" + record in
                // the current chapter's list. Example: record "22b" with names [scene_20,
                // scene_21, scene_22a, scene_22b] gives 3. If names repeat, the first match wins.
                int counter = 0;
                foreach (StoryScene item in storyBook.GetCurrentChapter().listStoryScene)
                {
                    if (item.nameScene == "scene_" + nameNextScene)
                    {
                        return counter;
                    }
                    counter++;
                }
                // No match returns Count, one past the last valid index, so callers that index
                // listStoryScene with the result need to range-check it.
                return storyBook.GetCurrentChapter().listStoryScene.Count;
            }

            // Reached only when the current scene has no NextScene record at all.
            retValue += 1;
            return retValue;
        }

        /// <summary>
        /// Chooses the starting scene index of the current chapter, keyed by the chapter's name
        /// string, from choices recorded in earlier chapters. Chapter "4" starts at 1 if scene_15
        /// recorded "16b". Chapters "5", "6" and "7" start at 1 if scene_21 recorded "22b".
        /// </summary>
        public static int GetStartScene()
        {
            if (GlobalVariables.storyBook.GetCurrentChapter().name == "4")
            {
                string currentScene = "scene_15";
                if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                {
                    string nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                    if (nameNextScene == "16b")
                    {
                        return 1;
                    }
                }
            }
            else if (GlobalVariables.storyBook.GetCurrentChapter().name == "5" ||
                GlobalVariables.storyBook.GetCurrentChapter().name == "6" ||
                GlobalVariables.storyBook.GetCurrentChapter().name == "7")
            {
                string currentScene = "scene_21";
                if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                {
                    string nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                    if (nameNextScene == "22b")
                    {
                        return 1;
                    }
                }
            }
            else if (GlobalVariables.storyBook.GetCurrentChapter().name == "9")
            {
                // Chapter "9" reads two records. The scene_21 choice decides whether scene_47a or
                // scene_47b is consulted next; that record equal to "48" gives 0, and any other
                // value gives 1 through 47a or 2 through 47b. Example: "22b", then
                // NextScene_scene_47b = "x", gives 2.
                string currentScene = "scene_21";
                if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                {
                    string nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);

                    if (nameNextScene == "22a")
                    {
                        currentScene = "scene_47a";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);
                            if (nameNextScene == "48")
                            {
                                return 0;
                            }
                            return 1;
                        }
                    }
                    else if (nameNextScene == "22b")
                    {
                        currentScene = "scene_47b";
                        if (PlayerPrefs.HasKey("NextScene_" + currentScene))
                        {
                            nameNextScene = PlayerPrefs.GetString("NextScene_" + currentScene);
                            if (nameNextScene == "48")
                            {
                                return 0;
                            }
                            return 2;
                        }
                    }
                }
            }
            // Any chapter name not handled above, any missing record, and any other recorded value
            // fall back to index 0.
            return 0;
        }

        /// <summary>
        /// Stores the chosen title under Blog_&lt;blogId&gt; and sets newBlogId, then fires the
        /// click of the ButtonBlog button. The click listeners run synchronously inside this call
        /// and find newBlogId already set.
        /// </summary>
        public static void SetNewBlog(int blogId, int chosenTitle)
        {
            PlayerPrefs.SetInt("Blog_" + blogId, chosenTitle);

            newBlogId = blogId;
            // GameObject.Find returns only active objects and yields null otherwise, so this needs
            // an active object named ButtonBlog with a Button component in the loaded scene.
            GameObject.Find("ButtonBlog").GetComponent<Button>().onClick.Invoke();
        }

        //editCharacter
        public static void SetAvatartHairType(string idHairType)
        {
            // Each avatar option has the same members: a setter that saves an id string, a Key
            // getter that returns the saved id, and usually a resolver that passes the id to the
            // matching StoryBook lookup. The literal keys mix the spellings Avatart and Avatar
            // independently of the method names; for example, SetAvatarShadeColor writes
            // AvatartShadeColor. A setter and its getter must keep the identical literal, or saved
            // choices stop being found.
            SetAvatartParameter(idHairType, "AvatartHairType");
        }
        public static string GetAvatartHairTypeKey()
        {
            // A first read of an option that was never set stores "0", so a fresh profile resolves
            // every option from id "0".
            return GetAvatarParameter("AvatartHairType");
        }
        public static HairType GetAvatartHairType()
        {
            return storyBook.GetHairType(GetAvatartHairTypeKey());
        }

        public static void SetAvatartHairColor(string idHairColor)
        {
            SetAvatartParameter(idHairColor, "AvatartHairColor");
        }
        public static string GetAvatartHairColorKey()
        {
            return GetAvatarParameter("AvatartHairColor");
        }
        public static MyColor GetAvatartHairColor()
        {
            return storyBook.GetHairColor(GetAvatartHairColorKey());
        }

        public static void SetAvatartHairColor2(string idHairColor)
        {
            SetAvatartParameter(idHairColor, "AvatartHairColor2");
        }
        public static string GetAvatartHairColorKey2()
        {
            return GetAvatarParameter("AvatartHairColor2");
        }
        public static MyColor GetAvatartHairColor2()
        {
            return storyBook.GetHairColor2(GetAvatartHairColorKey2());
        }

        public static void SetAvatartEyeColor(string idEyeColor)
        {
            SetAvatartParameter(idEyeColor, "AvatartEyeColor");
        }
        public static string GetAvatartEyeColorKey()
        {
            return GetAvatarParameter("AvatartEyeColor");
        }
        public static MyColor GetAvatartEyeColor()
        {
            return storyBook.GetEyeColor(GetAvatartEyeColorKey());
        }

        public static void SetAvatarEyebrowColor(string idEyebrowColor)
        {
            SetAvatartParameter(idEyebrowColor, "AvatarEyebrowColor");
        }
        public static string GetAvatarEyebrowColorKey()
        {
            return GetAvatarParameter("AvatarEyebrowColor");
        }
        public static MyColor GetAvatarEyebrowColor()
        {
            return storyBook.GetEyebrowColor(GetAvatarEyebrowColorKey());
        }

        public static void SetAvatarEyeColor2(string idEyeColor)
        {
            SetAvatartParameter(idEyeColor, "AvatarEyeColor2");
        }
        public static string GetAvatarEyeColorKey2()
        {
            return GetAvatarParameter("AvatarEyeColor2");
        }
        public static MyColor GetAvatarEyeColor2()
        {
            return storyBook.GetEyeColor2(GetAvatarEyeColorKey2());
        }

        public static void SetAvatarShadeColor(string idShadeColor)
        {
            SetAvatartParameter(idShadeColor, "AvatartShadeColor");
        }
        public static string GetAvatarShadeColorKey()
        {
            return GetAvatarParameter("AvatartShadeColor");
        }
        public static MyColor GetAvatarShadeColor()
        {
            return storyBook.GetShadeColor(GetAvatarShadeColorKey());
        }

        public static void SetAvatarClothesColor(string idShadeColor)
        {
            SetAvatartParameter(idShadeColor, "AvatarClothesColor");
        }
		public static string GetAvatarClothesColorKey()
		{
            return GetAvatarParameter("AvatarClothesColor");
        }
        public static MyColor GetAvatarClothesColor()
        {
            return storyBook.GetClothesColor(GetAvatarClothesColorKey());
        }

        public static void SetAvatartSkinColor(string idSkinColor)
        {
            SetAvatartParameter(idSkinColor, "AvatartSkinColor");
        }
        public static string GetAvatartSkinColorKey()
        {
            return GetAvatarParameter("AvatartSkinColor");
        }
        public static MyColor GetAvatartSkinColor()
        {
            return storyBook.GetSkinColor(GetAvatartSkinColorKey());
        }

        public static void SetAvatartLipsColor(string idLipsColor)
        {
            SetAvatartParameter(idLipsColor, "AvatartLipsColor");
        }
        public static string GetAvatartLipsColorKey()
        {
            return GetAvatarParameter("AvatartLipsColor");
        }
        public static MyColor GetAvatartLipsColor()
        {
            return storyBook.GetLipsColor(GetAvatartLipsColorKey());
        }

        public static void SetAvatartClothesType(string idClothesType)
        {
            SetAvatartParameter(idClothesType, "AvatartClothesType");
        }
        public static string GetAvatartClothesTypeKey()
        {
            return GetAvatarParameter("AvatartClothesType");
        }
        public static ClothesType GetAvatartClothesType()
        {
            return storyBook.GetClothesType(GetAvatartClothesTypeKey());
        }

        public static void SetAvatarEarringType(string idEarringType)
        {
            SetAvatartParameter(idEarringType, "AvatarEarringType");
        }
        public static string GetAvatarEarringTypeKey()
        {
            return GetAvatarParameter("AvatarEarringType");
        }
        public static EarringType GetAvatarEarringType()
        {
            return storyBook.GetAvatarEarringType(GetAvatarEarringTypeKey());
        }


        /// <summary>
        /// Glasses and necklace expose only the raw id string, with no StoryBook resolver alongside
        /// them.
        /// </summary>
        public static void SetAvatarGlassesType(string idGlassesType)
        {
            SetAvatartParameter(idGlassesType, "AvatarGlassesType");
        }
        public static string GetAvatarGlassesTypeKey()
        {
            return GetAvatarParameter("AvatarGlassesType");
        }

        public static void SetAvatarNecklaceType(string idNecklaceType)
        {
            SetAvatartParameter(idNecklaceType, "AvatarNecklaceType");
        }
        public static string GetAvatarNecklaceTypeKey()
        {
            return GetAvatarParameter("AvatarNecklaceType");
        }

        public static void SetAvatartHairAccessories(string idAccessories)
        {
            SetAvatartParameter(idAccessories, "AvatartHairAccessories");

        }
        public static string GetAvatartHairAccessoriesKey()
        {
            return GetAvatarParameter("AvatartHairAccessories");

        }
        public static HairAccessories GetAvatartHairAccessories()
        {
            return storyBook.GetHairAccessories(GetAvatartHairAccessoriesKey());
        }

        /// <summary>
        /// idKey is the stored value and param is the PlayerPrefs key. Each change is saved
        /// immediately.
        /// </summary>
        private static void SetAvatartParameter(string idKey, string param)
        {
            PlayerPrefs.SetString(param, idKey);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Has a side effect on a missing key: it writes "0" and saves, so later HasKey checks on
        /// that key find it set.
        /// </summary>
        private static string GetAvatarParameter(string param)
        {
            if (PlayerPrefs.HasKey(param))
            {
                return PlayerPrefs.GetString(param);
            }
            SetAvatartParameter("0", param);
            return "0";
        }


        /// <summary>
        /// Looks for the actor's expression sprite among all sprites under
        /// Blog/Texture/&lt;actor.texture&gt;. The expected name is the actor name with every
        /// "_Phone" removed, then '_' and nameEmo, so "Hero_Phone" with "Smile" matches
        /// "Hero_Smile". A nameEmo of "null" skips the search.
        /// </summary>
        public static Sprite GetSpriteEmotion(string nameEmo, ActorData actor)
        {
            if (nameEmo != "null")
            {
                Sprite[] actors = Resources.LoadAll<Sprite>(projectName + "/Texture/" + actor.texture);
                foreach (var item in actors)
                {
                    if (item.name == actor.name.Replace("_Phone", string.Empty) + '_' + nameEmo)
                    {
                        return item;
                    }
                }
            }
            // A miss returns null; the log is skipped only for the actors named Narator and
            // Narator_Clock.
            if (actor.name != "Narator" && actor.name != "Narator_Clock")
            {
                Debug.Log($"ERROR: Ne postoji Emo sa imenom: {actor.name}_{nameEmo} u tex {actor.texture}");
            }
            return null;
        }

        /// <summary>
        /// Loads every sprite at Blog/&lt;pathTexture&gt; and returns the first one whose name
        /// matches exactly. A name of "null", or no match, logs an error and returns null.
        /// </summary>
        public static Sprite GetSpriteByName(string name, string pathTexture)
        {
            if (name != "null")
            {
                Sprite[] sprites = Resources.LoadAll<Sprite>(projectName + '/' + pathTexture);
                foreach (var item in sprites)
                {
                    if (item.name == name)
                    {
                        return item;
                    }
                }
            }
            UnityEngine.Debug.LogError($"Ne postoji Sprite sa imenom: {name} , u tex : {pathTexture}");
            return null;
        }

        /// <summary>
        /// Same lookup over an array the caller already loaded, so no Resources.LoadAll runs per
        /// call; the first matching name wins.
        /// </summary>
        public static Sprite GetSpriteFromSpriteArray(Sprite[] sprites, string name)
        {
            if (name != "null")
            {
                foreach (var item in sprites)
                {
                    if (item.name == name)
                    {
                        return item;
                    }
                }
            }
            UnityEngine.Debug.LogError($"Ne postoji Sprite sa imenom: {name} , u zadatoj sliti");
            return null;
        }


        /// <summary>
        /// Returns true only on the first call for this device's saved prefs and false after that,
        /// because it writes the isAppStarted key before returning true.
        /// </summary>
        public static bool ShowStartLanguage()
        {
            if (PlayerPrefs.HasKey("isAppStarted"))
            {
                return false;
            }
            else
            {
                PlayerPrefs.SetInt("isAppStarted", 1);
                PlayerPrefs.Save();
                return true;
            }
        }

        /// <summary>
        /// An empty name is rejected with a logged error and leaves both the field and the saved
        /// value unchanged. Any other value is stored and saved, then CheckTestOnBtn is called.
        /// </summary>
        public static void SetMyName(string name)
        {
            if (name != string.Empty)
            {
                strMyName = name;
                PlayerPrefs.SetString("myname", name);
                PlayerPrefs.Save();
                HelpTest.CheckTestOnBtn();
            }
            else
            {
                UnityEngine.Debug.LogError("Invalid Format - prazan string");
            }

        }

        public static void SetDogName(string name)
        {
            if (name != string.Empty)
            {
                strDogName = name;
                PlayerPrefs.SetString("dogname", name);
                PlayerPrefs.Save();
            }
            else
            {
                UnityEngine.Debug.LogError("Invalid Format - prazan string");
            }
        }

        public static void SetBlogName(string name)
        {
            if (name != string.Empty)
            {
                strBlogName = name;
                PlayerPrefs.SetString("blogname", name);
            }
            else
            {
                UnityEngine.Debug.LogError("Invalid Format - prazan string");
            }
        }

        public static void SetMyClothes(string clothes)
        {
            if (clothes != string.Empty)
            {
                strMyChlothes = clothes;
                PlayerPrefs.SetString("myclothes", clothes);
                PlayerPrefs.Save();
            }
            else
            {
                UnityEngine.Debug.LogError("Invalid Format - prazan string");
            }
        }

        /// <summary>
        /// The values written in this class are "On" and "Off", but the setter accepts any
        /// non-empty string.
        /// </summary>
        public static void SetWeponBowOnMe(string active)
        {
            if (active != string.Empty)
            {
                strWeponBowOnMe = active;
                PlayerPrefs.SetString("WeponBowOnMe", strWeponBowOnMe);
                PlayerPrefs.Save();
            }
            else
            {
                UnityEngine.Debug.LogError("Invalid Format - prazan string");
            }
        }
        /// <summary>
        /// Adds one to progress only while it is below goal, in both the QuestProgress pref and
        /// currentQuest, keeping the two in step. Example: goal 3 and progress 2 becomes 3, and
        /// further calls do nothing.
        /// </summary>
        public static void AddQuestScore()
        {
            if (currentQuest.currentProgress < currentQuest.goal)
            {
                PlayerPrefs.SetInt("QuestProgress", PlayerPrefs.GetInt("QuestProgress") + 1);
                currentQuest.currentProgress += 1;
            }
        }

        /// <summary>
        /// Adds two dates field by field. Years add directly, and because month and day are
        /// one-based, one is subtracted from each sum before it is added to January 1. Example:
        /// 2000-03-15 10:20:30 plus 0001-02-03 01:00:00 gives 2001-05-18 11:20:30. Milliseconds are
        /// dropped, and a year sum above 9999 makes the DateTime constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime DateAdd(DateTime d1, DateTime d2)
        {
            return new DateTime(d1.Year + d2.Year, 1, 1).AddMonths(d1.Month + d2.Month - 1).AddDays(d1.Day + d2.Day - 1).AddHours(d1.Hour + d2.Hour).AddMinutes(d1.Minute + d2.Minute).AddSeconds(d1.Second + d2.Second);
        }

        /// <summary>
        /// Moves up to three leading '.' or '!' characters, one at a time, from the front to the
        /// end of resultStr. Example: "..Hi" becomes ".Hi." and then "Hi..", and the loop stops at
        /// 'H'. The i == 3 cap also ends the loop for an all-punctuation string such as "!", which
        /// would otherwise rotate forever.
        /// </summary>
        public static void SetTackaForArabian(ref string resultStr)
        {
            // The length check keeps resultStr[0] from throwing on an empty string.
            if (resultStr.Length > 0)
            {
                for (int i = 0; resultStr[0] == '.' || resultStr[0] == '!'; i++)
                {
                    if (i == 3)
                    {
                        break;
                    }
                    resultStr = resultStr + resultStr[0];
                    resultStr = resultStr.Remove(0, 1);
                }
            }
        }

        /// <summary>
        /// Loads from Blog/Textures/&lt;texName&gt;. Resources.Load returns null when nothing is
        /// there, and the as cast gives null when the asset is not a Texture2D, so callers must
        /// handle null.
        /// </summary>
        public static Texture2D GetTexture2D(string texName)
        {
            Texture2D texture = Resources.Load(projectName + "/Textures/" + texName) as Texture2D;
            return texture;
        }
    }
}
