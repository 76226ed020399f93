using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using ArabicSupport;

namespace Blog
{

	public class ActorControl : MonoBehaviour
	{

		private GlobalEnum.ActorEmotion emoCurrent;
		private GlobalEnum.ActorEmotion emoToChange = GlobalEnum.ActorEmotion.Kawaii;

		private List<string> listEmoCurrent;
		private List<string> listEmoToChange;

		public List<GameObject> listHeadWear;

		public float speed = 4;

		public bool isMan;

		private Animator anim;

		private Vector3 startPosition;

		public ActorData myActorData;
		public ActorClothesControl actorClothesControl;

		private string singleLayer = "none";
		private float singleLayerSpeed = 1;

		public Material hairVivid, hairHard, defaultMaterial;

		private List<GameObject> listHair, listHairOmbre, listAccessories;

		public SpriteRenderer eyeLeft, eyeRight;

		public ActorSkinControl skinControl;

		private List<string> listTestHairType;
		private int countHairType = 0;

		private List<string> listTestAccessories;
		private int countAccessories = 0;

		void Awake()
		{


			//obucavanje
			if (actorClothesControl != null)
			{
				
				DequipClothes();
				ClothesData cd = Parser.LoadClothes();
				actorClothesControl.currentlyEquipped = cd.indexes;
				actorClothesControl.currentColors = cd.colors;
				actorClothesControl.outfitOption = cd.outfitOption;


			}

			gameObject.name = gameObject.name.Replace("(Clone)", string.Empty);
			anim = GetComponent<Animator> ();
			

			startPosition = transform.localPosition;


			if (gameObject.name == "Me")
			{

				Debug.Log("Punim ombre listu");
				listHair = new List<GameObject>();
				listHairOmbre = new List<GameObject>();
				listAccessories = new List<GameObject>();
				

				if (transform.Find("SpriteMeshes") != null)
				{
					foreach (Transform item in transform.Find("SpriteMeshes"))
					{
						if (item.name.Substring(0, 4) == "ACC_")
						{
							listAccessories.Add(item.gameObject);
						}
						else if (item.name.Substring(0, 4) == "Kosa")
						{
							foreach (Transform item2 in item)
							{
								foreach (Transform item3 in item2)
								{
									if (!item3.gameObject.name.Contains ("Ombre")) {

										listHair.Add (item3.gameObject);
									
									} else {
									
										listHairOmbre.Add (item3.gameObject);

									}



								}
							}
						}
					}
				}
			}


			if (SceneManager.GetActiveScene().name == "UnityChan" && GlobalVariables.storyBook == null)
			{
				GlobalVariables.storyBook = new StoryBook();
				Parser.ReadXMLBook();
				Parser.ReadEditorCharacter();

			}


			string[] spl = gameObject.name.Split('_');
			myActorData = GlobalVariables.storyBook.dicActorsData[spl[0]];
			if (SceneManager.GetActiveScene().name == "UnityChan") myActorData = Parser.ReadTestActor();

		}

		public void ResetLocalPosition()
		{
			transform.localPosition = startPosition;
		}

		public void ChangeEmotion(string emotion)
		{
			StopCoroutine("ChangeEmotionWeightSmooth");

			GlobalEnum.ActorEmotion et = (GlobalEnum.ActorEmotion)GlobalEnum.GetEnumType(emotion, typeof(GlobalEnum.ActorEmotion));
			emoCurrent = emoToChange;
			emoToChange = et;
			
			if (emoCurrent != emoToChange)
			{
				if (emoCurrent != GlobalEnum.ActorEmotion.Kawaii)
				{
					listEmoCurrent = myActorData.dicEmoParameter[emoCurrent.ToString()];
				}
				else
				{
					listEmoCurrent = new List<string>();
				}

#if DEV_MODE

				if ( ! myActorData.dicEmoParameter.ContainsKey(emoToChange.ToString())   )
				{
					Debug.LogError(myActorData.dicEmoParameter + "____" + emoToChange.ToString());
				}
#endif


				listEmoToChange = myActorData.dicEmoParameter[emoToChange.ToString()];

				
				StartCoroutine("ChangeEmotionWeightSmooth");


			}

		}


		private void SetTriggerAfter()
		{
			anim.SetTrigger(emoToChange.ToString());

			Debug.Log("3. " + emoCurrent.ToString() + " -> " + emoToChange);


		}
		

		IEnumerator ChangeEmotionWeightSmooth()
		{
			float weightCurrent, weightToChange;
			weightCurrent = 1;
			weightToChange = 0;

			bool firstFrame = true;

#if UNITY_EDITOR
			if (listEmoToChange == null)
			{
				Debug.LogError("____." + GetEnumType(emoToChange.ToString(), typeof(GlobalEnum.ActorEmotion)));
			}
#endif
			
			if (listEmoToChange !=null){
				foreach (var item in listEmoToChange)
				{
					weightToChange = weightToChange > 1 ? 1 : 0;
					SetEmoLayer(item, weightToChange);
					
					if (firstFrame)
					{
						anim.SetTrigger("Trigger_" + item);
					}

				}

				weightToChange += Time.deltaTime * speed;
			}

			if (listEmoCurrent !=null){
					
				foreach (var item in listEmoCurrent)
				{
					weightCurrent = weightCurrent < 0.01f ? 0 : 1;
					SetEmoLayer(item, weightCurrent);
					if (firstFrame)
					{
						anim.SetTrigger("Trigger_" + item);
					}
				}

				weightCurrent -= Time.deltaTime * speed;
			}
				


			firstFrame = false;

			yield return null;


			foreach (var item in listEmoToChange)
			{
				SetEmoLayer(item, 1);
			}

			foreach (var item in listEmoCurrent)
			{
				SetEmoLayer(item, 0);

			}


			yield return null;
		}


		private void SetEmoLayer(string layerName, float w)
		{
			int index = anim.GetLayerIndex(layerName);
			anim.SetLayerWeight(index, w);
			
		}

		private float GetEmoLayer(string layerName)
		{
			int index = anim.GetLayerIndex(layerName);
			return anim.GetLayerWeight(index);
		}

	

		public static int GetEnumType(string type, System.Type enumType)
		{
			string[] all = System.Enum.GetNames(enumType);
			int i = 0;
			foreach (string item in all)
			{
			
				if (item == type)
				{
					return i;
				}
				i++;
			}
			Debug.LogError("GetEnumType : _" + type +"_");
			return i;
		}

		IEnumerator ChangeSingleWeightSmoothON()
		{
			SetEmoLayer(singleLayer, 1);

			yield return null;
		}

		IEnumerator ChangeSingleWeightSmoothOFF()
		{
			SetEmoLayer(singleLayer, 0);

			yield return null;
		}


        public void Talk(bool isOn)
        {
			singleLayerSpeed = 4;
			singleLayer = "Talk";

			if (isOn)
			{
				StopCoroutine("ChangeSingleWeightSmoothON");
				StopCoroutine("ChangeSingleWeightSmoothOFF");
				StartCoroutine("ChangeSingleWeightSmoothON");
			}
			else
			{
				StopCoroutine("ChangeSingleWeightSmoothOFF");
				StopCoroutine("ChangeSingleWeightSmoothON");
				StartCoroutine("ChangeSingleWeightSmoothOFF");
			}
		}

		public void HandInPocket()
		{
			if (isMan)
			{
				singleLayer = "HandInPocket";
				StopCoroutine("ChangeSingleWeightSmooth");
				StartCoroutine("ChangeSingleWeightSmooth");
			}
		}

		public void SetClothes(string id)
		{
			if (actorClothesControl != null)
			{
				actorClothesControl.ChangeClothes(id);
			}
		}

		public void SetEarrings(string id)
		{
			if (actorClothesControl != null)
			{
				actorClothesControl.ChangeEarrings(id);
			}
		}

		public void SetGlasses(string id)
		{
			if (actorClothesControl != null)
			{
				actorClothesControl.ChangeGlasses(id);
			}
		}
		public void SetNecklace(string id)
		{
			if (actorClothesControl != null)
			{
				actorClothesControl.ChangeNecklaces(id);
			}
		}

		public void RandomHairColor()
		{
		}

		
		public void SetClothesColor(int opt, Color col)
		{
			gameObject.GetComponent<ActorClothesControl>().currentColors[opt] = col;
			GetComponent<ActorClothesControl>().currentOutfit[opt].Paint(col);
		}

	
		public void SetHairColor(MyColor  mCol)
        {
			Transform spriteMeshes = transform.Find("SpriteMeshes");
			foreach (GameObject item in listHair)
			{
				if (item.transform.childCount > 0)
				{
					foreach (Transform item2 in item.transform)
					{
						SetHairColorOnObject(mCol, item2.gameObject);
					}
				}
				else
				{
					SetHairColorOnObject(mCol, item);
				}
			}

		}

		public void SetHairColor2(MyColor mCol)
		{
			Debug.Log("Postavljam Ombre kosu" + mCol.idCol);
			Transform spriteMeshes = transform.Find("SpriteMeshes");
			foreach (GameObject item in listHairOmbre)
			{
				if (item.transform.childCount > 0)
				{
					foreach (Transform item2 in item.transform)
					{
						SetHairColorOnObject(mCol, item2.gameObject);
					}
				}
				else
				{
					SetHairColorOnObject(mCol, item);
				}
			}

		}

		private void SetHairColorOnObject(MyColor mCol, GameObject g)
		{
			g.GetComponent<Anima2D.SpriteMeshInstance>().color = mCol.col;

			switch (mCol.shader)
			{

				case "vivid":
					g.GetComponent<Anima2D.SpriteMeshInstance>().sharedMaterial = hairVivid;
					break;
				case "hard":
					g.GetComponent<Anima2D.SpriteMeshInstance>().sharedMaterial = hairHard;
					break;
				default:
					g.GetComponent<Anima2D.SpriteMeshInstance>().sharedMaterial = defaultMaterial;
					break;

			}
		}


        public void SetHair(HairType hairType)
        {
			

			foreach (GameObject item in listHair)
			{
				if (hairType.back == item.name)
				{
					item.SetActive(true);
				}
				else if (hairType.front == item.name)
				{
					item.SetActive(true);
				}
				else if (hairType.side == item.name)
				{
					item.SetActive(true);
				}
				else
				{
					item.SetActive(false);
				}
			}


			foreach (GameObject item in listHairOmbre)
			{
				if (hairType.back + "_Ombre" == item.name)
				{
					item.SetActive(true);
				}
				else if (hairType.front + "_Ombre" == item.name)
				{
					item.SetActive(true);
				}
				else if (hairType.side + "_Ombre" == item.name)
				{
					item.SetActive(true);
				}
				else
				{
					item.SetActive(false);
				}
			}

			

			foreach (GameObject item in listHeadWear)
			{
				if (item.name.Contains(hairType.headWear))
				{
					item.SetActive(true);
				}
				else
				{
					item.SetActive(false);
				}

				

			}
		}

		public void SetAccessories(HairAccessories hairAccessories)
		{

			foreach (var item in listAccessories)
			{
				if (item.name == "ACC_" + hairAccessories.name)
				{
					item.SetActive(true);
				}
				else
				{
					item.SetActive(false);
				}
			}

		}

		

		public void SetEyeColor(Color col)
		{
			

			if(eyeLeft !=null)
			{
				eyeLeft.material.color = col;
			}
		}

		public void SetEyeColor2(Color col)
		{
			
			if (eyeRight != null)
			{
				eyeRight.material.color = col;
			}
		}

		public void SetSkinColor(Color skinColor)
		{

			if (skinControl !=null)
			{
				skinControl.ChangeSkinColor(skinColor);
			}
		}

		public void SetLipsColor(Color lipsColor)
		{
			if (skinControl != null)
			{
				skinControl.ChangeLipsColor(lipsColor);
			}
		}

		public void SetEyebrowColor(Color eyebrowColor)
		{
			if (skinControl != null)
			{
				skinControl.ChangeEyebrowColor(eyebrowColor);
			}
		}

		public void SetShadeColor(Color shadeColor)
		{
			if (skinControl != null)
			{
				skinControl.ChangeShadeColor(shadeColor);
			}
		}

		public void SetRealClothesActorMe(string type)
		{
			SetDefaultActorMe();
		}

		private void SetDefaultActorMe()
        {

			//AVATAR 

			string Tip_Kose = "0";
			string trenutna_boja_kose = "0";
			string color2 = "0";
			string Tip_Oci = "0";
			string Color_Oci_2 = "0";
			string Trenutna_Garderoba = "1";
			string trenutna_boja_kuze = "0";
			string trenutna_boja_usana = "0";
			string eyebrows = "0";
			string shadeColor = "0";


			GlobalVariables.SetAvatartHairType(Tip_Kose);
			GlobalVariables.SetAvatartHairColor(trenutna_boja_kose);
			GlobalVariables.SetAvatartHairColor2(color2);
			GlobalVariables.SetAvatartEyeColor(Tip_Oci);
			GlobalVariables.SetAvatarEyeColor2(Color_Oci_2);
			GlobalVariables.SetAvatartClothesType(Trenutna_Garderoba);
			GlobalVariables.SetAvatartSkinColor(trenutna_boja_kuze);
			GlobalVariables.SetAvatartLipsColor(trenutna_boja_usana);
			GlobalVariables.SetAvatarEyebrowColor(eyebrows);
			GlobalVariables.SetAvatarShadeColor(shadeColor);


			SetHair(GlobalVariables.GetAvatartHairType());
			SetHairColor(GlobalVariables.GetAvatartHairColor());
			SetHairColor2(GlobalVariables.GetAvatartHairColor2());
			SetEyeColor(GlobalVariables.GetAvatartEyeColor().col);
			SetEyeColor2(GlobalVariables.GetAvatarEyeColor2().col);
			SetSkinColor(GlobalVariables.GetAvatartSkinColor().col);	
			SetLipsColor(GlobalVariables.GetAvatartLipsColor().col);
			SetClothes(GlobalVariables.GetAvatartClothesType().idClothes);
			SetAccessories(GlobalVariables.GetAvatartHairAccessories());
			SetEyebrowColor(GlobalVariables.GetAvatarEyebrowColor().col);
			SetShadeColor(GlobalVariables.GetAvatarShadeColor().col);
			

		}

		public void DequipClothes()
		{
			
			foreach (GameObjectList item in actorClothesControl.predefinedDresses)
			{
				item.Dequip();
			}
			foreach (GameObjectList item in actorClothesControl.predefinedJackets)
			{
				item.Dequip();
			}
			foreach (GameObjectList item in actorClothesControl.predefinedTops)
			{
				item.Dequip();
			}
			foreach (GameObjectList item in actorClothesControl.predefinedBottoms)
			{
				item.Dequip();
			}

			foreach (GameObjectList item in actorClothesControl.predefinedScarfs)
			{
				item.Dequip();
			}

		}

		public void SetMeBowWepon(string onOff)
        {
			if (this.name == "Me")
			{
				GameObject weapon = transform.Find("SpriteMeshes/Body/SPRITE_Me_Weapon").gameObject;
				weapon.SetActive(onOff == "On" ? true : false);
				GlobalVariables.SetWeponBowOnMe(onOff);
			}
			else
			{
				Debug.LogError("Samo Me moze da nosi Bow!");
			}
		}

		public void SetHiroHelmet(string onOff)
		{
			if (this.name == "Hiro")
			{
				GameObject helmet = transform.Find("BONE_Hips/BONE_Spine_1/BONE_Spine_2/BONE_Spine_3/BONE_Neck/BONE_Head/SPRITE_Hiroki_Slem").gameObject;
				helmet.SetActive(onOff == "On" ? true : false);
				
			}
			else
			{
				Debug.LogError("Samo Hiro moze da nosi Helmet!");
			}
		}




		//************************
		// ******TEST*************


		public static ActorControl tempTestActor = null;

		public void SetTestActor()
		{
			
			if (tempTestActor != null) {
				RemoveTestActor (tempTestActor);
				isTalk = tempTestActor.isTalk;
			}

			tempTestActor = this;

			tempTestActor.gameObject.SetActive (true);
			tempTestActor.RefreshTalk ();

		}

		private void RemoveTestActor(ActorControl ac)
		{
			ac.gameObject.SetActive(false);
		}

		public void SetTestEmo(Button b)
        {

			if (tempTestActor != null && tempTestActor.myActorData != null)
			{
				
				if (tempTestActor.myActorData.dicEmoParameter.ContainsKey( b.GetComponentInChildren<Text>().text  ))
				{
					tempTestActor.ChangeEmotion(b.GetComponentInChildren<Text>().text);
				}
				else
				{
					Debug.LogError("Emotion : "+b.GetComponentInChildren<Text>().text + " : doesnt exist!!!");
				}
			}

		}

		
		public void SetTestClothes(Button b)
		{

			switch (b.name)
			{
				case "1":
					SetClothes(b.name);
					b.name = "2";
					break;
				case "2":
					SetClothes(b.name);
					b.name = "3";
					break;
				case "3":
					SetClothes(b.name);
					b.name = "4";
					break;
				case "4":
					SetClothes(b.name);
					b.name = "5";
					break;
				case "5":
					SetClothes(b.name);
					b.name = "7";
					break;
				case "6":
					SetClothes(b.name);
					b.name = "7";
					break;
				case "7":
					SetClothes(b.name);
					b.name = "8";
					break;
				case "8":
					SetClothes(b.name);
					b.name = "0";
					break;
				case "0":
					SetClothes(b.name);
					b.name = "1";
					break;
			}

			


		}


		public void SetTestHairType()
		{
			if (listTestHairType == null)
			{
				listTestHairType = new List<string>(GlobalVariables.storyBook.dicHairType.Keys);
			}
			countHairType++;
			if (countHairType == listTestHairType.Count)
			{
				countHairType = 0;
			}

			SetHair(GlobalVariables.storyBook.GetHairType(listTestHairType[countHairType]));
		}

		public void SetTestAccessories()
        {
			if (listTestAccessories == null)
			{
				listTestAccessories = new List<string>(GlobalVariables.storyBook.dicHairAccessories.Keys);
			}
			countAccessories++;
			if (countAccessories == listTestAccessories.Count)
			{
				countAccessories = 0;
			}
			SetAccessories(GlobalVariables.storyBook.GetHairAccessories(listTestAccessories[countAccessories]));


		}


		public bool isTalk;
		public void TestTalk(Button b)
		{
			if (b.image.color.g>0)
			{
				tempTestActor.isTalk = true;
				b.image.color = Color.red;
			}
			else
			{
				tempTestActor.isTalk = false;
				b.image.color = Color.green;
			}
			tempTestActor.RefreshTalk();
		}

		#region PomocneFunkcije
		public void RefreshTalk()
		{
			if (isTalk)
			{
				tempTestActor.Talk(true);
			}
			else
			{
				tempTestActor.Talk(false);
			}
		}
		#endregion


	}

}
