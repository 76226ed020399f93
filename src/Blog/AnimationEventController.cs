/*
 * Routes object events to scene navigation and story flow. Start caches the Canvas ScenaControler
 * and, outside the menu, editor, blog and rating scenes, the StoryManager and ActorManager on
 * Aplikacija. The public handlers forward to these or to SoundManager, or set GlobalVariables
 * flags. Start must run before any handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Blog
{
	public class AnimationEventController : MonoBehaviour
	{

		private ScenaControler _scenaControler;

		StoryManager _storyManager;

		ActorManager _actorManager;

		void Start()
		{
			_scenaControler = GameObject.Find("Canvas").GetComponent<ScenaControler>();
			// In the listed scenes both managers stay null, so handlers that use them need a scene
			// outside this list.
			if (SceneManager.GetActiveScene().name != "MainMenu" && SceneManager.GetActiveScene().name != "EndMenu" && SceneManager.GetActiveScene().name != "EditorCharacter" && SceneManager.GetActiveScene().name != "BlogScene"  && SceneManager.GetActiveScene().name != "RatingScene")
            {
				_storyManager = GameObject.Find("Aplikacija").GetComponent<StoryManager>();
				_actorManager = GameObject.Find("Aplikacija").GetComponent<ActorManager>();

			}
		}
		
		
		public void GoToNextScene()
		{
			// isNextScene picks the target: 5 rating, 4 blog, 3 character editor, 2 end menu, 1
			// next scene; any other value, such as 0 or 7, goes home.
			if (GlobalVariables.isNextScene == 5)
			{
				_scenaControler.GoToRatingAfterAnim();
			}
			else if (GlobalVariables.isNextScene == 4)
			{
				_scenaControler.GoToBlogAfterAnim();
			}
			else if (GlobalVariables.isNextScene == 3)
			{
				_scenaControler.GoToEditorCharacterAfterAnim();
			}
			else if (GlobalVariables.isNextScene == 2)
			{
				_scenaControler.GoToEndMenuAfterAnim();
			}
			else if (GlobalVariables.isNextScene == 1)
			{
				_scenaControler.GoToNextSceneAfterAnima();
			}
			else
			{
				_scenaControler.GoToHomeAfterAnim();
			}
		}

		public void ActorFinishLeftToRigh()
		{
			Transform tr = this.gameObject.transform;
			// Only Actor_Me moves the text box to itself, and the Choiceser object is excluded by
			// name.
			if (tr != null && this.gameObject.name != "Choiceser"  )
			{
				if(tr.name == "Actor_Me")
                {
					_storyManager._textBox.SetPosition(tr);
                }
				
			}
		}

		public void ActorFinishRightToLeft()
		{
			Transform tr = this.gameObject.transform;
			if (tr != null && this.gameObject.name != "Choiceser"  )
			{
                if (tr.name != "Actor_Me")
                {
					
					 _storyManager._textBox.AnimScaleFinish();
				}

			}
		}

		public void AnswerShow(int i)
        {
			_storyManager.AnswerAnimation(i);
		}


		public void SetActiveCurrentActor(int isShow)
        {
			// Only 1 shows the actor; 0 or any other value hides it.
			_actorManager.ShowCurrentActor(isShow == 1 ? true : false);
		}

		public void SoundOn(string clip)
		{
			SoundManager.instance.SoundAction(clip);
		}

		public void ChoiceserFinish()
		{
			_actorManager.CheckFinishChoiceser();
		}

		public void KissAnimationFinish()
		{
			_storyManager._textBox.Next();
			
		}

		public void ChoiserAnima(int flag)
        {
			GlobalVariables.isChoserAnima = flag;
		}

		public void CameraOnActor()
		{
		}
		public void CameraOutActor()
		{
			Transform trs = GameObject.Find("Actors").transform;
			foreach (Transform item in trs)
			{
				// Every actor is first shifted to (0,50,0). If actorToShow is not found, none
				// returns to the origin and the text panel is left unchanged.
				item.localPosition = new Vector3(0, 50, 0);
			}

			Transform tr = trs.Find(GlobalVariables.actorToShow);    //Prikazujem Aktora
			
			
			if (tr != null)
			{
				tr.localPosition = new Vector3(0, 0, 0);

				tr = GameObject.Find("Canvas/Panel/Talk/Actor_Text").transform;
				_storyManager._textBox.SetPosition(tr);
				tr.GetComponent<CanvasGroup>().alpha = 1.0f;
				tr.GetComponent<CanvasGroup>().blocksRaycasts = true;
				tr.GetComponent<CanvasGroup>().interactable = true;

			}


		}

		public void PrologFinished()
        {
			GameObject.Find("Canvas/Panel/Talk/PrologHolder/BackgroundProlog").gameObject.SetActive(false);
			GameObject.Find("Canvas/Panel/Talk/ChapterName").gameObject.SetActive(false);
			// Invoking the Next button's listeners advances the story as if it had been clicked.
			GameObject.Find("Canvas/Panel/Talk/ButtonNext").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();


		}

	}

}
