/*
 * Turns a 2D character's clothing and accessory objects on and off and tints the visible sprites.
 * Two outfit modes share state. In predefined mode, one entry of clothes is shown whole and
 * coloured from predefinedColors according to each piece's parent name. In custom mode, five slots
 * (dress, jacket, top, bottom, scarf) are filled from the predefined category arrays by
 * currentlyEquipped and tinted from currentColors. ChangeClothes switches between the modes
 * through outfitOption and predefinedEquipped, while the coroutine started from Start later copies
 * the slots into the equipped fields and repaints them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using Anima2D;

namespace Blog{
    public class ActorClothesControl : MonoBehaviour{
        [Header("Clothes in XML order:")]
        public GameObjectList[] clothes;
        public GameObject[] earrings;
        public GameObject[] necklaces;
        public GameObject[] glasses;

        public GameObjectList[] predefinedDresses;
        public GameObjectList[] predefinedJackets;
        public GameObjectList[] predefinedTops;
        public GameObjectList[] predefinedBottoms;
        public GameObjectList[] predefinedScarfs;

        /// <summary>
        /// Slot order is 0 dress, 1 jacket, 2 top, 3 bottom, 4 scarf; once filled, code reads
        /// indices 0 to 4, so fewer than five entries throws ArgumentOutOfRangeException.
        /// </summary>
        public List<GameObjectList> currentOutfit;

        /// <summary>
        /// Parallel per-slot lists: custom mode reads entries 0 to 4 of both, and PaintClothes
        /// takes one colour per currentOutfit entry, so currentColors must be at least as long as
        /// currentOutfit.
        /// </summary>
        public List<int> currentlyEquipped = new List<int>();
        public List<Color> currentColors = new List<Color>();
        private List<GameObjectList> previousOutfit = new List<GameObjectList>();
        public GameObjectList equippedDress;
        public GameObjectList equippedJacket;
        public GameObjectList equippedTop;
        public GameObjectList equippedBottom;
        public GameObjectList equippedScarf;
        public GameObject [] coatRemoveObjects;

        public int outfitOption; // 0 for predefined, 1 for custom

        bool predefinedEquipped;
        int predefinedInd;

        public List<ColorPallete> predefinedColors;

        private int selectedclothes = 0;
        
        void Start() {
            ClothesSettingFunc();
        }

        public void ClothesSettingFunc(){
            // In RatingScene the coroutine never starts, so the equipped fields stay unset and
            // nothing is repainted there.
            if(SceneManager.GetActiveScene().name != "RatingScene") StartCoroutine(ClothesSetting());
        }

        public IEnumerator ClothesSetting(){
            // currentOutfit is read only after a 0.05 second delay, so it sees whatever was
            // assigned before the delay ends.
            yield return new WaitForSeconds(0.05f);

            if(!predefinedEquipped){
                equippedDress = currentOutfit[0];
                equippedJacket = currentOutfit[1];
                equippedTop = currentOutfit[2];
                equippedBottom = currentOutfit[3];
                equippedScarf = currentOutfit[4];
            }else{
                // The predefined branch uses fixed indices (dress 1, every other category 0) and
                // does not consult predefinedInd.
                equippedDress = predefinedDresses[1];
                equippedJacket = predefinedJackets[0];
                equippedTop = predefinedTops[0];
                equippedBottom = predefinedBottoms[0];
                equippedScarf = predefinedScarfs[0];
            }

            // Paints from currentOutfit, not from the equipped fields just assigned.
            PaintClothes();
        }

        public void ChangeClothes(string id) {
            if (outfitOption == 0){ //predefined

            predefinedEquipped = true;
            predefinedInd = int.Parse(id);

            // Custom pieces are hidden before the predefined outfit is shown; null slots are
            // skipped.
            if (currentOutfit.Count > 0){
                for (int i = 0; i < 5; i++) {
                    if(currentOutfit[i] != null) currentOutfit[i].Dequip();
                }
            }

            Debug.Log("Upadam u predefinisane");
            int ind = int.Parse(id);
            selectedclothes = ind;

            SetOutfitOption(0);

            // Exactly the entry matching id is activated and painted with predefinedColors of the
            // same index, so id "2" shows clothes[2] coloured by predefinedColors[2] and hides all
            // others. An id past the array end hides everything.
            for (int i = 0; i < clothes.Length; i++) { //ovde azuriramo objekte predefinisane
                if (i == ind){
                foreach (GameObject go in clothes[ind].outfit) {
                    go.SetActive(true);
                    PaintPredefinedPart(go, ind);
               }
                }
                else{
                    foreach (GameObject go in clothes[i].outfit) {
                        go.SetActive(false);
                    }
                }


            }

            // The five empty placeholders keep later 0 to 4 indexing valid, and because the custom
            // branch builds slots only from an empty list, it will not rebuild them after this.
            if (currentOutfit.Count == 0){ //predefinisana nemamo na sta da se dequipuje pa popunjavamo sa nulama
                for (int i = 0; i < 5; i++) {
                    currentOutfit.Add(new GameObjectList());
                }
            }

            }else if (outfitOption == 1){ //custom

            predefinedEquipped = false;
            Debug.Log("Upadam u custom");
            // Hides the last predefined outfit chosen, which is entry 0 if none was picked yet.
            clothes[selectedclothes].Dequip();

            if (currentOutfit.Count == 0){ //custom outfit pokusao da se dequipuje. prvi put je null pa ce da se popuni opfit sa svim delovima
                bool coatA = false; //za specialan slucaj gde ovog outfita ne smeju da budu obe ruke
                for (int i = 0; i < 5; i++) {
                    currentOutfit.Add(EquipClothes(i, currentlyEquipped[i], currentColors[i]));
                    // A nonzero dress id sets coatA, after which top and bottom are activated and
                    // immediately dequipped but still stored. For example, currentlyEquipped
                    // {3,0,1,2,0} shows dress 3 while tops[1] and bottoms[2] end up hidden.
                    if(i == 0 && currentlyEquipped[i] != 0) coatA = true;

                    if((coatA && i == 2) || (coatA && i == 3)){
                        currentOutfit[i].Dequip();
                    }
                }
            }
            }
            
        }

        /// <summary>
        /// Shows only the earring at id and hides the rest, skipping null entries; int.Parse throws
        /// FormatException on non-numeric text, and an out-of-range id hides all.
        /// </summary>
        public void ChangeEarrings(string id) {
            for (int i = 0; i < earrings.Length; i++) {
                if (i == int.Parse(id)) {
                    if (earrings[i] != null)
                        earrings[i].SetActive(true);
                }
                else {
                    if (earrings[i] != null)
                        earrings[i].SetActive(false);
                }

            }
        }
        
        /// <summary>
        /// Same one-active rule as earrings, applied to glasses.
        /// </summary>
        public void ChangeGlasses(string id) {
            for (int i = 0; i < glasses.Length; i++) {
                if (i == int.Parse(id)) {
                    if (glasses[i] != null)
                        glasses[i].SetActive(true);
                }
                else {
                    if (glasses[i] != null)
                        glasses[i].SetActive(false);
                }

            }
        }
        
          /// <summary>
          /// Same one-active rule as earrings, applied to necklaces.
          /// </summary>
          public void ChangeNecklaces(string id) {
            for (int i = 0; i < necklaces.Length; i++) {
                if (i == int.Parse(id)) {
                    if (necklaces[i] != null)
                        necklaces[i].SetActive(true);
                }
                else {
                    if (necklaces[i] != null)
                        necklaces[i].SetActive(false);
                }

            }
        }
        
        /// <summary>
        /// These accessors only read or write the mode flag and index; setting them does not change
        /// any visible object.
        /// </summary>
        public bool GetPredefinedEquipped() {
            return predefinedEquipped;
        }

        public int GetPredefinedInd() {
            return predefinedInd;
        }

        public void SetPredefinedEquipped(bool b) {
            predefinedEquipped = b;
        }

        public void SetPredefinedInd(int i) {
            predefinedInd = i;
        }

        /// <summary>
        /// Maps slot k to its category, with any k outside 0 to 4 falling back to dresses. It
        /// activates the chosen pieces without painting them and throws IndexOutOfRangeException if
        /// id exceeds the category array.
        /// </summary>
        public GameObjectList EquipClothes(int k, int id, Color col) {
            GameObjectList [] selected;

            switch(k){
                case 0:
                selected = predefinedDresses;
                break;

                case 1:
                selected = predefinedJackets;
                break;

                case 2:
                selected = predefinedTops;
                break;

                case 3:
                selected = predefinedBottoms;
                break;

                case 4:
                selected = predefinedScarfs;
                break;

                default:
                selected = predefinedDresses;
                break;
            }

            foreach (GameObject go in selected[id].outfit) {
                go.SetActive(true);
            }

            return selected[id];

        }

        /// <summary>
        /// Equips or dequips clothes[id] and sets every coatRemoveObjects entry to the opposite
        /// state, so adding hides them and removing shows them.
        /// </summary>
        public void AddRemoveClothes(string id, bool add) {
            if (add) clothes[int.Parse(id)].Equip(); else clothes[int.Parse(id)].Dequip();
            foreach (GameObject go in coatRemoveObjects) go.SetActive(!add);
        }

        /// <summary>
        /// Any value other than 0 selects custom mode.
        /// </summary>
        public void SetOutfitOption(int i) {
            if (i == 0){ //predefinisani
                outfitOption = 0;
            }else{ //custom
                outfitOption = 1; //custom
                }
        }

        //zoove se na sve opcije predefinisanih iz slidera
        public void PaintClothes(){
            // counter pairs the nth slot with the nth colour, so list order must match.
            int counter = 0;
            foreach(GameObjectList elem in currentOutfit){
                elem.Paint(currentColors[counter]);
                counter++;
            }
        }

        //zoove se samo kada je su neke od boja lockovane na predefinisanim
        public void PaintPredefinedPart(GameObject go, int i){
            // The colour is chosen from the parent object's name. Pieces under the top-body
            // holders take dressColor if their own name contains "Haljina" and topColor otherwise.
            // The object needs a parent and a SpriteMeshInstance component.
            if (go.transform.parent.gameObject.name == "Gornji_Delovi" || go.transform.parent.gameObject.name == "HOLDER_RukaviL"
            || go.transform.parent.gameObject.name == "HOLDER_RukaviD"
            || go.transform.parent.gameObject.name == "HOLDER_NadlakticaL" || go.transform.parent.gameObject.name == "HOLDER_PodlakticaL"
            || go.transform.parent.gameObject.name == "HOLDER_RukaKuk_Gore" || go.transform.parent.gameObject.name == "HOLDER_RukaKuk_Dole")
            {
                if(go.name.Contains("Haljina")){
                    go.GetComponent<SpriteMeshInstance>().color = predefinedColors[i].dressColor;
                }else{
                    go.GetComponent<SpriteMeshInstance>().color = predefinedColors[i].topColor;
                }
            }

            // Pieces under jacket holders take jacketColor, Donji_Delovi and Farmerke take
            // bottomColor, Marame takes scarfColor, and pieces under any other parent keep their
            // current colour.
            if (go.transform.parent.gameObject.name == "Jakne" || go.transform.parent.gameObject.name == "Jakne_RukaL"
            || go.transform.parent.gameObject.name == "Jakne_RukaD" || go.transform.parent.gameObject.name == "Jakne_NadlakticaL"
            || go.transform.parent.gameObject.name == "Jakne_PodlakticaL" || go.transform.parent.gameObject.name == "Jakne_RukaKuk_Gore"
            || go.transform.parent.gameObject.name == "Jakne_RukaKuk_Dole" || go.transform.parent.gameObject.name == "Zadnji_delovi_odece")
            {
                go.GetComponent<SpriteMeshInstance>().color = predefinedColors[i].jacketColor;
            }

            if (go.transform.parent.gameObject.name == "Donji_Delovi" || go.transform.parent.gameObject.name == "Farmerke")
            {
                go.GetComponent<SpriteMeshInstance>().color = predefinedColors[i].bottomColor;
            }

            if (go.transform.parent.gameObject.name == "Marame")
            {
                go.GetComponent<SpriteMeshInstance>().color = predefinedColors[i].scarfColor;
            }
        }

    }
}
