/*
 * Turns the game's XML data into runtime objects and keeps small XML state files in the persistent
 * data folder. ReadXMLBook fills GlobalVariables.storyBook with chapters, empty scene entries and
 * actor data. ReadXMLScene later fills one scene by passing each storyItem to GetNarator,
 * GetStoryLine or GetChoices, which build their lines with GetLine. Those helpers share static
 * fields (sceneName, storyItemNum, test_sceneNumWord) that ReadXMLScene resets, so they only give
 * correct results when called from inside it. Blog texts come from per-chapter resources, while
 * likes, comment counts, notification flags and dates live in BlogState.xml, and outfit choices
 * live in Clothes.xml.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System;
using System.Text;
using Common.Quest;

namespace Blog{

			public class Parser {
				/// <summary>
				/// Scene name with its first six characters removed, set by ReadXMLScene and used
				/// to build the analytics action name added to a scene's first item.
				/// </summary>
				private static string sceneName = string.Empty;
				/// <summary>
				/// Number of items added so far to the scene being parsed. It is reset to 0 for
				/// each scene, and the helpers add the analytics action only while it is still 0,
				/// so only the first item gets it.
				/// </summary>
				public static int storyItemNum = 0;

				/// <summary>
				/// Running word count for the current scene, reset by ReadXMLScene, increased by
				/// GetLine and logged when the scene is finished.
				/// </summary>
				static int test_sceneNumWord = 0;
				
				static Func<XElement, bool> co=null;
				static Func<XElement, bool> cp=null;
				static Func<XElement, bool> cq=null;
				
				//		Line
				static Line GetLine(XElement xmlLine){
					// Builds a Line from a line element. The actor and emotion attributes are
					// required, because reading .Value on a missing attribute throws. The emotion
					// text is turned into an ActorEmotion through GlobalEnum.GetEnumType.
					Line tempLine = new Line(); 
					tempLine.actor = xmlLine.Attribute("actor").Value.ToString();
					tempLine.textLine = xmlLine.Value.ToString();
					tempLine.emotion = (GlobalEnum.ActorEmotion)GlobalEnum.GetEnumType(xmlLine.Attribute("emotion").Value , typeof(GlobalEnum.ActorEmotion));

					if(xmlLine.Attribute("action")!=null){
						// The optional action attribute holds several actions joined by '#'. "X#Y"
						// gives two ActionStory entries. Split keeps empty pieces, so a trailing
						// '#' also adds an action built from an empty string.
						string[] sentences = xmlLine.Attribute("action").Value.ToString().Split('#');
						
						foreach (string s in sentences) {
							ActionStory temp = new ActionStory();
							temp.SetAction(s);
							tempLine.actions.Add(temp);
						}

					}
					//******Test words		Pocetak
					string tempString = tempLine.textLine.Replace(" a "," ");
					// The word count strips words and markers that should not count. The
					// replacements run in order: possessive forms are removed before the bare
					// names, otherwise the bare-name replacement would leave a stray "'s". Only
					// matches with the surrounding spaces are removed, so a sentence-initial "A"
					// still counts.
					tempString = tempString.Replace(" the "," ");
					tempString = tempString.Replace(" -",string.Empty);
					tempString = tempString.Replace("... ",string.Empty);
					tempString = tempString.Replace(" ...",string.Empty);
					tempString = tempString.Replace(" ****",string.Empty);
					tempString = tempString.Replace("**** ",string.Empty);
					tempString = tempString.Replace("##",string.Empty);
					tempString = tempString.Replace("#",string.Empty);
					tempString = tempString.Replace("  "," ");
					tempString = tempString.Replace(" Anna's",string.Empty);
					tempString = tempString.Replace(" Anna",string.Empty);
					tempString = tempString.Replace(" Steven's",string.Empty);
					tempString = tempString.Replace(" Steven",string.Empty);
					tempString = tempString.Replace(" Michael's",string.Empty);
					tempString = tempString.Replace(" Michael",string.Empty);
					
					// Splitting on single spaces gives the word count, so "Go home now" adds 3.
					// Leading, trailing or leftover double spaces create empty tokens, and those
					// are counted too.
					string[] tempList = tempString.Split(' ');
					test_sceneNumWord += tempList.Length; 
					//******Test words		Kraj

					return tempLine;

				}
				
				//		Answer
				static Answer GetAnswer(XElement xmlAnswer){
					// Builds an Answer. idResponse must be an integer string, because Int32.Parse
					// throws otherwise. Actions are split on '#' the same way as in GetLine.
					// Answer text is not added to the word count.
					Answer tempAnswer = new Answer();
					tempAnswer.idResponse = System.Int32.Parse(xmlAnswer.Attribute("idResponse").Value.ToString());
					tempAnswer.textAnswer = xmlAnswer.Value.ToString();

					if(xmlAnswer.Attribute("action")!=null){
						string[] sentences = xmlAnswer.Attribute("action").Value.ToString().Split('#');
						
						foreach (string s in sentences) {
							ActionStory temp = new ActionStory();
							temp.SetAction(s);
							tempAnswer.actions.Add(temp);
						}
					}

					return tempAnswer;
				}
				
				//		Response
				static Response GetResponse(XElement xmlResponse){
					// Builds one Response, the lines that follow a choice. The index attribute is
					// required, and child line elements are added in document order through
					// GetLine, so they count toward the scene's word total.
					Response tempRes = new Response(); 
					tempRes.index = System.Int32.Parse(xmlResponse.Attribute("index").Value.ToString());
					
					IEnumerable<XElement> lines = xmlResponse.Elements("line");
					foreach (XElement l in lines) {
						Line tempLine = GetLine(l);						
						tempRes.listLines.Add(tempLine);
					}
					
					return tempRes;
				}
				
				//		Narator
				static Narator GetNarator(XElement xmlNarator){
					// Collects the narrator lines in document order. The first line also gets the
					// analytics action when this is the scene's first item. For example, if
					// sceneName is "2_1", the action text is "AnalitcStoryItem_2_1_0", appended
					// after any actions parsed from the attribute.
					Narator tempNarator = new Narator();
					
					bool isFirstLine = true;
					IEnumerable<XElement> lines = xmlNarator.Elements("line");
					foreach (XElement l in lines) {
						Line tempLine = GetLine(l);
						
						tempNarator.listLines.Add(tempLine);
						
						if(isFirstLine){
							if(Parser.storyItemNum == 0){

								ActionStory temp = new ActionStory();
								temp.SetAction("AnalitcStoryItem_"+sceneName +"_"+ Parser.storyItemNum);
								tempLine.actions.Add(temp);
							}

							isFirstLine = false;
						}
						
					}
					
					Debug.Log("\t+ Finished Narator + "+tempNarator.listLines.Count);
					
					return tempNarator;
				}
				
				//		StoryLine				
				static StoryLine GetStoryLine(XElement xmlStoryLine){
					// Same flow as GetNarator for dialogue items. isFirstLine makes sure only the
					// item's first line can receive the analytics action, and only when
					// storyItemNum is still 0.
					StoryLine tempStoryLine = new StoryLine();
					
					bool isFirstLine = true;
					
					IEnumerable<XElement> lines = xmlStoryLine.Elements("line");
					foreach (XElement l in lines) {
						Line tempLine = GetLine(l);
						
						tempStoryLine.listLines.Add(tempLine);
						
						if(isFirstLine){
							if(Parser.storyItemNum == 0){
								ActionStory temp = new ActionStory();
								temp.SetAction("AnalitcStoryItem_"+sceneName +"_"+ Parser.storyItemNum);
								tempLine.actions.Add(temp);
							}
							
							isFirstLine = false;
						}	
						
					}
					
					Debug.Log("\t+ Finished StoryLine + "+tempStoryLine.listLines.Count);
					
					return tempStoryLine;
				}
				
				//		Choice
				static Choices GetChoices(XElement xmlChoices){
					// Builds a choice item. The question element is required, since GetLine on a
					// missing element throws. The analytics action goes on the question when this
					// is the scene's first item.
					Choices tempChoices = new Choices();
					
					XElement q = xmlChoices.Element("question");
					tempChoices.question = GetLine(q);
					
					if(Parser.storyItemNum == 0){
						ActionStory temp = new ActionStory();
						temp.SetAction("AnalitcStoryItem_"+sceneName +"_"+ Parser.storyItemNum);
						tempChoices.question.actions.Add(temp);
					}
					
					// Responses are read before answers so that each answer's idResponse can be
					// checked against the complete response list.
					IEnumerable<XElement> results = xmlChoices.Elements("storyItem");
					foreach (XElement r in results) {
						Response tempRes = GetResponse(r);
						tempChoices.listResponses.Add(tempRes);
					}
					
					IEnumerable<XElement> answers = xmlChoices.Elements("answer");
					foreach (XElement a in answers) {
						Answer tempAns = GetAnswer(a);
						tempChoices.listAnswers.Add(tempAns);

						// idResponse is a zero-based position in listResponses. With two
						// responses, 0 and 1 are valid and 2 logs an error. The answer is kept in
						// the list even when the check fails.
						if(tempAns.idResponse<0 || tempAns.idResponse>=tempChoices.listResponses.Count){
							Debug.LogError("Ne postoji responese: "+ tempAns.idResponse);
						}

					}
					
					Debug.Log("\t+ Finished Choices + "+tempChoices.listAnswers.Count+" : "+tempChoices.listResponses.Count);
					
					return tempChoices;
				}
				
		//============ Start booking
				
				public static void ReadXMLBook(){
					// Loads the StoryBook resource and appends chapters and actors to
					// GlobalVariables.storyBook, which must already exist. Nothing is cleared
					// first, so each call adds another set of entries.
					TextAsset xmlBookTextAsset = (TextAsset)Resources.Load (GlobalVariables.projectName+"/XML/StoryBook");

					XElement xmlBook =XElement.Parse(xmlBookTextAsset.ToString());

					IEnumerable<XElement> chapers = xmlBook.Elements("chapter");
					foreach (XElement ch in chapers) {
						StoryChapter tempChapter = new StoryChapter();
						// For non-promotion chapters this name is later parsed with int.Parse, so
						// those chapter names must be numeric.
						tempChapter.name = ch.Attribute("name").Value.ToString ();

						GlobalEnum.ChapterStatus chapterState = (GlobalEnum.ChapterStatus)GlobalEnum.GetEnumType(ch.Attribute("state").Value , typeof(GlobalEnum.ChapterStatus));
						IEnumerable<XElement> titles = ch.Element("nameLanguages").Elements("lang");
						foreach (var t in titles) {
							// Localized chapter titles are keyed by the "langauge" attribute, read
							// exactly as spelled. The data must use that attribute name.
							string key = t.Attribute("langauge").Value.ToString();
							string value = t.Value.ToString ();
							tempChapter.dicNameLanguages.Add(key,value);
						}

						// Promotion chapters only take state and store links. All other chapters
						// take saved progress and a scene list.
						if(chapterState != GlobalEnum.ChapterStatus.Promotion){

							// Chapter "1" reads saved status index 0. A negative result means
							// nothing was saved, so the state from the XML is kept. Otherwise the
							// saved integer is cast to ChapterStatus.
							int tempChapterState = GlobalVariables.GetChapterStatus(int.Parse(tempChapter.name)-1);
							if(tempChapterState< 0){
								tempChapter.state = chapterState;
							}else{
								tempChapter.state = (GlobalEnum.ChapterStatus)tempChapterState;
							}

										
							// Only name stubs are created here. Each scene's items are loaded
							// later by ReadXMLScene, which uses nameChapter and nameScene to find
							// the resource.
							IEnumerable<XElement> scenes = ch.Elements("scene");
							foreach (XElement sc in scenes) {
								string tempSceneName = sc.Attribute("name").Value.ToString();

								StoryScene tempScene = new StoryScene();
								tempScene.nameChapter = tempChapter.name;
								tempScene.nameScene = tempSceneName;					

								tempChapter.listStoryScene.Add(tempScene);
							}

							// Chapters not in End state are counted and get first and last flags.
							// This step needs at least one scene, because the last index would be
							// -1 otherwise.
							if(chapterState != GlobalEnum.ChapterStatus.End){			
								GlobalVariables.storyBook.numberOfStoryChapter++;

								string lastSceneName = tempChapter.listStoryScene [tempChapter.listStoryScene.Count - 1].nameScene;
								
								// The last scene name's final letter decides how many trailing
								// scenes are marked isLast. 'd' marks the last four, 'c' the last
								// three, 'b' the last two, and any other letter only the final
								// one. For example, scenes ending 5a, 5b, 5c, 5d all become last.
								// The chapter needs at least that many scenes.
								if(lastSceneName[lastSceneName.Length -1] == 'd'){
									tempChapter.listStoryScene[tempChapter.listStoryScene.Count -4].isLast = true;
									tempChapter.listStoryScene[tempChapter.listStoryScene.Count -3].isLast = true;
									tempChapter.listStoryScene[tempChapter.listStoryScene.Count -2].isLast = true;

								}else if(lastSceneName[lastSceneName.Length -1] == 'c'){
									tempChapter.listStoryScene[tempChapter.listStoryScene.Count -3].isLast = true;
									tempChapter.listStoryScene[tempChapter.listStoryScene.Count -2].isLast = true;
									
								}else if(lastSceneName[lastSceneName.Length -1] == 'b'){
									tempChapter.listStoryScene[tempChapter.listStoryScene.Count -2].isLast = true;
								}
							
								tempChapter.listStoryScene [tempChapter.listStoryScene.Count - 1].isLast = true;
								tempChapter.listStoryScene[0].isFirst = true;
							}						

						}else{
							// Promotion chapters need linkgp and linkios child elements with url
							// attributes. Their scenes are not read.
							tempChapter.state = chapterState;
							tempChapter.linkgp = ch.Element("linkgp").Attribute("url").Value.ToString();
							tempChapter.linkios = ch.Element("linkios").Attribute("url").Value.ToString();
						}

						// Every chapter is added, promotion chapters included, so
						// listChapter.Count can be larger than numberOfStoryChapter.
						GlobalVariables.storyBook.listChapter.Add(tempChapter);
					}


					// Actor attributes are all required. isAnima2D and isTextOnMe must be integer
					// strings.
					IEnumerable<XElement> actors = xmlBook.Elements("actor");
					foreach (var a in actors) {
						string tempName = a.Attribute("name").Value;
						string tempTextureName = a.Attribute("texture").Value;
						int tempIsAnima2D = int.Parse(a.Attribute("isAnima2D").Value);
						int tempIsTextOnMe = int.Parse(a.Attribute("isTextOnMe").Value);

						ActorData tempActorData = new ActorData(tempName,tempTextureName,tempIsAnima2D,tempIsTextOnMe);

						IEnumerable<XElement> emotions = a.Elements("emotion");
						foreach (var e in emotions) {
							string tempEmotion = e.Attribute("name").Value;
							List<string> tempParameters = new List<string>();

							IEnumerable<XElement> parameters = e.Elements("layer");
							foreach (var p in parameters) {
								string tempParameterName = p.Attribute("name").Value;	
								tempParameters.Add(tempParameterName);
							}
							
							// Each emotion name maps to its layer names in document order.
							tempActorData.dicEmoParameter.Add(tempEmotion, tempParameters);//Ime emocije, lista parametara
						}

					//Name names
						IEnumerable<XElement> names = a.Elements("lang");
						// Localized actor names are keyed by the same "langauge" attribute used
						// for chapter titles.
						foreach (var n in names) {
							string key = n.Attribute("langauge").Value.ToString();
							string value = n.Value.ToString ();
							tempActorData.dicNames.Add(key,value);
						}

						// Actors are keyed by the ActorData name.
						GlobalVariables.storyBook.dicActorsData.Add(tempActorData.name,tempActorData);
					}

					Debug.Log ("+ Number of Story chapter + "+GlobalVariables.storyBook.numberOfStoryChapter.ToString());	
					Debug.Log("+ Finished ReadXMLBook + "+GlobalVariables.storyBook.listChapter.Count+" : "+GlobalVariables.storyBook.dicActorsData.Count);

				}

				//============ Blog
				public static void ReadXMLBlog(){
					// Loads the blog files for chapters 1 through currentChapter + 1.
					// currentChapter 2 reads files 1, 2 and 3, and a missing key reads as 0, which
					// loads only file 1. x is a running blog index across all files.
					Debug.Log (PlayerPrefs.GetInt ("currentChapter"));
					int x = 0;
					for(int i = 1; i < PlayerPrefs.GetInt("currentChapter")+2; i++){
						// The path takes the language from LanguageManager.chosenLanguage. A
						// missing resource makes the ToString call below throw.
						TextAsset xmlBlogTextAsset = (TextAsset)Resources.Load (GlobalVariables.projectName+"/XML/"+i+"/"+LanguageManager.chosenLanguage+"/Blog_" + i);
						Debug.Log(GlobalVariables.projectName+"/XML/"+i+"/"+LanguageManager.chosenLanguage+"/Blog_" + i);
						XElement xmlBook =XElement.Parse(xmlBlogTextAsset.ToString());

						IEnumerable<XElement> blogs = xmlBook.Elements("blog");
						foreach(XElement blg in blogs){
							
							BlogData tempBlog = new BlogData();
							tempBlog.num = blg.Attribute("id").Value.ToString();

							XElement xmlTitles = blg.Element ("titles");
							IEnumerable<XElement> titles = xmlTitles.Elements ("title");
							foreach(XElement t in titles){
								// A saved "Blog_x" value is one-based, so a stored 2 picks the
								// title whose ind is 1. Without a saved value, the title marked
								// default="1" is used. If several titles match, the last one wins,
								// and if none match, the title stays unset.
								if(PlayerPrefs.HasKey("Blog_"+x))
								{
									if(   PlayerPrefs.GetInt("Blog_"+x) == int.Parse(t.Attribute("ind").Value)+1 ){
										tempBlog.title = t.Value;
										tempBlog.title = tempBlog.title.Replace ("****", GlobalVariables.strMyName);
									}
								}else
								{
									if(int.Parse(t.Attribute("default").Value)==1){
										tempBlog.title = t.Value;
										tempBlog.title = tempBlog.title.Replace ("****", GlobalVariables.strMyName);
									}
								}

							}
							
							tempBlog.content = blg.Element("content").Value;
							tempBlog.content = tempBlog.content.Replace ("****", GlobalVariables.strMyName);
							// x + 1 links the first blog to texture Blog_1.
							tempBlog.imageLoc = GlobalVariables.projectName+"/BlogTextures/Blog_"+(x+1) ;
							// A date saved under "BlogDate_x" takes priority over the fixed
							// fallback text.
							tempBlog.dateCreated = PlayerPrefs.HasKey("BlogDate_"+x) ? PlayerPrefs.GetString("BlogDate_"+x) : "1.1.2019";

							XElement xmlComments = blg.Element("comments");
							IEnumerable <XElement> comments = xmlComments.Elements ("comment");
							foreach(XElement c in comments){
								Comment temp = new Comment();
								temp.commentContent = c.Value;
								temp.commentContent = temp.commentContent.Replace ("****", GlobalVariables.strMyName);
								tempBlog.AddComment(temp);
							}

							// Blogs are keyed "0", "1", "2" and so on in reading order. ReadState
							// relies on this same order to match BlogState.xml entries by
							// position.
							BlogManager.instance.AddBlog(tempBlog, x.ToString());
							x++;


						}
					}
				}
				// Method that changes the number of likes and the number of comments for all the read blogs
				public static void UpdateBlog(){
					// Only delegates to ChangeLikes.
					ChangeLikes();
				}
				// Method that changes the number of likes and the number of comments for all the chapters and it is called when a new chapter is opened,
				// because in that case all the blog will have new amount of likes and comments
				public static void ChangeLikes(){
					// BlogState.xml must already exist, because XDocument.Load throws otherwise.
					// temp starts at the number of loaded blogs and drops by one per XML entry, so
					// earlier entries get higher counts.
					XDocument doc = XDocument.Load (Application.persistentDataPath+"/BlogState.xml");
					XElement Blogs = doc.Element ("Blogs");
					IEnumerable<XElement> blog = Blogs.Elements ("blog");
					System.Random rand = new System.Random();
					int temp = BlogManager.instance.blogs.Count;
					foreach(XElement b in blog){
						// Next(200,250) returns 200 through 249. With currentChapter 2 and three
						// blogs, the first entry gets 200 + 300 + 200..249, which is 700..749.
						int likeNumber = PlayerPrefs.GetInt("currentChapter") * 100 + temp*100 + rand.Next(200,250);
						// The comment factor is 0.5 plus 0.10..0.49, and the result is truncated.
						// For example, 700 likes with a roll of 25 gives 700 * 0.75 = 525.
						int commentNumber = (int)(likeNumber * (0.5f + (rand.Next(10,50) / 100.0f)) );
						// Random values are still drawn, but the counts change only when
						// LastBlogEntry differs from currentChapter. Otherwise the file is
						// rewritten with its old values.
						if(PlayerPrefs.GetInt("LastBlogEntry") != PlayerPrefs.GetInt("currentChapter")){
							b.Element("likes").Value = likeNumber.ToString();
							b.Element("comments").Value = commentNumber.ToString();
						}
						temp--;
					}
					// UTF8Encoding(false) writes the file without a byte order mark. The whole
					// file is overwritten with the updated document.
					using (XmlTextWriter writer = new XmlTextWriter (Application.persistentDataPath+"/BlogState.xml", new UTF8Encoding (false))) {
						doc.Save (writer);
					}
				}
				// Generates the initial likes/comments state for the first blogs
				public static void GenerateState(){
					// Writes a new BlogState.xml with three blog entries holding fixed starting
					// counts, notif 0 and a date string. Any existing file is replaced.
					XDocument genState = new XDocument(
						new XElement("Blogs",
						             new XElement("blog",
						                          new XElement("likes",250),
						                          new XElement("comments",200),
						                          new XElement("notif",0),
						                          new XElement("date","22.4.2019")
						                          ),
						            new XElement("blog",
							                          new XElement("likes",177),
							                          new XElement("comments",150),
							         new XElement("notif",0),
							         new XElement("date", "29.4.2019")
									),
						             new XElement("blog",
							                          new XElement("likes",150),
							                          new XElement("comments",122),
							          new XElement("notif", 0),
							          new XElement("date","4.5.2019")
									) ));
					using (XmlTextWriter writer = new XmlTextWriter (Application.persistentDataPath+"/BlogState.xml", new UTF8Encoding (false))) {
						genState.Save (writer);
					}
				}
				// Method thats add new blog when New Blog is recived
				public static void AddNewState(BlogListItem bli){
					// Appends one entry with zero likes, zero comments, notif 0 and today's date
					// formatted "d.M.yyyy", which has no leading zeros on day or month. The file
					// must already exist.
					XDocument doc = XDocument.Load (Application.persistentDataPath+"/BlogState.xml");
					XElement Blogs = doc.Element ("Blogs");
					XElement blog = new XElement("blog",
		                          new XElement("likes",0),
		                          new XElement("comments",0),
		                         new XElement("notif",0),
					             new XElement ("date", DateTime.Now.ToString("d.M.yyyy"))
					);
					Blogs.Add(blog);
					using (XmlTextWriter writer = new XmlTextWriter (Application.persistentDataPath+"/BlogState.xml", new UTF8Encoding (false))) {
						doc.Save (writer);
					}
				}
				// Method that read the blog state from the  BlogState.xml file
				public static void ReadState(){
					// Copies each saved entry onto the blog at the same position in
					// BlogManager.instance.blogs, so the file order must match the load order from
					// ReadXMLBlog. Entries past the number of loaded blogs are skipped. Counts are
					// copied as raw text, and notif must parse as an integer.
					XElement root = XElement.Load (Application.persistentDataPath+"/BlogState.xml");
					IEnumerable<XElement> blogs = root.Elements ("blog");
					int i = 0;
					foreach(XElement blog in blogs){
						int max = BlogManager.instance.blogs.Count;
						if(i < max){
							
							BlogManager.instance.blogs[i].likeCount.text = blog.Element("likes").Value;
							BlogManager.instance.blogs[i].dateCreated = blog.Element("date").Value;
							BlogManager.instance.blogs[i].notif = int.Parse(blog.Element("notif").Value);
							BlogManager.instance.blogs[i].commCount.text = blog.Element("comments").Value;
						}
						i++;
					}
				}				
				/// <summary>
				/// Default outfit file: mode 1 and five OutfitPart entries, each with index 0 and
				/// color "#FFFFFF". It replaces any existing Clothes.xml.
				/// </summary>
				public static void GenerateClothesState(){
					XDocument clothesState = new XDocument(new XElement("OutfitInformation",
                   	                                                    new XElement("OutfitMode",1),
				                     					new XElement("Outfit",
									 						  new XElement ("OutfitPart",
											  					new XElement ("Index",0),
											  					new XElement ("Color","#FFFFFF")),
									 						  new XElement ("OutfitPart",
											  					new XElement ("Index",0),
											  					new XElement ("Color","#FFFFFF")),
									 						  new XElement ("OutfitPart",
											  					new XElement ("Index",0),
											  					new XElement ("Color","#FFFFFF")),
									 						  new XElement ("OutfitPart",
											  					new XElement ("Index",0),
											  					new XElement ("Color","#FFFFFF")),
									 						  new XElement ("OutfitPart",
											  					new XElement ("Index",0),
											  					new XElement ("Color","#FFFFFF")))));
					
					using (XmlTextWriter writer = new XmlTextWriter (Application.persistentDataPath+"/Clothes.xml", new UTF8Encoding (false))) {
						clothesState.Save (writer);
					}
				}
		
		/// <summary>
		/// Changes only OutfitMode and leaves the parts as they are. Clothes.xml must already
		/// exist.
		/// </summary>
		public static void SetOutfitOption(int option){
			XDocument doc = XDocument.Load (Application.persistentDataPath+"/Clothes.xml");
			XElement root = doc.Root;
			root.Element("OutfitMode").Value = option.ToString();
			using (XmlTextWriter writer = new XmlTextWriter (Application.persistentDataPath+"/Clothes.xml", new UTF8Encoding (false))) {
				doc.Save (writer);
			}
		}



		/// <summary>
		/// Creates the default file first when none exists, so the load below always has a file to
		/// read.
		/// </summary>
		public static ClothesData LoadClothes(){ 
			ClothesData cd = new ClothesData();

			List<int> inde = new List<int>();
			List<Color> colo = new List<Color>();

			if(!System.IO.File.Exists(Application.persistentDataPath + "/Clothes.xml"))
				GenerateClothesState();

			XElement root = XElement.Load (Application.persistentDataPath+"/Clothes.xml");

			XElement Outfit = root.Element("Outfit");

			IEnumerable<XElement> outfitParts = Outfit.Elements ("OutfitPart");

			int i = 0;
			// Indexes and colors go into two parallel lists in OutfitPart order, so position n in
			// both lists describes the same part.
			foreach(XElement outfitPart in outfitParts){
				inde.Add(int.Parse(outfitPart.Element("Index").Value));
				Color temp;
				ColorUtility.TryParseHtmlString(outfitPart.Element("Color").Value,out temp);
				colo.Add(temp);
				i++; 
			}
			cd.colors = colo;
			cd.indexes = inde;
			// OutfitMode must be an integer string.
			cd.outfitOption = int.Parse(root.Element("OutfitMode").Value);
			return cd;
		}
		
		//====================================
			
				//============ Chapter
				public static void ReadXMLScene(StoryScene tempScene){

					// Scenes whose names start with "Blog" are skipped. Names need at least four
					// characters here, and at least six for the Substring(6) call below.
					String sceneType = tempScene.nameScene.Substring(0,4);
					if(sceneType != "Blog"){
						// A scene that already has items is not parsed again. The method logs and
						// returns, so repeated calls leave the scene unchanged.
						if(tempScene.listStoryItems.Count >0){
							Debug.LogError("lista je puna "+tempScene.listStoryItems.Count);
							return ;
						}
						
						//******Reading chapter   Start
						test_sceneNumWord = 0;
						storyItemNum = 0;
						sceneName = tempScene.nameScene;
						sceneName = sceneName.Substring(6);

						Debug.Log("---------- parsiramo : "+tempScene.nameScene);
						// The resource path is
						// projectName/XML/<chapter>/<GeneralGlobalVariables.strMyLanguage>/<scene
						// name>.
						TextAsset xmlSceneTextAsset = (TextAsset)Resources.Load (GlobalVariables.projectName+"/XML/"+tempScene.nameChapter+"/"+GeneralGlobalVariables.strMyLanguage+"/"+tempScene.nameScene);
						
						XElement xmlScene =XElement.Parse(xmlSceneTextAsset.ToString());
						
						IEnumerable<XElement> storyItems = xmlScene.Elements("storyItem");
						foreach (XElement storyItem in storyItems) {
							string type = storyItem.Attribute("type").Value.ToString();
							GlobalEnum.StoryItemType tempStoryItemType = (GlobalEnum.StoryItemType)GlobalEnum.GetEnumType(type , typeof(GlobalEnum.StoryItemType));
							
							
							StoryItem tempStoryItem = null;
							
							switch(tempStoryItemType){
							case GlobalEnum.StoryItemType.Narator:
								tempStoryItem = GetNarator(storyItem); 
								
								break;
							case GlobalEnum.StoryItemType.StoryLine:
								tempStoryItem = GetStoryLine(storyItem);
								
								break;
							case GlobalEnum.StoryItemType.Choices:	
								tempStoryItem = GetChoices(storyItem);
								
								break;

							// Parsed exactly like Choices, then relabelled so later code can tell
							// the two kinds apart.
							case GlobalEnum.StoryItemType.ChoicesQuest:
								tempStoryItem = GetChoices(storyItem);
								tempStoryItem.type = GlobalEnum.StoryItemType.ChoicesQuest;
								
								break;

							// TheEnd items are skipped with continue, so they are neither added
							// nor counted in storyItemNum.
							case GlobalEnum.StoryItemType.TheEnd:{
								Debug.Log("Preskacemo THE END, sekciju, ipak nam nije potrebna");
								continue;
								}
							// An unknown type ends the whole parse. Items added before it stay,
							// and since the list is then non-empty, later calls for this scene
							// return early.
							default:{
								Debug.LogError("Nije ni jedan od tipova: "+type);
								return ;
							}
							}
							
							tempScene.listStoryItems.Add(tempStoryItem);
							// The counter rises only after an item is added, so only the first
							// added item sees 0.
							Parser.storyItemNum ++;

						}
						
						
						Debug.Log("+ Finished ReadXMLScene + " + tempScene.listStoryItems.Count);

						Debug.Log("----------------------------------------------------------------------");
						Debug.Log("--------------------   "+sceneName+"   ---------------");
						Debug.Log("----------------------------------------------------------------------");
						Debug.Log("+ Num of words = "+test_sceneNumWord);
//******Reading chapter	Kraj
					}
	}

		/// <summary>
		/// Starting a new quest resets QuestProgress and QuestClaimedToday to 0. The method counts
		/// the quest elements and picks a random number in [0, count). It then looks for the quest
		/// whose id equals that number, so ids are expected to run from 0 to count - 1.
		/// </summary>
		public static Quest GetRandomQuest(){

			TextAsset QuestsTextAsset = (TextAsset)Resources.Load(GlobalVariables.projectName + "/XML/Quests");

			XElement root = XElement.Parse(QuestsTextAsset.ToString());

			PlayerPrefs.SetInt("QuestProgress", 0);
			PlayerPrefs.SetInt("QuestClaimedToday", 0);

			Quest quest = new Quest();

			IEnumerable<XElement> allQuestsElements = root.Elements("quest");
			int numberOfQuests = 0;

			foreach (XElement el in allQuestsElements){
				numberOfQuests++;
			}
			Debug.Log("Ima kvesta: " + numberOfQuests);

			System.Random rand = new System.Random();
			// With zero quests, Next(0) returns 0 and no element matches. The returned Quest then
			// has only claimed set, and CurrentQuest is not changed.
			int select = rand.Next(numberOfQuests);

			foreach (XElement el in allQuestsElements){
				
				if(int.Parse(el.Attribute("id").Value) == select){
					IEnumerable<XElement> titles = el.Elements("title");
					foreach(XElement t in titles){
						// If several titles or contents share the chosen language, the last one
						// wins.
						if(t.Attribute("lang").Value == LanguageManager.chosenLanguage)
							quest.title = t.Value;
					}
					IEnumerable<XElement> contents = el.Elements("content");
					foreach (XElement c in contents){
						if(c.Attribute("lang").Value == LanguageManager.chosenLanguage)
							quest.description = c.Value;
					}
					quest.goal = int.Parse(el.Element("goal").Value);
					quest.reward = int.Parse(el.Element("reward").Value);
					quest.SetQuestType(int.Parse(el.Element("type").Value));
					// The chosen id is saved so that GetOnGoingQuest can rebuild the same quest
					// later.
					PlayerPrefs.SetInt("CurrentQuest", select);
					
					break;
				}

				
			}
			quest.claimed = false;
			return quest;
		}
		
		/// <summary>
		/// Rebuilds the quest whose id matches the saved CurrentQuest. SingleOrDefault throws if
		/// more than one element matches. If none matches, null is returned and the next member
		/// access throws, so each id and each language must appear exactly once.
		/// </summary>
		public static Quest GetOnGoingQuest() {
			TextAsset QuestsTextAsset = (TextAsset)Resources.Load(GlobalVariables.projectName + "/XML/Quests");

			XDocument questsXDoc = XDocument.Parse(QuestsTextAsset.ToString());

			XElement questsRoot = questsXDoc.Root;

			XElement selectedQuest = (questsRoot.Elements ("quest").Where (x => int.Parse (x.Attribute ("id").Value) == PlayerPrefs.GetInt ("CurrentQuest"))).SingleOrDefault();

			Quest quest = new Quest();

			quest.title = (selectedQuest.Elements("title").Where(x => x.Attribute("lang").Value == LanguageManager.chosenLanguage)).SingleOrDefault().Value;
			quest.description = (selectedQuest.Elements("content").Where(x => x.Attribute("lang").Value == LanguageManager.chosenLanguage)).SingleOrDefault().Value;
			quest.goal = int.Parse (selectedQuest.Element ("goal").Value);
			quest.reward = int.Parse (selectedQuest.Element ("reward").Value);
			quest.SetQuestType (int.Parse (selectedQuest.Element ("type").Value));

			// The claimed flag comes only from QuestClaimedToday, which GetRandomQuest resets to
			// 0.
			if(PlayerPrefs.GetInt("QuestClaimedToday") == 1){
				quest.claimed = true;
			} else{
				quest.claimed = false;
			}


			return quest;
		}

		/// <summary>
		/// Reads the CharacterEmotions resource and returns an ActorData for the first actor
		/// element only, because the return sits inside the loop. The log lines and the null result
		/// are reached only when the file has no actor.
		/// </summary>
		public static ActorData ReadTestActor(){
			TextAsset xmlBookTextAsset = (TextAsset)Resources.Load (GlobalVariables.projectName+"/XML/CharacterEmotions");
			
			XElement xmlBook =XElement.Parse(xmlBookTextAsset.ToString());


			IEnumerable<XElement> actors = xmlBook.Elements("actor");
			foreach (var a in actors) {
				string tempName = a.Attribute("name").Value;
				string tempTextureName = a.Attribute("texture").Value;
				int tempIsAnima2D = int.Parse(a.Attribute("isAnima2D").Value);
				int tempIsTextOnMe = int.Parse(a.Attribute("isTextOnMe").Value);
				
				ActorData tempActorData = new ActorData(tempName,tempTextureName,tempIsAnima2D,tempIsTextOnMe);
				
				IEnumerable<XElement> emotions = a.Elements("emotion");
				foreach (var e in emotions) {
					string tempEmotion = e.Attribute("name").Value;
					List<string> tempParameters = new List<string>();
					
					IEnumerable<XElement> parameters = e.Elements("layer");
					foreach (var p in parameters) {
						string tempParameterName = p.Attribute("name").Value;	
						tempParameters.Add(tempParameterName);
					}
					tempActorData.dicEmoParameter.Add(tempEmotion, tempParameters);//Ime emocije, lista parametara
				}


				return tempActorData;
			}
			
			Debug.Log ("+ Number of Story chapter + "+GlobalVariables.storyBook.numberOfStoryChapter.ToString());	
			Debug.Log("+ Finished ReadXMLBook + "+GlobalVariables.storyBook.listChapter.Count+" : "+GlobalVariables.storyBook.dicActorsData.Count);
			return null;
		}

	/// <summary>
	/// Uses Element, so the file must contain a colorClothes section. Colors are appended to the
	/// existing list.
	/// </summary>
	public static void LoadClothesColors(){
						TextAsset editableCharacter = (TextAsset)Resources.Load (GlobalVariables.projectName+"/XML/EditorCharacter");
						
						XElement xmlBook =XElement.Parse(editableCharacter.ToString());
						
						IEnumerable<XElement> colo = xmlBook.Element("colorClothes").Elements("color");
						foreach (var c in colo) {
							GlobalVariables.storyBook.AddClothesColor(GetMyColor(c));
						}
	}
		
				/// <summary>
				/// Creates storyBook when it is missing, then appends every editor option list.
				/// Elements(...).Elements(...) works over sequences, so a missing section simply
				/// adds nothing.
				/// </summary>
				public static void ReadEditorCharacter(){
					if(GlobalVariables.storyBook == null)
						GlobalVariables.storyBook = new StoryBook();
					
						TextAsset editableCharacter = (TextAsset)Resources.Load (GlobalVariables.projectName+"/XML/EditorCharacter");
						
						XElement xmlBook =XElement.Parse(editableCharacter.ToString());
						
						IEnumerable<XElement> colo = xmlBook.Elements("colorHair").Elements("color");
						foreach (var c in colo) {
								// Each hair color is added to both hair color lists. GetMyColor
								// runs twice, so each list gets its own MyColor object.
								GlobalVariables.storyBook.AddHairColor(GetMyColor(c));
								GlobalVariables.storyBook.AddHairColor2(GetMyColor(c));
						}
						colo = xmlBook.Elements("colorSkin").Elements("color");
						foreach (var c in colo) {
							GlobalVariables.storyBook.AddSkinColor(GetMyColor(c));
						}
						colo = xmlBook.Elements("colorClothes").Elements("color");
						foreach (var c in colo) {
							GlobalVariables.storyBook.AddClothesColor(GetMyColor(c));
						}
						colo = xmlBook.Elements("colorEye").Elements("color");
						foreach (var c in colo) {
							GlobalVariables.storyBook.AddEyeColor(GetMyColor(c));
						}
						colo = xmlBook.Elements("colorLips").Elements("color");
						foreach (var c in colo) {
							GlobalVariables.storyBook.AddLipsColor(GetMyColor(c));
						}
						IEnumerable<XElement> hairT = xmlBook.Elements("hairType").Elements("hair");
						foreach (var h in hairT) {
							GlobalVariables.storyBook.AddHairType(GetHairType(h));
						}
						IEnumerable<XElement> clothesT = xmlBook.Elements("clothesType").Elements("clothes");
						foreach (var h in clothesT) {
							GlobalVariables.storyBook.AddClothesType(GetClothesType(h));
						}
						IEnumerable<XElement> earringsT = xmlBook.Elements("earringsType").Elements("earrings");
						foreach (var h in earringsT) {
							GlobalVariables.storyBook.AddEarringType(GetEarringType(h));
						}
						IEnumerable<XElement> hairAccessoriesT = xmlBook.Elements("hairAccessories").Elements("accessories");
						foreach (var h in hairAccessoriesT) {
							GlobalVariables.storyBook.AddHairAccessories(GetHairAccessories(h));
						}
				}
				
				/// <summary>
				/// The id attribute is required. When a red attribute exists, green and blue must
				/// exist too, as integers. Otherwise the color attribute is read as a hex string
				/// without '#'. Each channel is multiplied by 255 and truncated, so "FF0000" gives
				/// 255, 0, 0. An optional shader attribute selects the constructor that takes a
				/// shader name.
				/// </summary>
				static MyColor GetMyColor(XElement xmlColor){
					
					string id = xmlColor.Attribute ("id").Value.ToString();
					int red,green,blue;
					if(xmlColor.Attribute("red")!=null){
						red = Int32.Parse(xmlColor.Attribute ("red").Value.ToString());
						green = Int32.Parse(xmlColor.Attribute ("green").Value.ToString());
						blue = Int32.Parse(xmlColor.Attribute ("blue").Value.ToString());
					}
					else{
						Color tem;
					ColorUtility.TryParseHtmlString("#"+xmlColor.Attribute ("color").Value.ToString() , out tem);
						red = (int)(tem.r*255);
						green = (int)(tem.g*255);
						blue = (int)(tem.b*255);
					}
					if(xmlColor.Attribute("shader")!=null){
						return new MyColor(id , red , green , blue , xmlColor.Attribute ("shader").Value.ToString());
					}
						return new MyColor(id , red , green , blue);
				}
				
				/// <summary>
				/// Requires all five attributes: id, back, front, side and headWear.
				/// </summary>
				static HairType GetHairType(XElement xmlHair){
					string id = xmlHair.Attribute("id").Value.ToString();
					string hb = xmlHair.Attribute("back").Value.ToString();
					string hf = xmlHair.Attribute("front").Value.ToString();
					string hs = xmlHair.Attribute("side").Value.ToString();
					string hh = xmlHair.Attribute("headWear").Value.ToString();
				
					return new HairType(id,hb,hf,hs,hh);
				}
				
				/// <summary>
				/// Clothes, earring and hair accessory entries each need only id and name
				/// attributes.
				/// </summary>
				static ClothesType GetClothesType(XElement xmlClothes){
					string id = xmlClothes.Attribute("id").Value.ToString();
					string name = xmlClothes.Attribute("name").Value.ToString();
				
					return new ClothesType(id,name);
				}
				
				static EarringType GetEarringType(XElement xmlEarrings){
					string id = xmlEarrings.Attribute("id").Value.ToString();	
					string name = xmlEarrings.Attribute("name").Value.ToString();
					
					return new EarringType(id,name);
				}
				
				static HairAccessories GetHairAccessories(XElement xmlAccessories){
					string id = xmlAccessories.Attribute("id").Value.ToString();	
					string name = xmlAccessories.Attribute("name").Value.ToString();
					
					return new HairAccessories(id,name);
				}
					
					//============ End reading chapter


		public static void SaveOutfit(ClothesData cd){

			// Clothes.xml must already exist. The mode and each OutfitPart are overwritten by
			// position. cd.indexes and cd.colors need at least as many entries as there are parts,
			// and any extra entries are ignored.
			XDocument doc = XDocument.Load (Application.persistentDataPath+"/Clothes.xml");
		
			XElement Outfit = doc.Root.Element("Outfit");
			doc.Root.Element("OutfitMode").Value = cd.outfitOption.ToString();
			
			IEnumerable<XElement> outfitParts = Outfit.Elements ("OutfitPart");
			int i = 0;
			foreach(XElement outfitPart in outfitParts){
				outfitPart.Element("Index").Value = cd.indexes[i].ToString();
				// Colors are written as "#RRGGBB" without alpha, the same form LoadClothes parses.
				outfitPart.Element("Color").Value = "#" + ColorUtility.ToHtmlStringRGB(cd.colors[i]);
				i++;
			}
			
			using (XmlTextWriter writer = new XmlTextWriter (Application.persistentDataPath+"/Clothes.xml", new UTF8Encoding (false))) {
				doc.Save (writer);
			}
		}

	}
}
