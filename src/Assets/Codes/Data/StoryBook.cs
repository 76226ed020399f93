using System.Collections.Generic;
using UnityEngine;

namespace Blog
{
    public class Line
    {
        public string textLine;
        //da li je ja ili neko drugi, yes
        public string actor;
        //kakvo je lice, yes
        public GlobalEnum.ActorEmotion emotion;
        //listaku svih akcija koji se izvrsavaju nakon linije
        public List<ActionStory> actions;

        public Line()
        {
            textLine = string.Empty;
            actor = "me";
            emotion = GlobalEnum.ActorEmotion.Neutral;
            actions = new List<ActionStory>();
        }
    }
    public class Answer
    {
        public string textAnswer;
        public int idResponse;
        //lista akcija, koja se izvrsava nakon sto se selektuje jedan odgovor
        public List<ActionStory> actions;

        public Answer()
        {
            textAnswer = string.Empty;
            idResponse = 0;
            actions = new List<ActionStory>();
        }
    }
    public class ActionStory
    {
        //ime funkcije koja se poziva
        public string function;
        //svi parametri, divice se vise parametara
        public List<string> listParameter;
        public ActionStory()
        {
            function = null;
            listParameter = new List<string>();
        }

        public ActionStory(string actionFormat)
        {
            function = null;
            listParameter = new List<string>();
            SetAction(actionFormat);
        }

        /// <summary>
        /// Format is the function name and its parameters joined by '_'. Example: "Foo_a_b" gives
        /// function "Foo" and parameters "a" and "b", so a parameter cannot itself contain '_'.
        /// </summary>
        public void SetAction(string actionFormat)
        {
            if (actionFormat != null && actionFormat != string.Empty)
            {
                string[] data = actionFormat.Split('_');
                if (data.Length > 0)
                {

                    function = data[0];
                    if (data.Length > 1)
                    {
                        for (int i = 1; i < data.Length; i++)
                        {
                            // Parameters are appended, so calling SetAction again replaces
                            // function but adds to the earlier parameters.
                            listParameter.Add(data[i]);
                        }
                    }
                    else
                    {
                        // With no '_' the function is still set and the parameter list stays
                        // empty; only an error is logged.
                        Debug.LogError("Action bez parametara: " + actionFormat);
                    }
                }
                else
                {
                    Debug.LogError("Action invalid format: " + actionFormat);
                }

            }
            else
            {
                // On null or empty input function keeps its previous value, which is null for a
                // new object.
                Debug.LogError("Action prazana string.");
            }
        }
    }
    public class StoryItem
    {
        //proveri GlobalEnum, i videces da tu postoji, StoryLine, Narator, Choices i Response, treba da se zna sta je objekat, iz ovog objekta se vec sve sam hendluje
        public GlobalEnum.StoryItemType type;
        /// <summary>
        /// A bare StoryItem defaults to TheEnd.
        /// </summary>
        public StoryItem()
        {
            type = GlobalEnum.StoryItemType.TheEnd;
        }

        public StoryItem(GlobalEnum.StoryItemType type)
        {
            this.type = type;
        }
    }
    public class StoryLine : StoryItem
    {
        //lista linija ovog objekta
        public List<Line> listLines;
        public StoryLine()
        {
            listLines = new List<Line>();
            type = GlobalEnum.StoryItemType.StoryLine;
        }
    }
    public class Narator : StoryLine
    {
        /// <summary>
        /// The StoryLine constructor runs first, so its list is created and its type is then
        /// overwritten.
        /// </summary>
        public Narator()
        {
            type = GlobalEnum.StoryItemType.Narator;
        }
    }
    public class Response : StoryLine
    {
        //unutar Choices objekta, iz ovog objekta se vec sve sam hendluje
        public int index;
        public Response()
        {
            type = GlobalEnum.StoryItemType.Response;
            index = 0;
        }
    }
    public class Choices : StoryItem
    {
        private Answer selectedAnswer;
        public Line question;
        public List<Answer> listAnswers;
        public List<Response> listResponses;
        public Choices()
        {
            question = null;
            selectedAnswer = null;
            listAnswers = new List<Answer>();
            listResponses = new List<Response>();
            type = GlobalEnum.StoryItemType.Choices;
        }
        public void SetAnswer(int index)
        {
            SetAnswer(listAnswers[index]);
        }
        public void SetAnswer(Answer answer)
        {
            selectedAnswer = answer;
        }
        /// <summary>
        /// When nothing is selected yet but the global storyBook holds an answer index of 0 or
        /// more, that index is applied here, so a position set through SetCurrentAnswerIndex
        /// resumes inside the response.
        /// </summary>
        public Answer GetAnswerSelected()
        {
            if (selectedAnswer == null &&
                GlobalVariables.storyBook.GetCurrentAnswerIndex() >= 0)
            {
                SetAnswer(GlobalVariables.storyBook.GetCurrentAnswerIndex());
            }
            return selectedAnswer;
        }
        /// <summary>
        /// IndexOf already gives -1 for no selection or an answer outside the list; the catch
        /// returns the same value.
        /// </summary>
        public int GetAnswerIndex()
        {
            try
            {
                return listAnswers.IndexOf(selectedAnswer);
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// idResponse indexes listResponses, not the answer's own position, so several answers can
        /// share one response. Example: answer 2 with idResponse 0 plays response 0. An answer must
        /// be selected, and idResponse must be below listResponses.Count.
        /// </summary>
        public Response GetResponse()
        {
            int idResponse = selectedAnswer.idResponse;
            return listResponses[idResponse];
        }
        public Line GetQuestion()
        {
            return question;
        }
    }
    public class StoryScene
    {
        //naziv scene, yes
        public string nameChapter;
        public string nameScene;
        //nazivi sviju StoryItem objekata (linije, izbori, opisi, itd), yes
        public List<StoryItem> listStoryItems;

        public bool isLast; //da li je to poslednja scena u poglavlju
        public bool isFirst; //da li je to prva scena u poglavlju

        public StoryScene()
        {
            nameChapter = "0";
            nameScene = "scene";
            listStoryItems = new List<StoryItem>();
            isLast = false;
            isFirst = false;
        }
    }
    public class StoryChapter
    {
        //lista scena, yes
        public List<StoryScene> listStoryScene;
        //Nazivi svih prevodja, yes
        public Dictionary<string, string> dicNameLanguages;
        //naziv poglavlja, yes
        public string name;
        //status poglavlja (zakljucano, vec iskljucano, itd), yes
        public GlobalEnum.ChapterStatus state;
        public string linkios, linkgp;
        public StoryChapter()
        {
            listStoryScene = new List<StoryScene>();
            dicNameLanguages = new Dictionary<string, string>();
            name = "0";
            state = GlobalEnum.ChapterStatus.Lock;
            linkios = string.Empty;
            linkgp = string.Empty;
        }
    }
    /// <summary>
    /// Position is kept as chapter, scene, story item and line, each counted within the one above;
    /// currentAnswerIndex of -1 means no answer chosen.
    /// </summary>
    public class StoryBook
    {
        //lista svih poglavlja, yes
        public List<StoryChapter> listChapter;
        //podaci o akterima (ko ce se prikazivati, da li je animacija u pitanju, ime itd), yes
        public Dictionary<string, ActorData> dicActorsData;
        //trenutni momenat u poglavlju, yes
        int currentChapter;
        //trenutni momenat u sceni, sa osvrtom na poglavlje, yes
        int currentScene;
        //trenutni momenat u nizu liste itema, sa osvrtom na scenu, yes
        int currentStoryItem;
        //trenutni momenat u liniji, sa osvrtom na storyitem, yes
        int currentLine;
        //hashmap za boju kose
        public Dictionary<string, MyColor> dicColorHair;
        public Dictionary<string, MyColor> dicColorHair2;
        //hashmap za boju koze
        public Dictionary<string, MyColor> dicColorSkin;
        //hashmap za boju oka
        public Dictionary<string, MyColor> dicColorEye;
        //hashmap za boju usana
        public Dictionary<string, MyColor> dicColorLips;
        //hashmap za tip kose
        public Dictionary<string, HairType> dicHairType;
        //hashmap za tip odece
        public Dictionary<string, ClothesType> dicClothesType;
        //hashmap za tip minđuše
        public Dictionary<string, EarringType> dicEarringType;
        //hashmap za dodatke u kosi
        public Dictionary<string, HairAccessories> dicHairAccessories;
        //hashmap za boju odece
        public Dictionary<string, MyColor> dicColorClothes;

        public int numberOfStoryChapter;

        int currentAnswerIndex = -1;

        //constructor
        public StoryBook()
        {
            listChapter = new List<StoryChapter>();
            dicActorsData = new Dictionary<string, ActorData>();
            currentScene = 0;
            dicColorClothes = new Dictionary<string, MyColor>();
            dicColorHair = new Dictionary<string, MyColor>();
            dicColorHair2 = new Dictionary<string, MyColor>();
            dicColorSkin = new Dictionary<string, MyColor>();
            dicColorEye = new Dictionary<string, MyColor>();
            dicColorLips = new Dictionary<string, MyColor>();
            dicHairType = new Dictionary<string, HairType>();
            dicClothesType = new Dictionary<string, ClothesType>();
            dicHairAccessories = new Dictionary<string, HairAccessories>();
            dicEarringType = new Dictionary<string, EarringType>();
        }

        //funkcija koja dodaje u dictionary novu boju za kosu
        public void AddHairColor(MyColor col)
        {
            // Dictionary.Add throws on a duplicate id, so each id may be loaded once. The Get
            // methods return null for an unknown id.
            dicColorHair.Add(col.idCol, col);
        }

        //funkcija koju pozivas kada zelis da uzmes boju iz dictionary-ja kose
        public MyColor GetHairColor(string key)
        {
            if (dicColorHair.ContainsKey(key))
            {
                return dicColorHair[key];
            }
            return null;
        }

        //funkcija koja dodaje u dictionary novu boju za kosu
        public void AddHairColor2(MyColor col)
        {
            dicColorHair2.Add(col.idCol, col);
        }

        //funkcija koju pozivas kada zelis da uzmes boju iz dictionary-ja kose
        public MyColor GetHairColor2(string key)
        {
            if (dicColorHair2.ContainsKey(key))
            {
                return dicColorHair2[key];
            }
            return null;
        }

        //funkcija koju pozivas kada zelis da uzmes boju iz dictionary-ja obrva
        public MyColor GetEyebrowColor(string key)
        {
            // Eyebrow colors are read from the hair color table; there is no table of their own.
            if (dicColorHair.ContainsKey(key))
            {
                return dicColorHair[key];
            }
            return null;
        }

        //funkcija koja dodaje u dictionary novu boju za kozu
        public void AddSkinColor(MyColor col)
        {
            dicColorSkin.Add(col.idCol, col);
        }

        //funkcija koju pozivas kada zelis da uzmes boju iz dictionary-ja
        public MyColor GetSkinColor(string key)
        {
            if (dicColorSkin.ContainsKey(key))
            {
                return dicColorSkin[key];
            }
            return null;
        }

        //funkcija koja dodaje u dictionary novu boju za odecu
        public void AddClothesColor(MyColor col)
        {
            dicColorClothes.Add(col.idCol, col);
        }

        //funkcija koju pozivas kada zelis da uzmes boju iz dictionary-ja odece
        public MyColor GetClothesColor(string key)
        {
            if (dicColorClothes.ContainsKey(key))
            {
                return dicColorClothes[key];
            }
            return null;
        }

        //funkcija koju pozivas kada zelis da uzmes boju iz dictionary-ja
        public MyColor GetShadeColor(string key)
        {
            // Shade colors are read from the lips table.
            if (dicColorLips.ContainsKey(key))
            {
                return dicColorLips[key];
            }
            return null;
        }

        //funkcija koja dodaje u dictionary novu boju za oci
        public void AddEyeColor(MyColor col)
        {
            dicColorEye.Add(col.idCol, col);
        }

        //funkcija koju pozivas kada zelis da uzmes boju iz dictionary-ja oci
        public MyColor GetEyeColor(string key)
        {
            if (dicColorEye.ContainsKey(key))
            {
                return dicColorEye[key];
            }
            return null;
        }

        public MyColor GetEyeColor2(string key)
        {
            if (dicColorEye.ContainsKey(key))
            {
                return dicColorEye[key];
            }
            return null;
        }

        //funkcija koja dodaje u dictionary novu boju za usne
        public void AddLipsColor(MyColor col)
        {
            dicColorLips.Add(col.idCol, col);
        }

        //funkcija koju pozivas kada zelis da uzmes boju iz dictionary-ja usne
        public MyColor GetLipsColor(string key)
        {
            if (dicColorLips.ContainsKey(key))
            {
                return dicColorLips[key];
            }
            return null;
        }

        //funkcija koja dodaje u dictionary novi tip kose
        public void AddHairType(HairType hair)
        {
            dicHairType.Add(hair.idHairType, hair);
        }

        //funkcija koju pozivas kada zelis da uzmes tip kose iz dictionary-ja
        public HairType GetHairType(string key)
        {
            if (dicHairType.ContainsKey(key))
            {
                return dicHairType[key];
            }
            return null;
        }

        //funkcija koja dodaje u dictionary novi odevni komad
        public void AddClothesType(ClothesType clothes)
        {
            dicClothesType.Add(clothes.idClothes, clothes);
        }

        //funkcija koju pozivas kada zelis da uzmes odevni komad iz dictionary-ja
        public ClothesType GetClothesType(string key)
        {
            if (dicClothesType.ContainsKey(key))
            {
                return dicClothesType[key];
            }
            return null;
        }

        //funkcija koja dodaje u dictionary nove minđuše
        public void AddEarringType(EarringType earrings)
        {
            dicEarringType.Add(earrings.idEarring, earrings);
        }

        //funkcija koju pozivas kada zelis da uzmes minđuše iz dictionary-ja
        public EarringType GetAvatarEarringType(string key)
        {
            if (dicEarringType.ContainsKey(key))
            {
                return dicEarringType[key];
            }
            return null;
        }

        //funkcija koja dodaje u dictionary novi dodatak za kosu
        public void AddHairAccessories(HairAccessories accessories)
        {
            dicHairAccessories.Add(accessories.idAccessories, accessories);
        }

        //funkcija koju pozivas kada zelis da uzmes dodatak za kosu iz dictionary-ja
        public HairAccessories GetHairAccessories(string key)
        {
            if (dicHairAccessories.ContainsKey(key))
            {
                return dicHairAccessories[key];
            }
            return null;
        }

        /// <summary>
        /// A choice that already has an answer reports Response, so the caller plays the response
        /// lines rather than the question again. The check may apply the stored answer index as a
        /// side effect.
        /// </summary>
        public GlobalEnum.StoryItemType GetCurrentType()
        {
            StoryItem temp = GetCurrentStoryItem();
            if (temp != null)
            {
                if (temp.type == GlobalEnum.StoryItemType.Choices || temp.type == GlobalEnum.StoryItemType.ChoicesQuest)
                {
                    if (((Choices)temp).GetAnswerSelected() != null)
                    {
                        return GlobalEnum.StoryItemType.Response;
                    }
                }
                return GetCurrentStoryItem().type;
            }
            return GlobalEnum.StoryItemType.TheEnd;
        }
        public StoryChapter GetCurrentChapter()
        {
            if (currentChapter < listChapter.Count)
            {
                return listChapter[currentChapter];
            }
            Debug.LogError("currentChapter < listChapter.Count");
            return null;
        }
        /// <summary>
        /// Lower cursors are cleared before the chapter advances; scene 0 then makes
        /// CheckStartScene pick the start scene.
        /// </summary>
        public StoryChapter GetNextChapter()
        {
            currentLine = 0;
            //da se resetuje
            currentStoryItem = 0;
            currentAnswerIndex = -1;
            currentScene = 0;
            currentChapter++;
            return GetCurrentChapter();
        }

        /// <summary>
        /// Scene 0 means not chosen yet: while currentScene is 0 every access asks
        /// GlobalVariables.GetStartScene, so scene 0 is played only when that returns 0.
        /// </summary>
        public void CheckStartScene()
        {
            if (currentScene == 0)
            {
                currentScene = GlobalVariables.GetStartScene();
            }
        }
        public StoryScene GetCurrentScene()
        {
            StoryChapter tempChapter = GetCurrentChapter();
            if (tempChapter != null)
            {
                CheckStartScene();
                if (currentScene < tempChapter.listStoryScene.Count)
                {
                    return tempChapter.listStoryScene[currentScene];
                }
                Debug.LogError("currentScene >= listStoryScene.Count");
                return null;
            }
            return null;
        }
        /// <summary>
        /// The next scene number comes from GlobalVariables.GetNextScene, not from currentScene +
        /// 1. Lower cursors are reset first so the new scene starts at its first item.
        /// </summary>
        public StoryScene GetNextScene()
        {
            currentLine = 0;
            //da se resetuje
            currentStoryItem = 0;
            currentAnswerIndex = -1;
            currentScene = GlobalVariables.GetNextScene();
            SetCurrentScene(currentScene);
            return GetCurrentScene();
        }
        StoryItem GetCurrentStoryItem()
        {
            StoryScene tempScene = GetCurrentScene();
            if (tempScene != null)
            {
                if (currentStoryItem < tempScene.listStoryItems.Count)
                {
                    return tempScene.listStoryItems[currentStoryItem];
                }
                // Logged only as info, since running past the last item is how the end of a scene
                // is reached.
                Debug.Log("currentStoryItem >= tempScene.listStoryItems.Count");
                return null;
            }
            return null;
        }
        public StoryItem GetNextStoryItem()
        {
            currentLine = 0;
            currentStoryItem++;
            currentAnswerIndex = -1;
            return GetCurrentStoryItem();
        }

        /// <summary>
        /// The current item must be a Choices; any other item throws here.
        /// </summary>
        public List<Answer> GetListAnswer()
        {
            return ((Choices)GetCurrentStoryItem()).listAnswers;
        }

        public Line GetCurrentQuestion()
        {
            return ((Choices)GetCurrentStoryItem()).GetQuestion();
        }

        /// <summary>
        /// Items of type Choices or ChoicesQuest must be Choices objects, and every other type must
        /// derive from StoryLine; a plain StoryItem here throws on the cast.
        /// </summary>
        public Line GetCurrentLine()
        {
            StoryItem temp = GetCurrentStoryItem();
            if (temp != null)
            {
                if (temp.type != GlobalEnum.StoryItemType.Choices && temp.type != GlobalEnum.StoryItemType.ChoicesQuest)
                {
                    //resetujemo samo ako nije tip response, jel reset nam armira listu akcija
                    if (temp.type != GlobalEnum.StoryItemType.Response)
                    {
                        // Goes through the global storyBook, not this instance.
                        GlobalVariables.storyBook.SetCurrentAnswerIndex(-1);
                    }

                    if (currentLine < ((StoryLine)temp).listLines.Count)
                    {
                        return ((StoryLine)temp).listLines[currentLine];
                    }
                }
                //ovo znaci da smo u tipu Choices
                else
                {
                    //ovo znaci da smo u Response delu
                    if (((Choices)temp).GetAnswerSelected() != null)
                    {
                        if (currentLine < ((Choices)temp).GetResponse().listLines.Count)
                        {
                            return ((Choices)temp).GetResponse().listLines[currentLine];
                        }
                    }
                    //ovo znaci da smo u question delu
                    else if (currentLine == 0)
                    {
                        return ((Choices)temp).GetQuestion();
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Returns null past the last line, which is the signal to move to the next story item.
        /// </summary>
        public Line GetNextLine()
        {
            currentLine++;
            return GetCurrentLine();
        }
        public ActorData GetActorData(string name)
        {
            if (dicActorsData.ContainsKey(name))
            {
                return dicActorsData[name];
            }
            return null;
        }
        /// <summary>
        /// Only an index beyond Count resets the story; an index equal to Count is returned
        /// unchanged.
        /// </summary>
        public int GetCurrentNumOfChapter()
        {
            if (currentChapter > listChapter.Count)
            {
                GlobalVariables.ResetStory();
            }
            return currentChapter;
        }
        public int GetCurrentNumOfScene()
        {
            return currentScene;
        }
        public int GetCurrentNumOfStoryItem()
        {
            return currentStoryItem;
        }
        public int GetCurrentNumOfLine()
        {
            return currentLine;
        }
        public int GetCurrentAnswerIndex()
        {
            return currentAnswerIndex;
        }
        /// <summary>
        /// A chapter not in listChapter is ignored.
        /// </summary>
        public void SetChapterUnlock(StoryChapter data)
        {
            int index = this.listChapter.IndexOf(data);
            if (index >= 0)
            {
                SetChapterUnlockAtIndex(index);
            }
        }

        /// <summary>
        /// Only locked chapters change. When the RemoveAds pref is nonzero they go straight to
        /// Unlock. index must be 0 or more; only the upper bound is checked.
        /// </summary>
        public void SetChapterFreeToUnlock(int index)
        {
            GlobalEnum.ChapterStatus state = GlobalEnum.ChapterStatus.FreeToUnlock;
            if (index < listChapter.Count)
            {
                if (listChapter[index].state == GlobalEnum.ChapterStatus.Lock)
                {

                    if (PlayerPrefs.GetInt("RemoveAds", 0) != 0)
                    {
                        state = GlobalEnum.ChapterStatus.Unlock;
                    }
                    listChapter[index].state = state;
                    GlobalVariables.SetChapterStatus(index, state);
                }
            }
        }

        public void SetChapterUnlockAtIndex(int index)
        {
            SetChapterStatus(index, GlobalEnum.ChapterStatus.Unlock);
        }

        /// <summary>
        /// The in-memory state and GlobalVariables are updated together so they stay in step.
        /// </summary>
        private void SetChapterStatus(int index, GlobalEnum.ChapterStatus status)
        {
            if (index < listChapter.Count)
            {
                listChapter[index].state = status;
                GlobalVariables.SetChapterStatus(index, status);
            }
        }
        public void SetCurrentChapter(int current)
        {
            currentChapter = current;
        }
        public void SetCurrentScene(int current)
        {
            currentScene = current;
        }
        public void SetCurrentStoryItem(int current)
        {
            currentStoryItem = current;
        }
        public void SetCurrentLine(int current)
        {
            currentLine = current;
        }
        public void SetCurrentAnswerIndex(int current)
        {
            currentAnswerIndex = current;
        }

        /// <summary>
        /// The index is stored before the choice is set, and the line cursor is reset so the
        /// response starts at its first line. Returns the chosen answer's actions for the caller to
        /// run; an index outside listAnswers throws.
        /// </summary>
        public List<ActionStory> SetAnswer(int index)
        {
            currentLine = 0;
            currentAnswerIndex = index;
            ((Choices)GetCurrentStoryItem()).SetAnswer(index);
            return ((Choices)GetCurrentStoryItem()).GetAnswerSelected().actions;
        }

        /// <summary>
        /// A null scene means the position is past the last scene of the chapter.
        /// </summary>
        public void ReadCurrentScene()
        {
            StoryScene scene = GetCurrentScene();
            if (scene != null)
            {
                Parser.ReadXMLScene(scene);
            }
            else
            {
                Debug.LogError("THE END OF STORY!!!!");
            }
        }

        /// <summary>
        /// Chapters and scenes stay but their items are dropped, so a scene must be read again
        /// through ReadCurrentScene before it can be played.
        /// </summary>
        public void ClearAllStoryItems()
        {
            foreach (StoryChapter chaps in listChapter)
            {
                foreach (StoryScene scene in chaps.listStoryScene)
                {
                    scene.listStoryItems.Clear();
                }
            }
        }
    }
    public class ActorData
    {
        //ime aktera, primer Rob
        public string name;
        //ime teksture, primer Rob_sprite
        public string texture;
        //trenutna emocija koja je na glumcu
        public GlobalEnum.ActorEmotion emotion;
        //trenutna odeca koja je na glumcu
        public string clothes;
        public string hair;
        //da li je animacija
        public bool isAnima2D;
        //da li se nalazi iznad main karaktera prikaz texta
        public bool isTextOnMe;
        //lista parametara, za primer da imamo Rob_sadBodyMesh, imacemo u dictionary dve stvari, prva BodyMesh i lista parametara (sad i sprite)
        public Dictionary<string, List<string>> dicEmoParameter;
        //hashmap za imena, PRIMER da se razlikuju imena u zavisnosti da koji akter prica (ja ili neko drugi) 
        public Dictionary<string, string> dicNames;
        //constructor
        public ActorData()
        {
            name = "Me";
            texture = "actor_0";
            emotion = GlobalEnum.ActorEmotion.Neutral;
            clothes = "Default";
            hair = "Straight";
            isAnima2D = false;
            isTextOnMe = false;
            dicEmoParameter = new Dictionary<string, List<string>>();
            dicNames = new Dictionary<string, string>();
        }
        //constructor
        public ActorData(string name, string texture, int isAnim, int isText)
        {
            this.name = name;
            this.texture = texture;
            emotion = GlobalEnum.ActorEmotion.Neutral;
            clothes = "Default";
            hair = "Straight";
            isAnima2D = isAnim == 1 ? true : false;
            isTextOnMe = isText == 1 ? true : false;
            dicEmoParameter = new Dictionary<string, List<string>>();
            dicNames = new Dictionary<string, string>();
        }
    }

    public class MyColor
    {
        //id boje, prakticno ime te boje
        public string idCol;
        public string shader;
        //vrednost boje
        public Color col;
        public MyColor()
        {
            idCol = "0";
            shader = "null";
            col = Color.white;
        }
        /// <summary>
        /// Channels are 0 to 255 and scaled to 0 to 1; example 255, 128, 0 gives 1, about 0.502, 0.
        /// Alpha is always 1. This overload leaves shader null, not the "null" text the default
        /// constructor uses.
        /// </summary>
        public MyColor(string idC, int r, int g, int b)
        {
            idCol = idC;
            col = new Color(r / 255.0f, g / 255.0f, b / 255.0f, 1);
        }
        public MyColor(string idC, int r, int g, int b, string s)
        {
            idCol = idC;
            shader = s;
            col = new Color(r / 255.0f, g / 255.0f, b / 255.0f, 1);
        }
    }
    public class HairType
    {
        //prakticno ime tipa kose
        public string idHairType;
        //Back, poziva se za prikaz prezadnjeg sloja kose...
        public string back;
        //onaj najgornji sloj kose
        public string front;
        //stranicni sloj kose
        public string side;
        //sloj kose koji prikazuje nakit ili ostimi kacigu...
        public string headWear;
        public HairType()
        {
            idHairType = "0";
            back = "HairBack01";
            front = "HairFront1";
            side = "null";
            headWear = "null";
        }
        public HairType(string idH, string b, string f, string s, string h)
        {
            idHairType = idH;
            back = b;
            front = f;
            side = s;
            headWear = h;
        }
    }
    public class HairAccessories
    {
        public string idAccessories;
        public string name;
        public HairAccessories()
        {
            idAccessories = "0";
            name = "Crimson";
        }
        public HairAccessories(string idA, string n)
        {
            idAccessories = idA;
            name = n;
        }
    }
    public class ClothesType
    {
        public string idClothes;
        public string name;
        public ClothesType()
        {
            idClothes = "0";
            name = "Crimson";
        }
        public ClothesType(string idC, string n)
        {
            idClothes = idC;
            name = n;
        }
    }
    public class TestChild : TestParent
    {
        public int y;
        public TestChild()
        {
            y = 0;
        }
        public TestChild(int y) : base(y)
        {
            this.y = y;
        }
    }
    /// <summary>
    /// There is no parameterless constructor, so every earring needs an id and a name.
    /// </summary>
    public class EarringType
    {
        public string idEarring;
        public string name;

        public EarringType(string idE, string n)
        {
            idEarring = idE;
            name = n;
        }
    }
}
