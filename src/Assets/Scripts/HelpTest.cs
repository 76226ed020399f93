/*
 * Test and debug helpers for the story game. The static methods reset PlayerPrefs, take
 * screenshots, walk a GameObject tree for UI and spring-bone components, and copy action markup to
 * the system clipboard. The instance methods drive a main-menu test panel. A static chapter index
 * selects a chapter, the panel's numbered buttons list its scenes and story items, and clicking
 * one writes the start position to GlobalVariables.storyBook and to PlayerPrefs.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityChan;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Blog
{
    public class HelpTest : MonoBehaviour
    {
        /// <summary>
        /// -1 means not set yet. Start turns it into the last chapter. Being static, it keeps its
        /// value when the scene reloads.
        /// </summary>
        private static int chapNum = -1;
        public int experience; 
        TextMeshProUGUI chapBtn;

        static public void ResetPlayerPrefs()
        {
            Debug.Log("ResetPlayerPrefs");
            // Deletes every stored key, including progress and unlock flags.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }

        static public void UnlockAll()
        {
            Debug.Log("!!!Unlock All!!!");
        }

        static public void DailyRewardAllFinished()
        {
            Debug.Log("!!! DailyRewardsAll !!!");
        }

        static public void SaveScreenShoot()
        {
            string screenshoot_path = Application.dataPath + "/DataSave";
            if (!Directory.Exists(screenshoot_path))
            {
                Directory.CreateDirectory(screenshoot_path);
            }

            // Parts are not zero-padded, so month 3 and second 5 are written as "_3" and "_5". Two
            // captures within the same second get the same name.
            string path = Application.dataPath + "/DataSave/" + "scr_" + System.DateTime.Now.Year + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Day + "_" + System.DateTime.Now.Hour + "_" + System.DateTime.Now.Minute + "_" + System.DateTime.Now.Second + ".png";
            ScreenCapture.CaptureScreenshot(path);
            Debug.Log("--- TakeScreenShot : " + path);

        }

        /// <summary>
        /// Depth-first over every descendant, but not the root itself. Each child with a Button,
        /// Slider, ScrollRect or Scrollbar gets a ScrollBarDisableRotOfModel.
        /// </summary>
        static public void AddScirptToGuiELements(GameObject root)
        {

            foreach (Transform child in root.transform)
            {
                GameObject childGo = child.gameObject;
                if (childGo.transform.GetComponent<Button>() != null
                || childGo.transform.GetComponent<Slider>() != null
                || childGo.transform.GetComponent<ScrollRect>() != null
                || childGo.transform.GetComponent<Scrollbar>() != null
                )
                {
                    childGo.AddComponent<ScrollBarDisableRotOfModel>();
                }

                AddScirptToGuiELements(childGo);
            }
        }
        /// <summary>
        /// Depth-first search that returns the first descendant whose SkinnedMeshRenderer bounds
        /// have a NaN centre X, or null if none does. Only X is checked, and the root is skipped.
        /// </summary>
        static public GameObject CheckInfinityError(GameObject root)
        {

            foreach (Transform child in root.transform)
            {
                GameObject childGo = child.gameObject;

                if (childGo.GetComponent<SkinnedMeshRenderer>() != null)
                {
                    SkinnedMeshRenderer skinMesh = childGo.GetComponent<SkinnedMeshRenderer>();
                    if (float.IsNaN(skinMesh.bounds.center.x))
                    {
                        return childGo.gameObject;
                    }

                }


                GameObject retVal = CheckInfinityError(childGo);
                if (retVal != null)
                {
                    return retVal;
                }
            }
            return null;

        }

        /// <summary>
        /// Returns the first descendant whose SpringManager has a null actorPosition, searching
        /// depth-first, or null if none does.
        /// </summary>
        static public GameObject CheckSpringManager(GameObject root)
        {

            foreach (Transform child in root.transform)
            {
                GameObject childGo = child.gameObject;
                if (childGo.GetComponent<SpringManager>() != null)
                {
                    SpringManager comp = childGo.GetComponent<SpringManager>();
                    if (comp.actorPosition == null)
                    {
                        return childGo.gameObject;
                    }

                }

                GameObject retVal = CheckSpringManager(childGo);
                if (retVal != null)
                {
                    return retVal;
                }
            }
            return null;

        }

        /// <summary>
        /// DestroyImmediate removes the components at once, so the recursion below no longer sees
        /// them. Each call removes one SpringBone and one SpringManager per descendant.
        /// </summary>
        static public void DeleteSpringManager(GameObject root)
        {

            foreach (Transform child in root.transform)
            {
                GameObject childGo = child.gameObject;

                if (childGo.GetComponent<SpringBone>() != null)
                {
                    SpringBone comp = childGo.GetComponent<SpringBone>();
                    GameObject.DestroyImmediate(comp);

                }

                if (childGo.GetComponent<SpringManager>() != null)
                {
                    SpringManager comp = childGo.GetComponent<SpringManager>();
                    GameObject.DestroyImmediate(comp);


                }

                DeleteSpringManager(childGo);


            }
        }


        /// <summary>
        /// Flips the sign of stiffnessForce on every SpringBone below root, so calling it twice
        /// restores the values.
        /// </summary>
        static public void ChangeStiffnessForce(Transform root)
        {

            foreach (Transform child in root)
            {
                SpringBone comp = child.GetComponent<SpringBone>();
                if (comp != null)
                {
                    comp.stiffnessForce *= -1;
                }
                ChangeStiffnessForce(child);

            }


        }


        public void SetNextSceneParam(GameObject btnSceneIndex)
        {
            int index = int.Parse(btnSceneIndex.name);

            GlobalVariables.storyBook.SetCurrentChapter(chapNum);
            GlobalVariables.storyBook.SetCurrentScene(index);
            GlobalVariables.storyBook.SetCurrentStoryItem(0);
            GlobalVariables.storyBook.SetCurrentAnswerIndex(-1);
            GlobalVariables.storyBook.SetCurrentLine(0);

            PlayerPrefs.SetInt("currentChapter", chapNum);
            PlayerPrefs.SetInt("currentScene", index);
            PlayerPrefs.SetInt("currentStoryItem", 0);
            PlayerPrefs.SetInt("currentAnswer", -1);
            PlayerPrefs.SetInt("currentLine", 0);
            PlayerPrefs.Save();

            RefereshTestStoryItemBtn(index);

        }

        /// <summary>
        /// Same reset as SetNextSceneParam, but fixed to chapter 0 and with no button refresh.
        /// </summary>
        public void SetNextSceneIndex(int index)
        {
            GlobalVariables.storyBook.SetCurrentChapter(0);
            GlobalVariables.storyBook.SetCurrentScene(index);
            GlobalVariables.storyBook.SetCurrentStoryItem(0);
            GlobalVariables.storyBook.SetCurrentAnswerIndex(-1);
            GlobalVariables.storyBook.SetCurrentLine(0);

            PlayerPrefs.SetInt("currentChapter", 0);
            PlayerPrefs.SetInt("currentScene", index);
            PlayerPrefs.SetInt("currentStoryItem", 0);
            PlayerPrefs.SetInt("currentAnswer", -1);
            PlayerPrefs.SetInt("currentLine", 0);
            PlayerPrefs.Save();
           
        }



        /// <summary>
        /// Changes only the story item. The chapter, scene and line are left as they are.
        /// </summary>
        public void SetNextStoryItemIndex(GameObject btnSceneIndex)
        {
            int index = int.Parse(btnSceneIndex.name);

            GlobalVariables.storyBook.SetCurrentStoryItem(index);

            PlayerPrefs.SetInt("currentStoryItem", index);

        }

        public void SetChapNum()
        {
            // Wraps forward. With 5 chapters and chapNum 4, it becomes 5 % 5 = 0, shown as
            // "Chapter 1".
            chapNum = (++chapNum) % GlobalVariables.storyBook.numberOfStoryChapter;

            chapBtn.text = "Chapter " + (chapNum + 1).ToString();

            RefereshTestBtnName();
        }

        public void ReverseChapNum()
        {
            // In C#, % keeps the sign of the left side. With 5 chapters and chapNum 0, the result
            // is -1 % 5 = -1, and the check below adds 5 to get 4.
            chapNum = (--chapNum) % GlobalVariables.storyBook.numberOfStoryChapter;


            if (chapNum < 0)
            {
                chapNum += GlobalVariables.storyBook.numberOfStoryChapter;

            }

            chapBtn.text = "Chapter " + (chapNum + 1).ToString();

            RefereshTestBtnName();
        }
        void Start()
        {
            // The first visit to the menu starts on the last chapter.
            if (chapNum == -1)
            {
                chapNum = GlobalVariables.storyBook.numberOfStoryChapter - 1;
            }

            // chapBtn is only set in the MainMenu scene, so SetChapNum and ReverseChapNum need
            // that scene.
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                chapBtn = GameObject.Find("Canvas/MainMenu/TestChapter/Text").GetComponent<TextMeshProUGUI>();
                chapBtn.text = "Chapter " + (chapNum + 1).ToString();
                RefereshTestBtnName();
                CheckTestOnBtn();
            }


        }

        /// <summary>
        /// Test buttons are children named "0", "1" and so on. Buttons past the chapter's scene
        /// count are hidden, and the others are labelled and have their click listeners set.
        /// </summary>
        void RefereshTestBtnName()
        {

            Transform trans = GameObject.Find("Canvas/MainMenu/TestCoshka").transform;



            StoryChapter chapter = GlobalVariables.storyBook.listChapter[chapNum];


            for (int i = 0; i < trans.childCount; i++)
            {
                if(i >= chapter.listStoryScene.Count)
                {
                    trans.Find(i.ToString()).gameObject.SetActive(false);
                }
                else
                {
                    // The label drops the first six characters of the scene name, so names shorter
                    // than six characters throw. The same trimmed name is the cache key in
                    // isShowStoryItem.
                    string name = chapter.listStoryScene[i].nameScene.Substring(6);
                    trans.Find(i.ToString()).gameObject.SetActive(true);
                    trans.Find(i.ToString()).GetChild(0).GetComponent<TextMeshProUGUI>().text = name;

                    // Parsed before isShowStoryItem, so the cached item count is whatever
                    // Parser.storyItemNum holds after this scene is read.
                    Parser.ReadXMLScene(chapter.listStoryScene[i]);
                    var button = trans.Find(i.ToString()).GetComponent<Button>();


                    if (isShowStoryItem(name))
                    {
                        // Persistent listeners 1 to 3 are switched by index, so the button's
                        // listener order in the inspector has to match.
                        button.onClick.SetPersistentListenerState(1, UnityEventCallState.Off);
                        button.onClick.SetPersistentListenerState(2, UnityEventCallState.Off);
                        button.onClick.SetPersistentListenerState(3, UnityEventCallState.RuntimeOnly);

                    }
                    else
                    {
                        button.onClick.SetPersistentListenerState(1, UnityEventCallState.RuntimeOnly);
                        button.onClick.SetPersistentListenerState(2, UnityEventCallState.RuntimeOnly);
                        button.onClick.SetPersistentListenerState(3, UnityEventCallState.Off);
                    }
                }
            }
        }

        /// <summary>
        /// Returns quietly when the menu is missing. Otherwise TestON is shown only when the
        /// player's name contains "Testeric".
        /// </summary>
        static public void CheckTestOnBtn()
        {
            GameObject mainMenu = GameObject.Find("Canvas/MainMenu");
            if (mainMenu == null)
                return;
            if (GlobalVariables.strMyName.Contains("Testeric"))
            {
                mainMenu.transform.Find("TestON").gameObject.SetActive(true);
            }
            else
            {
                mainMenu.transform.Find("TestON").gameObject.SetActive(false);
            }
        }

       
        /// <summary>
        /// Caches Parser.storyItemNum per trimmed scene name. Only the first call for a name stores
        /// a count, and later calls reuse it even after the parser reads another scene.
        /// </summary>
        Dictionary<string, int> dicsShowStoryItem;
        public bool isShowStoryItem(string sceneName)
        {
            if (dicsShowStoryItem == null)
            {
                dicsShowStoryItem = new Dictionary<string, int>();
            }

            if (!dicsShowStoryItem.ContainsKey(sceneName))
                dicsShowStoryItem.Add(sceneName, Parser.storyItemNum);


            return dicsShowStoryItem.ContainsKey(sceneName);
        }

        /// <summary>
        /// Uses the static chapNum, so the scene index has to exist in the current chapter.
        /// </summary>
        private void RefereshTestStoryItemBtn(int sceneNum)
        {
            Transform trans = GameObject.Find("Canvas/MainMenu/TestCoshkaItems").transform;
            StoryChapter chapter = GlobalVariables.storyBook.listChapter[chapNum];
            StoryScene scene = chapter.listStoryScene[sceneNum];


            string name = scene.nameScene.Substring(6);
            Parser.ReadXMLScene(scene);

            if (isShowStoryItem(name))
            {
                // Expects children named "0" to "17". With 5 items, buttons 0 to 4 are shown and 5
                // to 17 are hidden.
                for (int i = 0; i <= 17; i++)
                {
                    if (i >= dicsShowStoryItem[name])
                    {
                        trans.Find(i.ToString()).gameObject.SetActive(false);
                    }
                    else
                    {
                        trans.Find(i.ToString()).gameObject.SetActive(true);
                    }
                }
            }
        }

        public void TestNotification()
        {
            ZenvirixCMS.Instance.TestChangeFireBaseSubscribe();
        }


        /// <summary>
        /// For action "Move" and param "Left" this copies ` action="Move_Left"`, with a leading
        /// space so it can go straight into an element's attributes.
        /// </summary>
        static public void ActionToClipBoard(string action, string param)
        {
            ClipboardHelper.clipBoard = " action=\"" + action + "_" + param + "\"";
        }
        /// <summary>
        /// Two actions are joined with '#', giving ` action="A_x#B_y"`.
        /// </summary>
        static public void ActionToClipBoard(string action, string param, string action2, string param2)
        {
            ClipboardHelper.clipBoard = " action=\"" + action + "_" + param + "#" + action2 + "_" + param2 + "\"";
        }

        /// <summary>
        /// Wraps the same action text in a whole line element with actor Empty and emotion Neutral,
        /// ready to paste into a scene file.
        /// </summary>
        public static void ActionToClipBoardEmpty(string action, string param , string action2, string param2)
        {
            ClipboardHelper.clipBoard = "<line actor=\"Empty\" emotion=\"Neutral\" action=\"" + action + "_" + param + "#" + action2 + "_" + param2 + "\"></line>";
        }
        public static void ActionToClipBoardEmpty(string action, string param)
        {
            ClipboardHelper.clipBoard = "<line actor=\"Empty\" emotion=\"Neutral\" action=\"" + action + "_" + param + "\"></line>";
        }
    }



    /// <summary>
    /// Helper routines for manipulating the clipboard.
    /// </summary>
    public class ClipboardHelper
    {
        /// <summary>
        /// Get/Set clipboard string.
        /// </summary>
        public static string clipBoard
        {
            // Reads and writes go straight through to GUIUtility.systemCopyBuffer, so nothing is
            // cached here.
            get
            {
                return GUIUtility.systemCopyBuffer;
            }
            set
            {
                GUIUtility.systemCopyBuffer = value;
            }
        }
    }
}
