/*
 * Drives an avatar editor screen built on Unity. Awake fills the hair, eye, eyebrow, shade, skin,
 * lip and clothes-color scroll lists from the dictionaries in GlobalVariables.storyBook by cloning
 * a hidden template child. Start applies the saved avatar from GlobalVariables to actorMe, marks
 * the matching list items, and sets lock state from an Unlocks.xml file under persistentDataPath
 * and from PlayerPrefs. Each picker callback applies its choice to actorMe at once, keeps it as a
 * pending key in the private choose* strings, deselects the previously picked item and records
 * where the item sits in Unlocks.xml. Nothing reaches GlobalVariables until SetAllParamOK, reached
 * through OkButton, which also saves the outfit through Parser; Revert instead restores the
 * startClothesData snapshot and reapplies the saved keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using System.Xml.Linq;
using System.Xml;
using System.IO;
using UnityEngine.EventSystems;

namespace Blog
{

    /// <summary>
    /// MonoBehaviour that owns every list, picker and unlock step of the avatar editor. Its
    /// references are assigned in the Inspector, and the list content objects must already exist
    /// when Awake runs, because Awake reads their children.
    /// </summary>
    public class EditorChapterManager : MonoBehaviour
    {
        public GameObject hairTypeContent;
        public GameObject hairColorContent; // Content lista boja
        public GameObject hairColorContent2; // Content lista boja
        public GameObject eyesContent;
        /// <summary>
        /// Decides which eye DetermineEye paints. 0 paints only the first eye, 1 paints both, and 2
        /// paints only the second. 4 paints the first eye on the next tap and the second on the tap
        /// after, then falls back to 0. Start forces this to 4 whatever value the Inspector holds.
        /// </summary>
        public int eyeColorOption = 4;
        public GameObject eyebrowColorContent;
        public GameObject shadeColorContent;
        public GameObject skinContent;
        public GameObject lipsContent;
        public GameObject clothesContent;
        public GameObject clothesColorContent;
        public GameObject dressesContent;
        public GameObject jacketsContent;
        public GameObject topsContent;
        public GameObject bottomsContent;
        public GameObject scarfContent;
        public GameObject earringContent;
        public GameObject glassesContent;
        public GameObject necklaceContent;
        public GameObject snapHairAccessories;
        /// <summary>
        /// The submenu panel that is currently shown. Each open method hides it before showing
        /// another one. It is null until the first submenu is opened, unless the Inspector sets it.
        /// </summary>
        public GameObject openSubCategoryMenu;
        /// <summary>
        /// Shown again by CloseClothesSubMenu, which then fires the onClick of this object's first
        /// child's Button.
        /// </summary>
        public GameObject desniHolder;

        /// <summary>
        /// Materials for hair chips whose storyBook shader tag is "vivid" or "hard". LoadHairColor
        /// clones one of them per chip, so tinting one chip's material changes neither the other
        /// chips nor these assets.
        /// </summary>
        public Material hairVivid;
        public Material hairHard;

        public HairType selectedHair;

        /// <summary>
        /// The clothing slot the editor acts on: 1 dress, 2 jacket, 3 top, 4 bottom, 5 scarf.
        /// EquipClothes switches on this value. The value minus one indexes currentOutfit,
        /// currentColors and currentlyEquipped, so a top (3) reads and writes index 2.
        /// </summary>
        public int clothesColoringOption = 0;

        public GameObjectList itemToPaint;

        /// <summary>
        /// Shown by OpenClothesSubMenu when the actor is not in outfitOption 0.
        /// </summary>
        public GameObject HolderZaBojeOdece;

        /// <summary>
        /// Pending keys, one per appearance part. SetStartParameter loads them from the saved
        /// avatar, the picker callbacks overwrite them, and only SetAllParamOK writes them back to
        /// GlobalVariables. Leaving the editor without that call therefore keeps the saved avatar
        /// as it was.
        /// </summary>
        private string chooseHairType = "0";
        private string chooseHairColor = "0";
        private string chooseHairColor2 = "0";
        private string chooseEyeColor = "0";
        private string chooseEyebrowColor = "0";
        private string chooseEyeColor2 = "0";
        private string chooseShadeColor = "0";
        private string chooseClothesType = "0";
        private string chooseClothesColor = "0";
        private string chooseSkinColor = "0";
        private string chooseLipsColor = "0";
        private string chooseEarringType = "0";
        private string chooseGlassesType = "0";
        private string chooseNecklaceType = "0";

        /// <summary>
        /// The outfit as it stood when the editor opened. SetStartParameter(false) fills it and
        /// RevertClothes reads it back.
        /// </summary>
        public ClothesData startClothesData;

        /// <summary>
        /// lastSelected is the latest picked list item and lastUnlockedSelected the latest usable
        /// one. When the two differ, SelectedCategory and OkButton re-select an item so that a
        /// locked choice does not stay on the avatar. The skin loop in SetStartParameter seeds both
        /// with the saved skin chip.
        /// </summary>
        public EditorScrollItem lastUnlockedSelected;
        public EditorScrollItem lastSelected;

        /// <summary>
        /// The address of the last picked item inside Unlocks.xml: Root, then selectedCat, then
        /// selectedSubCat, then every element named unitName. The pickers set names that match
        /// GenerateUnlocksState's layout. For example, SetEarringType sets Accessories, Earring and
        /// Earrings, which is the path UpdateUnlocks then walks.
        /// </summary>
        private string selectedCat;
        private string selectedSubCat;
        private string unitName;

        [HideInInspector]
        public bool notPurchasedClothesSelected = false;

        public Button okButton;
        /// <summary>
        /// pseudoOk's onClick listeners run as the last step of OkButton.
        /// </summary>
        public Button pseudoOk;

        /// <summary>
        /// Read by OkButton. When this is false, the selection is rolled back to a usable item
        /// before anything is committed.
        /// </summary>
        public bool lastSelectedIsUnlocked;

        public GameObject unlockPanel;

        public GameObject coinParticle;

        public ActorControl actorMe;

        public Button btnReset;

        public TextMeshProUGUI textMyAvatarName;
        public TMP_InputField textMyAvatarNameInput;

        /// <summary>
        /// Alternation flag for eyeColorOption 4. True means the next tap paints the first eye.
        /// Only DetermineEye changes it, and only to false.
        /// </summary>
        private bool left = true;

        /// <summary>
        /// True when the saved avatar has two different hair colors. In that case SetStartParameter
        /// also marks the chosen chip in the second hair color list.
        /// </summary>
        public bool ombre = false;

        /// <summary>
        /// The category button highlighted now. SelectedCategory switches it off before it
        /// highlights the next button.
        /// </summary>
        public EditorButton oldCategory;

        /// <summary>
        /// Builds every generated list before Start runs, so that SetStartParameter and UnlockItems
        /// find the cloned chips among the content children. LoadClothesType only marks an existing
        /// item and creates nothing.
        /// </summary>
        private void Awake()
        {
            LoadHairType();
            LoadHairColor(); // Punjenje Scroll liste boja kose
            LoadEyeColor();
            LoadEyebrowColor();
            LoadShadeColor();
            LoadClothesType();
            LoadSkinColor();
            LoadLipsColor();
            LoadClothesColor();
            // Re-reads the unlock state whenever the unlock-all purchase event fires. OnDestroy
            // removes this handler, so a destroyed editor is no longer called back.
            InAppPurchaser.OnUnlockAllBought += ReadUnlockState;

        }
        /// <summary>
        /// Applies the saved avatar to actorMe and to the lists, then applies the lock state.
        /// UnlockItems runs after SetStartParameter and counts list children, so it depends on the
        /// lists that Awake built.
        /// </summary>
        void Start()
        {
            SetBtnMyAvatarName();
            // Resets eye picking, so the next two eye taps go to the first eye and then to the
            // second.
            eyeColorOption = 4;
            // Passing false also applies the saved clothes and takes the startClothesData
            // snapshot.
            SetStartParameter(false);
            actorMe.ChangeEmotion("Neutral");
            btnReset.gameObject.SetActive(false);

            // Runs after the selections are made, so items are unlocked on top of the selection
            // already shown.
            UnlockItems();
            unlockPanel.SetActive(false);
        }
        private void OnDestroy()
        {
            InAppPurchaser.OnUnlockAllBought -= ReadUnlockState;
        }

        /// <summary>
        /// Shows the stored player name in both the label and the input field, so editing starts
        /// from the current name.
        /// </summary>
        private void SetBtnMyAvatarName()
        {
            textMyAvatarName.text = GlobalVariables.strMyName;
            textMyAvatarNameInput.text = GlobalVariables.strMyName;
        }

        /// <summary>
        /// Stores the text of the given label as the player name, then refreshes both fields from
        /// the value GlobalVariables now holds.
        /// </summary>
        public void SetMyAvatarName(TextMeshProUGUI txtName)
        {
            GlobalVariables.SetMyName(txtName.text);
            SetBtnMyAvatarName();
        }

        /// <summary>
        /// Ucitava sve vrednosti za sve elemente izgleda avatara
        /// </summary>
        public void SetStartParameter(bool forRevert)
        {
            // The saved keys are copied first. Even if the player picks nothing, SetAllParamOK
            // then writes the same avatar back.
            chooseHairType = GlobalVariables.GetAvatartHairTypeKey();
            chooseHairColor = GlobalVariables.GetAvatartHairColorKey();
            chooseHairColor2 = GlobalVariables.GetAvatartHairColorKey2();
            chooseEyeColor = GlobalVariables.GetAvatartEyeColorKey();
            chooseEyebrowColor = GlobalVariables.GetAvatarEyebrowColorKey();
            chooseEyeColor2 = GlobalVariables.GetAvatarEyeColorKey2();
            chooseShadeColor = GlobalVariables.GetAvatarShadeColorKey();
            chooseSkinColor = GlobalVariables.GetAvatartSkinColorKey();
            chooseLipsColor = GlobalVariables.GetAvatartLipsColorKey();
            chooseClothesType = GlobalVariables.GetAvatartClothesTypeKey();
            chooseEarringType = GlobalVariables.GetAvatarEarringTypeKey();
            chooseGlassesType = GlobalVariables.GetAvatarGlassesTypeKey();
            chooseNecklaceType = GlobalVariables.GetAvatarNecklaceTypeKey();



            // Ombre is only switched on here, never off. A true value set earlier by
            // ChangeOmbreStatus therefore survives a revert.
            if (GlobalVariables.GetAvatartHairColorKey() != GlobalVariables.GetAvatartHairColorKey2())
            {
                ombre = true;
            }

            // Every saved part is applied to actorMe, so the preview matches the saved avatar
            // before any list is touched.
            actorMe.SetHair(GlobalVariables.GetAvatartHairType());
            actorMe.SetHairColor(GlobalVariables.GetAvatartHairColor());
            actorMe.SetHairColor2(GlobalVariables.GetAvatartHairColor2());
            actorMe.SetEyeColor(GlobalVariables.GetAvatartEyeColor().col);
            actorMe.SetEyeColor2(GlobalVariables.GetAvatarEyeColor2().col);
            actorMe.SetEyebrowColor(GlobalVariables.GetAvatarEyebrowColor().col);
            actorMe.SetShadeColor(GlobalVariables.GetAvatarShadeColor().col);
            actorMe.SetSkinColor(GlobalVariables.GetAvatartSkinColor().col);
            actorMe.SetLipsColor(GlobalVariables.GetAvatartLipsColor().col);
            // On a revert, RevertClothes has already restored the outfit lists and called
            // SetClothes, so this step is skipped.
            if (!forRevert)
                actorMe.SetClothes(GlobalVariables.GetAvatartClothesType().idClothes);
            actorMe.SetEarrings(GlobalVariables.GetAvatarEarringType().idEarring);
            actorMe.SetGlasses(chooseGlassesType);
            actorMe.SetNecklace(chooseNecklaceType);

            // The snapshot is taken only on the first load. Revert therefore always returns to the
            // outfit the editor opened with, not to the state after an earlier revert.
            if (!forRevert)
            startClothesData.Copy(StoreClothesData());

            // Selektujemo u listi izabrani tip kose
            int count = -1;  // brojac dece
            // count starts at -1 so that the hidden template, taken to be the first child, is
            // counted off before the clones. Each child that is not the match moves count on by
            // one. With saved id "2" the walk goes: template (-1 to 0), "0" (0 to 1), "1" (1 to
            // 2), and then child "2" is selected. Every other child is deselected, the template
            // included.
            foreach (Transform tr in hairTypeContent.transform)
            {
                if (count.ToString() == GlobalVariables.GetAvatartHairType().idHairType)
                {
                    if (!tr.name.Contains("Item"))
                    {
                        // This is the item at the saved index. A matching child whose name
                        // contains "Item" is passed over and does not move count.
                        tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        count++;
                    }


                }
                else
                {
                    tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    count++;
                }
            }
            // Selektujemo u listi izabranu boju kose
            count = -1;  // brojac dece
            // Same index walk as the hair types, matched against the saved first hair color id.
            foreach (Transform tr in hairColorContent.transform) // Content liste boja
            {
                // pretrise decu kontenta dok ne dodje do dece objekta izabrane boje kose
                if (count.ToString() == GlobalVariables.GetAvatartHairColor().idCol)
                {
                    if (!tr.name.Contains("Item"))
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        count++;
                    }


                }
                else
                {
                    tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    count++;
                }
            }

            // Selektujemo u listi izabranu boju kose
            if (ombre)
            {
                // The second color list is synced only when the two saved hair colors differ.
                count = -1;  // brojac dece
                foreach (Transform tr in hairColorContent2.transform) // Content liste boja
                {
                    // pretrise decu kontenta dok ne dodje do dece objekta izabrane boje kose
                    if (count.ToString() == GlobalVariables.GetAvatartHairColor2().idCol)
                    {
                        if (!tr.name.Contains("Item"))
                        {
                            tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                            count++;
                        }


                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }
            }

            // Selektujemo u listi izabranu boju obrva
            count = -1;  // brojac dece
            // Same walk for eyebrow chips, starting at -1 to step over the template.
            foreach (Transform tr in eyebrowColorContent.transform) // Content liste boja
            {
                if (count.ToString() == GlobalVariables.GetAvatarEyebrowColor().idCol)
                {
                    if (!tr.name.Contains("Item"))
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        count++;
                    }

                }
                else
                {
                    tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    count++;
                }
            }
            // Selektujemo u listi izabranu boju senke
            count = -1;  // brojac dece
            // Same walk for shade chips.
            foreach (Transform tr in shadeColorContent.transform) // Content liste boja
            {
                if (count.ToString() == GlobalVariables.GetAvatarShadeColor().idCol)
                {
                    if (!tr.name.Contains("Item"))
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        count++;
                    }

                }
                else
                {
                    tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    count++;
                }
            }

            // The clothes-type list is synced only in outfitOption 0. This walk starts at 0, so
            // the first child counts as index 0.
            if (actorMe.actorClothesControl.outfitOption == 0)
            {
                // Selektujemo u listi izabrani tip odece
                count = 0;  // brojac dece
                foreach (Transform tr in clothesContent.transform)
                {
                    if (count.ToString() == GlobalVariables.GetAvatartClothesType().idClothes)
                    {
                        if (!tr.name.Contains("Item"))
                        {
                            tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                            count++;
                        }
                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }
            }

            // The piece lists are synced only when no predefined full outfit is on.
            // currentlyEquipped holds one index per slot: 0 dress, 1 jacket, 2 top, 3 bottom, 4
            // scarf. This is the same order EquipClothes uses.
            if (!actorMe.actorClothesControl.GetPredefinedEquipped())
            {
                // Selektujemo u listi izabrani tip odece haljine
                count = 0;  // brojac dece
                foreach (Transform tr in dressesContent.transform)
                {
                    // Dress index 0 means no dress, so every dress item is deselected. Otherwise
                    // the item whose name equals the index is marked without invoking and kept in
                    // oldDressItem, so the next EquipClothes can deselect it.
                    if (actorMe.actorClothesControl.currentlyEquipped[0] == 0)
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                    else if (tr.name == actorMe.actorClothesControl.currentlyEquipped[0].ToString())
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().SelectWithoutInvoking();
                        oldDressItem = tr.gameObject.GetComponent<EditorScrollItem>();
                        count++;
                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }
                // Selektujemo u listi izabrani tip odece jakne
                count = 0;  // brojac dece
                // Jackets are matched by position: the child at position currentlyEquipped[1],
                // counting from 0, is marked and remembered.
                foreach (Transform tr in jacketsContent.transform)
                {
                    // pretrise decu kontenta dok ne dodje do dece objekta izabrane odece                    

                    if (count == actorMe.actorClothesControl.currentlyEquipped[1])
                    {
                        if (!tr.name.Contains("Item"))
                        {
                            tr.gameObject.GetComponent<EditorScrollItem>().SelectWithoutInvoking();
                            oldJacketItem = tr.gameObject.GetComponent<EditorScrollItem>();
                            count++;
                        }


                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }
                // Selektujemo u listi izabrani tip odece top
                count = 0;  // brojac dece
                // Tops are shown as selected only when no dress is worn; while a dress is on,
                // every top item is cleared.
                foreach (Transform tr in topsContent.transform)
                {
                    if (actorMe.actorClothesControl.currentlyEquipped[0] == 0)
                    {
                        if (count == actorMe.actorClothesControl.currentlyEquipped[2])
                        {
                            if (!tr.name.Contains("Item"))
                            {
                                tr.gameObject.GetComponent<EditorScrollItem>().SelectWithoutInvoking();
                                oldTopItem = tr.gameObject.GetComponent<EditorScrollItem>();
                                count++;
                            }
                        }
                        else
                        {
                            tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                            count++;
                        }


                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }
                // Selektujemo u listi izabrani tip odece donji deo
                count = 0;  // brojac dece
                // Bottoms follow the same rule as tops, using slot 3.
                foreach (Transform tr in bottomsContent.transform)
                {
                    if (actorMe.actorClothesControl.currentlyEquipped[0] == 0)
                    {
                        if (count == actorMe.actorClothesControl.currentlyEquipped[3])
                        {
                            if (!tr.name.Contains("Item"))
                            {
                                tr.gameObject.GetComponent<EditorScrollItem>().SelectWithoutInvoking();
                                oldBottomItem = tr.gameObject.GetComponent<EditorScrollItem>();
                                count++;
                            }
                        }
                        else
                        {
                            tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                            count++;
                        }


                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }

                count = 0;  // brojac dece
                // Scarfs are matched by position against slot 4, whether or not a dress is worn.
                foreach (Transform tr in scarfContent.transform)
                {
                    if (count == actorMe.actorClothesControl.currentlyEquipped[4])
                    {
                        if (!tr.name.Contains("Item"))
                        {
                            tr.gameObject.GetComponent<EditorScrollItem>().SelectWithoutInvoking();
                            oldScarfItem = tr.gameObject.GetComponent<EditorScrollItem>();
                            count++;
                        }
                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }

                count = 0;  // brojac dece
                // The accessory lists compare their position, counting from 0, with the saved key
                // string. The color lists start at -1 instead.
                foreach (Transform tr in necklaceContent.transform)
                {
                    if (count.ToString() == GlobalVariables.GetAvatarNecklaceTypeKey())
                    {
                        if (!tr.name.Contains("Item"))
                        {
                            tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                            count++;
                        }

                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }

                count = 0;  // brojac dece
                foreach (Transform tr in earringContent.transform)
                {
                    if (count.ToString() == GlobalVariables.GetAvatarEarringTypeKey())
                    {
                        if (!tr.name.Contains("Item"))
                        {
                            tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                            count++;
                        }

                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }

                count = 0;  // brojac dece
                foreach (Transform tr in glassesContent.transform)
                {
                    if (count.ToString() == GlobalVariables.GetAvatarGlassesTypeKey())
                    {
                        if (!tr.name.Contains("Item"))
                        {
                            tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                            count++;
                        }

                    }
                    else
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                        count++;
                    }
                }

            }


            // Selektujemo u listi izabranu boju usana
            count = -1;  // brojac dece
            // Lip chips use the same walk from -1 as the other color lists.
            foreach (Transform tr in lipsContent.transform)
            {
                if (count.ToString() == GlobalVariables.GetAvatartLipsColor().idCol)
                {
                    if (!tr.name.Contains("Item"))
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        count++;
                    }

                }
                else
                {
                    tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    count++;
                }
            }

            // Selektujemo u listi izabranu boju oci
            count = -1;  // brojac dece
            // A chip matching either eye's saved color is selected, so two chips can end up
            // selected. Children that do not match are not deselected in this loop.
            foreach (Transform tr in eyesContent.transform) // Content liste boja
            {
                if (count.ToString() == GlobalVariables.GetAvatartEyeColor().idCol || count.ToString() == GlobalVariables.GetAvatarEyeColor2().idCol)
                {
                    if (!tr.name.Contains("Item"))
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        count++;
                    }

                }
                else
                {
                    count++;
                }
            }

            // Selektujemo u listi izabranu boju koze
            count = -1;  // brojac dece
            foreach (Transform tr in skinContent.transform) // Content liste boja
            {
                if (count.ToString() == GlobalVariables.GetAvatartSkinColor().idCol)
                {
                    if (!tr.name.Contains("Item"))
                    {
                        tr.gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        // The saved skin chip becomes the fallback for rollbacks in
                        // SelectedCategory and OkButton, since that chip is already in use.
                        this.lastSelected = tr.gameObject.GetComponent<EditorScrollItem>();
                        this.lastUnlockedSelected = tr.gameObject.GetComponent<EditorScrollItem>();
                        count++;
                    }

                }
                else
                {
                    tr.gameObject.GetComponent<EditorScrollItem>().Deselect();
                    count++;
                }
            }
        }
        /// <summary>
        /// The category name set by the last picker, such as "Makeup". It is null until a picker
        /// that sets it has run.
        /// </summary>
        public string GetSelectedCat()
        {
            return selectedCat;
        }
        /// <summary>
        /// The subcategory name that pairs with GetSelectedCat.
        /// </summary>
        public string GetSelectedSubCat()
        {
            return selectedSubCat;
        }
        /// <summary>
        /// Clothes are restored first, because SetStartParameter(true) then skips SetClothes and
        /// the snapshot. It relies on RevertClothes having restored them.
        /// </summary>
        public void Revert()
        {
            RevertClothes();
            SetStartParameter(true);
        }

        public void RevertClothes()
        {
            // Returns to the mode stored in the snapshot. Any non-zero snapshot mode counts as
            // piece mode 1.
            if (startClothesData.outfitOption == 0)
            {
                actorMe.actorClothesControl.outfitOption = 0;
            }
            else
            {
                actorMe.actorClothesControl.outfitOption = 1;

                // In piece mode, every piece in currentOutfit is taken off and the list is emptied
                // before the snapshot lists are applied.
                foreach (GameObjectList gm in actorMe.actorClothesControl.currentOutfit)
                    gm.Dequip();
                actorMe.actorClothesControl.currentOutfit.Clear();

            }

            // new List copies the snapshot's entries. Later edits to the actor's lists then leave
            // startClothesData unchanged, and a second revert still works.
            actorMe.actorClothesControl.currentlyEquipped = new List<int>(startClothesData.indexes);
            actorMe.actorClothesControl.currentColors = new List<Color>(startClothesData.colors);

            // Applies the restored indexes, then the restored colors, to the actor.
            actorMe.actorClothesControl.ClothesSettingFunc();
            actorMe.actorClothesControl.PaintClothes();

            // The saved clothes type from GlobalVariables goes back on last.
            actorMe.SetClothes(GlobalVariables.GetAvatartClothesType().idClothes);
        }

        //**************** HAIR TYPE ****************//

        public void ChangeOmbreStatus(bool status)
        {
            // Set from the UI. Within this class only SetStartParameter reads it, to decide
            // whether the second hair color list is synced.
            ombre = status;
        }

        /// <summary>
        /// Switches the highlighted category. Before it leaves the old category, it closes the hair
        /// style panel if the old category was the hair button. If the last pick was a locked item,
        /// it also selects a usable one so the locked look does not stay on the avatar.
        /// </summary>
        public void SelectedCategory(GameObject button)
        {
            if (oldCategory != null)
            {
                if (oldCategory.gameObject.name == "ButtonFrizura")

                {
                    // GameObject.Find only returns active objects, so this needs the panel to be
                    // shown while its category is open.
                    GameObject.Find("HairStyle").SetActive(false);
                    GameObject.Find("DonjiHolder").GetComponent<Animator>().SetTrigger("close2");

                }

                // A locked item was picked last. If it is in the same list as the last usable
                // item, that usable item is selected again.
                if(this.lastSelected!=this.lastUnlockedSelected)
                {

                    if (this.lastSelected.transform.parent == this.lastUnlockedSelected.transform.parent)
                    {
                        this.lastUnlockedSelected.SelectItem();
                    }
                    else
                    {
                        // Otherwise, outside clothing lists, the first real item of the locked
                        // item's list is picked. Child 1 is taken when child 0 is the template.
                        if (this.lastSelected.transform.parent.parent.parent.name != "ScrollClothes")
                        {
                           
                            if (this.lastSelected.transform.parent.GetChild(0).name.Contains("Item"))
                                this.lastSelected.transform.parent.GetChild(1).gameObject.GetComponent<EditorScrollItem>().SelectItem();
                            else
                                this.lastSelected.transform.parent.GetChild(0).gameObject.GetComponent<EditorScrollItem>().SelectItem();
                        }
                        else
                        {
                            Debug.Log("Treba da promenim predef");
                            // In a list three levels under an object named "ScrollClothes", the
                            // first dress is selected instead. clothesColoringOption is forced to
                            // 1, the dress slot, for that selection and restored afterwards.
                            int idx = this.clothesColoringOption;
                            this.clothesColoringOption = 1;
                            // The same template skip applies to the dress list.
                            if (this.dressesContent.transform.GetChild(0).name.Contains("Item"))

                                this.dressesContent.transform.GetChild(1).GetComponent<EditorScrollItem>().SelectItem();
                            else
                                this.dressesContent.transform.GetChild(0).GetComponent<EditorScrollItem>().SelectItem();

                            this.clothesColoringOption = idx;
                        }
                    }

                }
           

                // The old button leaves its active mode only after the rollback has run.
                oldCategory.ChangeMode(false);
            }

            // The given object must carry an EditorButton component.
            oldCategory = button.GetComponent<EditorButton>();
            oldCategory.ChangeMode(true);
            
        }

        public void DequipPremiumClothes()
        {
           
        }

        

            /// <summary>
            /// Called by the slot tabs. Sets which clothing slot EquipClothes and
            /// ColorPickerClothes act on.
            /// </summary>
            public void ChangeClothesColoringOption(int i)
        {
            clothesColoringOption = i;
        }


        /// <summary>
        /// Only one submenu is visible at a time. The new submenu's first child is used as its
        /// category button.
        /// </summary>
        public void OpenSubCategoryMenu(GameObject go)
        {
            if (openSubCategoryMenu != null)
            {
                openSubCategoryMenu.SetActive(false);

            }
            go.SetActive(true);
            openSubCategoryMenu = go;

            SelectedCategory(go.transform.GetChild(0).gameObject);

        }


        /// <summary>
        /// In outfitOption 0 the first child is the category button. In any other mode the second
        /// child is used, the dress slot becomes active and the clothes color holder is shown.
        /// </summary>
        public void OpenClothesSubMenu(GameObject go)
        {
            if (openSubCategoryMenu != null)
            {
                openSubCategoryMenu.SetActive(false);

            }
            openSubCategoryMenu = null;
            go.SetActive(true);
            openSubCategoryMenu = go;
         

            if (actorMe.GetComponent<ActorClothesControl>().outfitOption == 0 )
            {
                SelectedCategory(go.transform.GetChild(0).gameObject);
            }

            else
            {
                SelectedCategory(go.transform.GetChild(1).gameObject);
                this.clothesColoringOption = 1;
                this.HolderZaBojeOdece.SetActive(true);
            }

        }
        /// <summary>
        /// Hides the open submenu and the given panel, then shows desniHolder. It clicks
        /// desniHolder's first button through onClick, so that button's listeners run as if it had
        /// been tapped.
        /// </summary>
        public void CloseClothesSubMenu(GameObject go)
        {
            if (openSubCategoryMenu != null)
            {
                openSubCategoryMenu.SetActive(false);

            }

            go.SetActive(false);
            this.desniHolder.SetActive(true);
          this.desniHolder.transform.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
         
        }


        /// <summary>
        /// Here the given object itself is the category button. openSubCategoryMenu still refers to
        /// the menu it just hid.
        /// </summary>
        public void PredefinedClothes(GameObject go)
        {
            if (openSubCategoryMenu != null)
            {
                openSubCategoryMenu.SetActive(false);

            }
            SelectedCategory(go);

        }
        EditorScrollItem oldhairType;
        public int pageHairType;

        /// <summary>
        /// item.name is the index string that LoadHairType gave the item, such as "3". storyBook
        /// turns it into a hair type.
        /// </summary>
        public void SetHairType(EditorScrollItem item)
        {
            if (oldhairType != null)
            {
                oldhairType.Deselect();
            }
            oldhairType = item;

            actorMe.SetHair(GlobalVariables.storyBook.GetHairType(item.name));
            chooseHairType = item.name;

            // Unlock address for UpdateUnlocks: Basic, HairType, Hair, matching
            // GenerateUnlocksState.
            selectedCat = "Basic";
            selectedSubCat = "HairType";
            unitName = "Hair";
        }

        /// <summary>
        /// One hair type item is generated per sprite, named by its index.
        /// </summary>
        public Sprite[] hairTypes;
        /// <summary>
        /// Clones the HairItem template under the same content, at the template's position and
        /// rotation.
        /// </summary>
        private void LoadHairType()
        {
            GameObject prefab = hairTypeContent.transform.Find("HairItem").gameObject;
            for (int i = 0; i < hairTypes.Length; i++)
            {
                //kreiranje
                GameObject newhairTypeItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, hairTypeContent.transform);
                // The index name is what SetHairType, SetStartParameter and the unlock file all
                // match against.
                newhairTypeItem.name = i.ToString();
                //punjenje parametara
                newhairTypeItem.transform.GetChild(0).GetComponent<Image>().sprite = hairTypes[i];

                //selektovanje
                if (newhairTypeItem.name == GlobalVariables.GetAvatartHairTypeKey())
                {
                    // Only the item whose index equals the saved hair type key is selected.
                    newhairTypeItem.GetComponent<EditorScrollItem>().SelectItem();
                }
                newhairTypeItem.SetActive(true);
            }

            // The template is hidden only after the loop. Each clone was shown explicitly.
            prefab.SetActive(false);
        }

        //**HAIR COLOR**//
        EditorScrollItem oldHairColorItem; // referenca na objekat na kom je kliknuto 
        /// <summary>
        /// The item last picked in the second hair color list. It is deselected when another item
        /// in that list is picked.
        /// </summary>
        EditorScrollItem oldHairColorItem2; // referenca na objekat na kom je kliknuto 
        /// <summary>
        /// Second hair color, used for the ombre look. Applies the color and stores the chip name
        /// as the pending key.
        /// </summary>
        public void ColorPickerHair2(EditorScrollItem b)
        {
            if (oldHairColorItem2 != null)
            {
                oldHairColorItem2.Deselect();
            }

            actorMe.SetHairColor2(GlobalVariables.storyBook.GetHairColor2(b.name));

            chooseHairColor2 = b.name;
            oldHairColorItem2 = b;

        }

        /// <summary>
        /// First hair color. b.name is the chip's color id, set by LoadHairColor.
        /// </summary>
        public void ColorPickerHair(EditorScrollItem b)
        {
            if (oldHairColorItem != null)
            {
                oldHairColorItem.Deselect();
            }

            actorMe.SetHairColor(GlobalVariables.storyBook.GetHairColor(b.name));

            chooseHairColor = b.name;
            oldHairColorItem = b;

        }
        /// <summary>
        /// Ucitava sve izgledom definisane boje cipova za izbor boje ikoske
        /// </summary>
        private void LoadHairColor()
        {
            // Both lists are filled in one loop from their own templates, one chip pair per index.
            GameObject prefab = hairColorContent.transform.Find("ColorItem").gameObject; // ColorItem
            GameObject prefab2 = hairColorContent2.transform.Find("ColorItem2").gameObject; // ColorItem

            
            // Only keys.Length is used, and it sets how many chips each list gets. Colors are
            // fetched by the loop index as a string, so i = 3 asks for GetHairColor("3") and
            // GetHairColor2("3").
            string[] keys = new string[GlobalVariables.storyBook.dicColorHair.Keys.Count];
            GlobalVariables.storyBook.dicColorHair.Keys.CopyTo(keys, 0);

            GlobalVariables.storyBook.dicColorHair2.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length; i++)
            {
                //kreiranje
                GameObject newColItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, hairColorContent.transform);
                GameObject newColItem2 = Instantiate(prefab2, prefab2.transform.position, prefab2.transform.rotation, hairColorContent2.transform);
                //punjenje parametara
                newColItem.transform.GetChild(0).GetComponent<Image>().color = GlobalVariables.storyBook.GetHairColor(i.ToString()).col;
                // The chip and its image child are both named by the color id. The pickers and
                // SetStartParameter read the chip name.
                newColItem.name = GlobalVariables.storyBook.GetHairColor(i.ToString()).idCol;
                newColItem.transform.GetChild(0).name = GlobalVariables.storyBook.GetHairColor(i.ToString()).idCol;


                // "vivid" and "hard" chips give the image its own clone of the matching material,
                // tinted with the chip color. Any other tag keeps the image's default material.
                switch (GlobalVariables.storyBook.GetHairColor(i.ToString()).shader)
                {
                    case "vivid":
                        newColItem.transform.GetChild(0).GetComponent<Image>().material = Instantiate(hairVivid);
                        newColItem.transform.GetChild(0).GetComponent<Image>().material.color = GlobalVariables.storyBook.GetHairColor(i.ToString()).col;
                        break;

                    case "hard":
                        newColItem.transform.GetChild(0).GetComponent<Image>().material = Instantiate(hairHard);
                        newColItem.transform.GetChild(0).GetComponent<Image>().material.color = GlobalVariables.storyBook.GetHairColor(i.ToString()).col;
                        break;

                    default:
                        break;
                }
                newColItem.SetActive(true);

                //selektovanje
                if (GlobalVariables.GetAvatartHairColor().idCol == GlobalVariables.storyBook.GetHairColor(i.ToString()).idCol)
                {
                    // The matching chip becomes the remembered item, so the first pick in this
                    // list deselects it.
                    oldHairColorItem = newColItem.GetComponent<EditorScrollItem>();
                    oldHairColorItem.SelectItem();

                }

                //CIP 2
                newColItem2.transform.GetChild(0).GetComponent<Image>().color = GlobalVariables.storyBook.GetHairColor2(i.ToString()).col;
                newColItem2.name = GlobalVariables.storyBook.GetHairColor2(i.ToString()).idCol;
                newColItem2.transform.GetChild(0).name = GlobalVariables.storyBook.GetHairColor2(i.ToString()).idCol;

                switch (GlobalVariables.storyBook.GetHairColor2(i.ToString()).shader)
                {
                    case "vivid":
                        newColItem2.transform.GetChild(0).GetComponent<Image>().material = Instantiate(hairVivid);
                        newColItem2.transform.GetChild(0).GetComponent<Image>().material.color = GlobalVariables.storyBook.GetHairColor2(i.ToString()).col;
                        break;

                    case "hard":
                        newColItem2.transform.GetChild(0).GetComponent<Image>().material = Instantiate(hairHard);
                        newColItem2.transform.GetChild(0).GetComponent<Image>().material.color = GlobalVariables.storyBook.GetHairColor2(i.ToString()).col;
                        break;

                    default:
                        break;
                }
                newColItem2.SetActive(true);

                //selektovanje
                if (GlobalVariables.GetAvatartHairColor2().idCol == GlobalVariables.storyBook.GetHairColor2(i.ToString()).idCol)
                {
                    oldHairColorItem2 = newColItem2.GetComponent<EditorScrollItem>();
                    oldHairColorItem2.SelectItem();

                }
            }

            // Runs after cloning, so the clones, which were activated one by one, stay visible.
            prefab.SetActive(false); // Sakrivanje prefaba cipa da ne bude vidljiv
            prefab2.SetActive(false);
        }


        //**EYEBROW COLOR**//
        EditorScrollItem oldEyebrowColor; // referenca na objekat na kom je kliknuto 
        /// <summary>
        /// Applies the eyebrow color for the chip's name and sets the unlock address Makeup,
        /// Eyebrows, Eyebrow.
        /// </summary>
        public void ColorPickerEyebrow(EditorScrollItem b)
        {
            if (oldEyebrowColor != null)
            {
                oldEyebrowColor.Deselect();
            }
            actorMe.SetEyebrowColor(GlobalVariables.storyBook.GetEyebrowColor(b.name).col);
            chooseEyebrowColor = b.name;
            oldEyebrowColor = b;

            selectedCat = "Makeup";
            selectedSubCat = "Eyebrows";
            unitName = "Eyebrow";
        }

        private void LoadEyebrowColor()
        {

            GameObject prefab = eyebrowColorContent.transform.Find("EyebrowItem").gameObject;

            // The number of chips follows the hair color dictionary, while the colors come from
            // GetEyebrowColor by index.
            string[] keys = new string[GlobalVariables.storyBook.dicColorHair.Keys.Count];
            GlobalVariables.storyBook.dicColorHair.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length; i++)
            {
                //kreiranje
                GameObject newEyebrowColorItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, eyebrowColorContent.transform);
                //punjenje parametara
                newEyebrowColorItem.transform.GetChild(2).GetComponent<Image>().color = GlobalVariables.storyBook.GetEyebrowColor(i.ToString()).col;
                // Eyebrow chips carry their color image on the third child, not the first.
                newEyebrowColorItem.name = GlobalVariables.storyBook.GetEyebrowColor(i.ToString()).idCol;
                newEyebrowColorItem.transform.GetChild(2).name = GlobalVariables.storyBook.GetEyebrowColor(i.ToString()).idCol;

                newEyebrowColorItem.SetActive(true);

                //selektovanje
                if (GlobalVariables.GetAvatarEyebrowColor().idCol == GlobalVariables.storyBook.GetEyebrowColor(i.ToString()).idCol)
                {
                    oldEyebrowColor = newEyebrowColorItem.GetComponent<EditorScrollItem>();
                    oldEyebrowColor.SelectItem();

                }
            }

            prefab.SetActive(false); // Sakrivanje prefaba cipa da ne bude vidljiv
        }


        //**EYE COLOR**//
        EditorScrollItem oldEyeColorItem; // referenca na objekat na kom je kliknuto 
        EditorScrollItem oldEyeColorItem2; // referenca na objekat na kom je kliknuto 


        /// <summary>
        /// Ucitava sve izgledom definisane boje cipova za izbor boje ikoske
        /// </summary>
        private void LoadEyeColor()
        {


            // One chip per eye color. Both eyes pick from this single list.
            GameObject prefab = eyesContent.transform.Find("EyeItem").gameObject; // ColorItem

            string[] keys = new string[GlobalVariables.storyBook.dicColorEye.Keys.Count];
            GlobalVariables.storyBook.dicColorEye.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length; i++)
            {
                //kreiranje
                GameObject newEyeColItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, eyesContent.transform);

                //punjenje parametara
                newEyeColItem.transform.GetChild(0).GetComponent<Image>().color = GlobalVariables.storyBook.GetEyeColor(i.ToString()).col;
                newEyeColItem.name = GlobalVariables.storyBook.GetEyeColor(i.ToString()).idCol;
                newEyeColItem.transform.GetChild(0).name = GlobalVariables.storyBook.GetEyeColor(i.ToString()).idCol;

                newEyeColItem.SetActive(true);

                //selektovanje
                if (GlobalVariables.GetAvatartEyeColor().idCol == GlobalVariables.storyBook.GetEyeColor(i.ToString()).idCol || GlobalVariables.GetAvatarEyeColor2().idCol == GlobalVariables.storyBook.GetEyeColor2(i.ToString()).idCol)
                {
                    // A chip matches when the index-th first-eye color equals the saved first
                    // color, or the index-th second-eye color equals the saved second color. The
                    // last match becomes the remembered item. oldEyeColorItem2 stays empty until
                    // the first second-eye pick.
                    oldEyeColorItem = newEyeColItem.GetComponent<EditorScrollItem>();
                    oldEyeColorItem.SelectItem();

                }
            }

            prefab.SetActive(false); // Sakrivanje prefaba cipa da ne bude vidljiv
        }

        /// <summary>
        /// Routes an eye chip tap according to eyeColorOption. With the Start value 4, the first
        /// tap paints the first eye and sets left to false. The second tap paints the second eye
        /// and sets the option to 0. Every later tap paints only the first eye until the option
        /// changes. Option 3, or any value not listed, does nothing.
        /// </summary>
        public void DetermineEye(EditorScrollItem esi)
        {
            if (eyeColorOption == 0)
            {
                ColorPickerEye(esi);

            }
            else if (eyeColorOption == 1)
            {
                ColorPickerEye(esi);
                ColorPickerEye2(esi);
            }
            else if (eyeColorOption == 2)
            {
                ColorPickerEye2(esi);
            }
            else if (eyeColorOption == 4)
            {

                if (left)
                {
                    ColorPickerEye(esi);
                    left = false;
                }

                else
                {
                    ColorPickerEye2(esi);
                    eyeColorOption = 0;
                }
            }
        }

        /// <summary>
        /// Applies the first eye color and stores its key. It deselects the item remembered for the
        /// first eye, even when that chip also stands for the second eye.
        /// </summary>
        public void ColorPickerEye(EditorScrollItem b)
        {
            if (oldEyeColorItem != null)
            {
                oldEyeColorItem.Deselect();
            }

            actorMe.SetEyeColor(GlobalVariables.storyBook.GetEyeColor(b.name).col);

            chooseEyeColor = b.name;
            oldEyeColorItem = b;

        }

        /// <summary>
        /// Applies the second eye color from the second-eye table and stores its key. It keeps its
        /// own remembered item, separate from the first eye's.
        /// </summary>
        public void ColorPickerEye2(EditorScrollItem b)
        {
            if (oldEyeColorItem2 != null)
            {
                oldEyeColorItem2.Deselect();
            }

            actorMe.SetEyeColor2(GlobalVariables.storyBook.GetEyeColor2(b.name).col);
            chooseEyeColor2 = b.name;
            oldEyeColorItem2 = b;
        }

        //**SHADE COLOR**//
        EditorScrollItem oldShadeColor;
        /// <summary>
        /// Applies the shade color and sets the unlock address Makeup, Shade, Shades.
        /// </summary>
        public void ColorPickerShade(EditorScrollItem b)
        {
            if (oldShadeColor != null)
            {
                oldShadeColor.Deselect();
            }
            actorMe.SetShadeColor(GlobalVariables.storyBook.GetShadeColor(b.name).col);
            chooseShadeColor = b.name;
            oldShadeColor = b;

            selectedCat = "Makeup";
            selectedSubCat = "Shade";
            unitName = "Shades";

        }
        private void LoadShadeColor()
        {

            GameObject prefab = shadeColorContent.transform.Find("ShadesItem").gameObject;

            // The number of chips comes from the lips color dictionary. The colors are taken from
            // GetShadeColor by index.
            string[] keys = new string[GlobalVariables.storyBook.dicColorLips.Keys.Count];
            GlobalVariables.storyBook.dicColorLips.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length; i++)
            {
                //kreiranje
                GameObject newShadeColorItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, shadeColorContent.transform);
                //punjenje parametara
                newShadeColorItem.transform.GetChild(1).GetComponent<Image>().color = GlobalVariables.storyBook.GetShadeColor(i.ToString()).col;
                // Shade chips carry their color image on child 1.
                newShadeColorItem.name = GlobalVariables.storyBook.GetShadeColor(i.ToString()).idCol;
                newShadeColorItem.transform.GetChild(1).name = GlobalVariables.storyBook.GetShadeColor(i.ToString()).idCol;

                newShadeColorItem.SetActive(true);

                //selektovanje
                if (GlobalVariables.GetAvatarShadeColor().idCol == GlobalVariables.storyBook.GetShadeColor(i.ToString()).idCol)
                {
                    oldShadeColor = newShadeColorItem.GetComponent<EditorScrollItem>();
                    oldShadeColor.SelectItem();

                }
            }

            prefab.SetActive(false); // Sakrivanje prefaba cipa da ne bude vidljiv
        }

        //**CLOTHES COLOR**//
        EditorScrollItem oldClothesColor; // referenca na objekat na kom je kliknuto 
        /// <summary>
        /// Paints the current clothing slot. The slot index is clothesColoringOption minus one, so
        /// with option 2, the jacket, index 1 gets the color.
        /// </summary>
        public void ColorPickerClothes(EditorScrollItem b)
        {
            if (oldClothesColor != null)
            {
                oldClothesColor.Deselect();
            }
            actorMe.SetClothesColor(clothesColoringOption - 1, GlobalVariables.storyBook.GetClothesColor(b.name).col);

            chooseClothesColor = b.name;
            oldClothesColor = b;
        }
        /// <summary>
        /// Unlike the other color lists, the chip for the saved clothes color is only remembered
        /// here, not selected.
        /// </summary>
        private void LoadClothesColor()
        {
            GameObject prefab = clothesColorContent.transform.Find("ColorClothes").gameObject;

            string[] keys = new string[GlobalVariables.storyBook.dicColorClothes.Keys.Count];
            GlobalVariables.storyBook.dicColorClothes.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length ; i++)
            {
                //kreiranje
                GameObject newClothesColorItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, clothesColorContent.transform);
                //punjenje parametara
                newClothesColorItem.transform.GetChild(0).GetComponent<Image>().color = GlobalVariables.storyBook.GetClothesColor(i.ToString()).col;
                newClothesColorItem.name = GlobalVariables.storyBook.GetClothesColor(i.ToString()).idCol;
                newClothesColorItem.transform.GetChild(0).name = GlobalVariables.storyBook.GetClothesColor(i.ToString()).idCol;

                newClothesColorItem.SetActive(true);

                //selektovanje
                if (GlobalVariables.GetAvatarClothesColor().idCol == GlobalVariables.storyBook.GetClothesColor(i.ToString()).idCol)
                {
                    // Keeping this reference lets SelectSelectedColor and the next color pick
                    // deselect it.
                    oldClothesColor = newClothesColorItem.GetComponent<EditorScrollItem>();
                }
            }

            prefab.SetActive(false);
        }

        //Clothes      
        EditorScrollItem oldDressItem;
        /// <summary>
        /// The items last marked in each clothing piece list. EquipClothes deselects them when the
        /// piece changes, and marks the top or bottom item again without invoking when a dress
        /// comes off.
        /// </summary>
        EditorScrollItem oldJacketItem;
        EditorScrollItem oldTopItem;
        EditorScrollItem oldBottomItem;
        EditorScrollItem oldScarfItem;

        /// <summary>
        /// Fills all five piece lists from the actor's predefined arrays, one item per array entry.
        /// </summary>
        private void LoadCustomClothes()
        {
            LoadCustomDresses();
            LoadCustomJackets();
            LoadCustomTops();
            LoadCustomBottoms();
            LoadCustomScarfs();
        }

        /// <summary>
        /// Dresses start at index 1. Index 0 of predefinedDresses is the no-dress entry that
        /// EquipClothes puts back when a top or bottom is chosen, so it gets no item. With 4
        /// dresses, items "1" to "3" are made.
        /// </summary>
        private void LoadCustomDresses()
        {
            GameObject prefab = dressesContent.transform.Find("HaljinaItem").gameObject;
            int length = actorMe.GetComponent<ActorClothesControl>().predefinedDresses.Length;
            for (int i = 1; i < length; i++)
            {
                //kreiranje
                GameObject newDressItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, dressesContent.transform);
                newDressItem.name = i.ToString();
                //punjenje parametara
                newDressItem.SetActive(true);
            }
            prefab.SetActive(false);
        }

        /// <summary>
        /// Jackets, tops, bottoms and scarfs get an item for index 0 as well, unlike dresses.
        /// </summary>
        private void LoadCustomJackets()
        {
            GameObject prefab = jacketsContent.transform.Find("JaknaItem").gameObject;
            int length = actorMe.GetComponent<ActorClothesControl>().predefinedJackets.Length;
            for (int i = 0; i < length; i++)
            {
                //kreiranje
                GameObject newJacketItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, jacketsContent.transform);
                newJacketItem.name = i.ToString();
                newJacketItem.SetActive(true);
            }
            prefab.SetActive(false);
        }

        private void LoadCustomTops()
        {
            GameObject prefab = topsContent.transform.Find("TopItem").gameObject;
            int length = actorMe.GetComponent<ActorClothesControl>().predefinedTops.Length;
            for (int i = 0; i < length; i++)
            {
                //kreiranje
                GameObject newTopItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, topsContent.transform);
                newTopItem.name = i.ToString();
                //punjenje parametara
                newTopItem.SetActive(true);
            }
            prefab.SetActive(false);
        }

        private void LoadCustomBottoms()
        {
            GameObject prefab = bottomsContent.transform.Find("BottomItem").gameObject;
            int length = actorMe.GetComponent<ActorClothesControl>().predefinedBottoms.Length;
            for (int i = 0; i < length; i++)
            {
                //kreiranje
                GameObject newBottomItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, bottomsContent.transform);
                newBottomItem.name = i.ToString();
                //punjenje parametara
                newBottomItem.SetActive(true);
            }

            prefab.SetActive(false);
        }

        private void LoadCustomScarfs()
        {
            GameObject prefab = scarfContent.transform.Find("SalItem").gameObject;
            int length = actorMe.GetComponent<ActorClothesControl>().predefinedScarfs.Length;
            for (int i = 0; i < length; i++)
            {
                //kreiranje
                GameObject newScarfItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, scarfContent.transform);
                newScarfItem.name = i.ToString();
                //punjenje parametara
                newScarfItem.SetActive(true);
            }
            prefab.SetActive(false);
        }

        /// <summary>
        /// Puts the tapped piece on the slot chosen by clothesColoringOption. The item's name is
        /// parsed as the index into the slot's predefined array and written into currentlyEquipped,
        /// so item names must be numbers. For an option outside 1 to 5, the predefined outfit still
        /// comes off and outfitOption becomes 1, but nothing is equipped.
        /// </summary>
        public void EquipClothes(EditorScrollItem esi)
        {

            // A full predefined outfit is never combined with single pieces, so it is taken off
            // and its flag cleared first.
            if (actorMe.actorClothesControl.GetPredefinedEquipped())
            {
                actorMe.actorClothesControl.clothes[actorMe.actorClothesControl.GetPredefinedInd()].Dequip();
                actorMe.actorClothesControl.SetPredefinedEquipped(false);
            }
            ActorClothesControl script = actorMe.GetComponent<ActorClothesControl>();
            script.outfitOption = 1; // predefined

            switch (clothesColoringOption)
            {
                // Dress: the top and bottom come off and their list items are cleared, because a
                // dress replaces both.
                case 1:

                    //*******DRESS*******//

                    //grane poslova ako hoces da obuces predefined haljinu uklonice se ostalo 
                    if (script.equippedTop != null)
                        script.equippedTop.Dequip();
                    if (oldTopItem != null)
                        oldTopItem.Deselect();

                    if (script.equippedBottom != null)
                        script.equippedBottom.Dequip();
                    if (oldBottomItem != null)
                        oldBottomItem.Deselect();

                    //ako zelis da obuces haljinu, svui staru haljinu
                    script.equippedDress.Dequip();
                    // javi skripti koji se prefab nosi
                    script.equippedDress = script.predefinedDresses[int.Parse(esi.gameObject.name)];
                    // currentOutfit, currentColors and currentlyEquipped share the slot index,
                    // here 0 for the dress.
                    script.currentOutfit[clothesColoringOption - 1] = script.equippedDress;
                    // obuci selektovani komad
                    script.equippedDress.Equip();
                    //odmahe oboji haljinu
                    script.equippedDress.Paint(script.currentColors[clothesColoringOption - 1]);
                    //azuriranje o novom index-u nove haljine u izgled 
                    script.currentlyEquipped[clothesColoringOption - 1] = int.Parse(esi.name);
                    // deselektuj objekat koji je bio selektovan, na mestu oldItem referenca je na objekat koji je bio do sada selektovan 
                    if (oldDressItem != null)
                        oldDressItem.Deselect();
                    oldDressItem = esi;

                    // Unlock address for a dress: Clothes, Dress, Dresses.
                    selectedCat = "Clothes";
                    selectedSubCat = "Dress";
                    unitName = "Dresses";
                    break;

                // Jacket: first puts the base layer back on, which is a real dress or else the top
                // and bottom. predefinedDresses[0] counts as no dress.
                case 2:
                    if ((script.equippedDress != null) && (script.equippedDress != script.predefinedDresses[0]))
                        script.equippedDress.Equip();
                    else
                    {
                        // In this branch the top and bottom references must be set, since they are
                        // equipped without a null check.
                        script.equippedTop.Equip();
                        script.equippedBottom.Equip();
                    }

                    //*********JACKET******//

                    // svlaci prethodnu jaknu
                    script.equippedJacket.Dequip();

                    // javi skripti koji se prefab nosi
                    script.equippedJacket = script.predefinedJackets[int.Parse(esi.gameObject.name)];
                    script.currentOutfit[clothesColoringOption - 1] = script.equippedJacket;

                    // obuci selektovani komad
                    script.equippedJacket.Equip();

                    //odmahe oboji jaknu
                    script.equippedJacket.Paint(script.currentColors[clothesColoringOption - 1]);

                    //azuriranje o novom index-u nove jakne u izgled 
                    script.currentlyEquipped[clothesColoringOption - 1] = int.Parse(esi.name);

                    // deselektuj objekat koji je bio selektovan, na mestu oldItem referenca je na objekat koji je bio do sada selektovan 
                    if (oldJacketItem != null)
                        oldJacketItem.Deselect();
                    oldJacketItem = esi;

                    selectedCat = "Clothes";
                    selectedSubCat = "Jacket";
                    unitName = "Jackets";
                    break;

                // Top: any dress is replaced by predefinedDresses[0] and index 0, the no-dress
                // state. The bottom list item is then marked again without invoking.
                case 3:

                    //******TOP*****//

                    if (script.equippedDress != null)
                    {
                        //svuci haljinu
                        script.equippedDress.Dequip();
                        script.equippedDress = script.predefinedDresses[0];
                        script.currentOutfit[0] = script.equippedDress;
                        // Writing index 0 makes SetStartParameter treat the actor as wearing no
                        // dress on the next sync.
                        script.currentlyEquipped[0] = 0;
                        if (oldBottomItem != null)
                            oldBottomItem.SelectWithoutInvoking();
                    }

                    if (oldDressItem != null)
                        oldDressItem.Deselect();

                    //ako se bira shirt a shirt i pant nisu obuceni obuci pant
                    if (script.equippedBottom == null)
                    {
                        // If there is no bottom yet, the first predefined bottom is used, painted
                        // with the color at index 2, the top slot's color.
                        script.equippedBottom = script.predefinedBottoms[0];
                        script.equippedBottom.Paint(script.currentColors[clothesColoringOption - 1]);
                    }
                    // The bottom is put on every time a top is picked, before the old top comes
                    // off.
                    script.equippedBottom.Equip();

                    //svlacenje prethodnog topa
                    script.equippedTop.Dequip();
                    // potpis skripti novi shirt
                    script.equippedTop = script.predefinedTops[int.Parse(esi.gameObject.name)];
                    script.currentOutfit[clothesColoringOption - 1] = script.equippedTop;

                    // obuci selektovani shirt
                    script.equippedTop.Equip();

                    //odmahe oboji shirt
                    script.equippedTop.Paint(script.currentColors[clothesColoringOption - 1]);

                    //azuriranje o novom index-u novog topa u izgled 
                    script.currentlyEquipped[clothesColoringOption - 1] = int.Parse(esi.name);

                    // deselektuj objekat koji je bio selektovan, na mestu oldItem referenca je na objekat koji je bio do sada selektovan 
                    if (oldTopItem != null)
                        oldTopItem.Deselect();
                    oldTopItem = esi;


                    selectedCat = "Clothes";
                    selectedSubCat = "Top";
                    unitName = "Tops";
                    break;
                // Bottom mirrors the top case. The dress comes off; if no top is set,
                // predefinedTops[0] is used, painted with the color at index 3; then the bottom is
                // swapped at slot 3.
                case 4:
                    //******BOTTOM*****//

                    if (script.equippedDress != null)
                    {
                        //svuci haljinu
                        script.equippedDress.Dequip();
                        script.equippedDress = script.predefinedDresses[0];
                        script.currentOutfit[0] = script.equippedDress;
                        script.currentlyEquipped[0] = 0;
                        // The previously chosen top is shown as selected again, without triggering
                        // its handler.
                        if (oldTopItem != null)
                            oldTopItem.SelectWithoutInvoking();
                    }
                    if (script.equippedTop == null)
                    {
                        script.equippedTop = script.predefinedTops[0];
                        script.equippedTop.Paint(script.currentColors[clothesColoringOption - 1]);
                    }
                    if (oldDressItem != null)
                        oldDressItem.Deselect();
                    // The top is equipped on every bottom pick, so top and bottom appear together
                    // after a dress is removed.
                    script.equippedTop.Equip();

                    //svlacenje prethodnog donjeg dela
                    script.equippedBottom.Dequip();
                    // potpis skripti novi bottom
                    script.equippedBottom = script.predefinedBottoms[int.Parse(esi.gameObject.name)];
                    script.currentOutfit[clothesColoringOption - 1] = script.equippedBottom;

                    // obuci selektovani bottom
                    script.equippedBottom.Equip();

                    //odmahe oboji bottom
                    script.equippedBottom.Paint(script.currentColors[clothesColoringOption - 1]);

                    //azuriranje o novom index-u novog donjeg dela u izgled 
                    script.currentlyEquipped[clothesColoringOption - 1] = int.Parse(esi.name);

                    // deselektuj objekat koji je bio selektovan, na mestu oldItem referenca je na objekat koji je bio do sada selektovan 
                    if (oldBottomItem != null)
                        oldBottomItem.Deselect();
                    oldBottomItem = esi;

                    selectedCat = "Clothes";
                    selectedSubCat = "Bottom";
                    unitName = "Bottoms";
                    break;
                // Scarf: the same base-layer re-equip as the jacket, then the scarf is swapped at
                // slot 4.
                case 5:

                    //*******SCARF*******//

                    if ((script.equippedDress != null) && (script.equippedDress != script.predefinedDresses[0]))
                        script.equippedDress.Equip();
                    else
                    {
                        script.equippedTop.Equip();
                        script.equippedBottom.Equip();
                    }
                    // svlaci prethodnu scarfu
                    script.equippedScarf.Dequip();

                    // javi skripti koji se prefab nosi
                    script.equippedScarf = script.predefinedScarfs[int.Parse(esi.gameObject.name)];
                    script.currentOutfit[clothesColoringOption - 1] = script.equippedScarf;

                    // obuci selektovani komad
                    script.equippedScarf.Equip();
                    //odmahe oboji scarfu
                    script.equippedScarf.Paint(script.currentColors[clothesColoringOption - 1]);
                    //azuriranje o novom index-u nove scarfe u izgled 
                    script.currentlyEquipped[clothesColoringOption - 1] = int.Parse(esi.name);
                    // deselektuj objekat koji je bio selektovan, na mestu oldItem referenca je na objekat koji je bio do sada selektovan 
                    if (oldScarfItem != null)
                        oldScarfItem.Deselect();
                    oldScarfItem = esi;

                    selectedCat = "Clothes";
                    selectedSubCat = "Scarf";
                    unitName = "Scarfs";
                    break;

                // The pieces stay as they were for any other option.
                default:
                    break;

            }


        }

        //**SKIN COLOR**//
        EditorScrollItem oldSkinColorItem; // referenca na objekat na kom je kliknuto 
        /// <summary>
        /// Ucitava sve izgledom definisane boje cipova za izbor boje ikoske
        /// </summary>
        private void LoadSkinColor()
        {
            // One skin chip per skin dictionary entry, colored and named in index order. The saved
            // chip is selected and remembered.
            GameObject prefab = skinContent.transform.Find("SkinItem").gameObject; // ColorItem

            string[] keys = new string[GlobalVariables.storyBook.dicColorSkin.Keys.Count];
            GlobalVariables.storyBook.dicColorSkin.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length; i++)
            {
                //kreiranje
                GameObject newSkinColorItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, skinContent.transform);
                //punjenje parametara
                newSkinColorItem.transform.GetChild(0).GetComponent<Image>().color = GlobalVariables.storyBook.GetSkinColor(i.ToString()).col;
                newSkinColorItem.name = GlobalVariables.storyBook.GetSkinColor(i.ToString()).idCol;
                newSkinColorItem.transform.GetChild(0).name = GlobalVariables.storyBook.GetSkinColor(i.ToString()).idCol;

                newSkinColorItem.SetActive(true);

                //selektovanje
                if (GlobalVariables.GetAvatartSkinColor().idCol == GlobalVariables.storyBook.GetSkinColor(i.ToString()).idCol)
                {
                    oldSkinColorItem = newSkinColorItem.GetComponent<EditorScrollItem>();
                    oldSkinColorItem.SelectItem();

                }
            }

            prefab.SetActive(false); // Sakrivanje prefaba cipa da ne bude vidljiv
        }
        /// <summary>
        /// Applies the skin color and stores the chip name as the pending key.
        /// </summary>
        public void ColorPickerSkin(EditorScrollItem b)
        {
            if (oldSkinColorItem != null)
            {
                oldSkinColorItem.Deselect();
            }

            actorMe.SetSkinColor(GlobalVariables.storyBook.GetSkinColor(b.name).col);


            chooseSkinColor = b.name;
            oldSkinColorItem = b;
        }

        //**LIPS COLOR**//
        EditorScrollItem oldLipsColorItem; // referenca na objekat na kom je kliknuto 

        /// <summary>
        /// Ucitava sve izgledom definisane boje cipova za izbor boje ikoske
        /// </summary>
        private void LoadLipsColor()
        {
            // Lip chips carry their color image on child 1. The chip count follows the lips
            // dictionary.
            GameObject prefab = lipsContent.transform.Find("LipsItem").gameObject; // ColorItem

            string[] keys = new string[GlobalVariables.storyBook.dicColorLips.Keys.Count];
            GlobalVariables.storyBook.dicColorLips.Keys.CopyTo(keys, 0);

            for (int i = 0; i < keys.Length; i++)
            {
                //kreiranje
                GameObject newLipsColorItem = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation, lipsContent.transform);
                //punjenje parametara
                newLipsColorItem.transform.GetChild(1).GetComponent<Image>().color = GlobalVariables.storyBook.GetLipsColor(i.ToString()).col;
                newLipsColorItem.name = GlobalVariables.storyBook.GetLipsColor(i.ToString()).idCol;
                newLipsColorItem.transform.GetChild(1).name = GlobalVariables.storyBook.GetLipsColor(i.ToString()).idCol;


                newLipsColorItem.SetActive(true);

                //selektovanje
                if (GlobalVariables.GetAvatartLipsColor().idCol == GlobalVariables.storyBook.GetLipsColor(i.ToString()).idCol)
                {
                    oldLipsColorItem = newLipsColorItem.GetComponent<EditorScrollItem>();
                    oldLipsColorItem.SelectItem();

                }
            }

            prefab.SetActive(false); // Sakrivanje prefaba cipa da ne bude vidljiv
        }

        /// <summary>
        /// Applies the lip color and sets the unlock address Makeup, Lipstick, Lips.
        /// </summary>
        public void ColorPickerLips(EditorScrollItem b)
        {
            if (oldLipsColorItem != null)
            {
                oldLipsColorItem.Deselect();
            }

            actorMe.SetLipsColor(GlobalVariables.storyBook.GetLipsColor(b.name).col);


            chooseLipsColor = b.name;
            oldLipsColorItem = b;

            selectedCat = "Makeup";
            selectedSubCat = "Lipstick";
            unitName = "Lips";
        }

        // CLOTHES TYPE  //
        EditorScrollItem oldClothesType;
        /// <summary>
        /// Chooses a whole clothes type. It switches the actor to outfitOption 0 before SetClothes,
        /// which leaves the piece mode.
        /// </summary>
        public void SetClothesType(EditorScrollItem item)
        {
            if (oldClothesType != null)
            {
                oldClothesType.Deselect();
            }
            oldClothesType = item;
            actorMe.actorClothesControl.outfitOption = 0;
            actorMe.SetClothes(GlobalVariables.storyBook.GetClothesType(item.name).idClothes);
            chooseClothesType = item.name;

        }
        /// <summary>
        /// Runs in Awake. In outfitOption 0 it selects the first clothes list child whose name
        /// equals the saved clothes id, then stops. count plays no part in the result.
        /// </summary>
        private void LoadClothesType()
        {
            if (actorMe.actorClothesControl.outfitOption == 0)
            {
                // Selektujemo u listi izabrani tip odece
                int count = 0;  // brojac dece
                foreach (Transform tr in clothesContent.transform)
                {
                    if (tr.name == GlobalVariables.GetAvatartClothesType().idClothes)
                    {
                        tr.GetComponent<EditorScrollItem>().SelectItem();
                        break;
                    }
                    count++;
                }
            }
        }

        EditorScrollItem oldEarrings;
        /// <summary>
        /// Applies earrings through the storyBook entry for the item name and sets the unlock
        /// address Accessories, Earring, Earrings.
        /// </summary>
        public void SetEarringType(EditorScrollItem item)
        {
            if (oldEarrings != null)
            {
                oldEarrings.Deselect();
            }
            oldEarrings = item;

            actorMe.SetEarrings(GlobalVariables.storyBook.GetAvatarEarringType(item.name).idEarring);
            chooseEarringType = item.name;
            selectedCat = "Accessories";
            selectedSubCat = "Earring";
            unitName = "Earrings";
        }
        /// <summary>
        /// Selects the first earring item whose name equals the saved earring id.
        /// </summary>
        private void LoadEarringType()
        {
            int count = 0;  // brojac dece
            foreach (Transform tr in earringContent.transform)
            {
                if (tr.name == GlobalVariables.GetAvatarEarringType().idEarring)
                {
                    tr.GetComponent<EditorScrollItem>().SelectItem();
                    break;
                }
                count++;
            }
        }

        EditorScrollItem oldGlasses;
        /// <summary>
        /// Glasses go to the actor by the raw item name, with no storyBook lookup. The unlock
        /// address is Accessories, Glass, Glasses.
        /// </summary>
        public void SetGlassesType(EditorScrollItem item)
        {
            if (oldGlasses != null)
            {
                oldGlasses.Deselect();
            }
            oldGlasses = item;
            actorMe.SetGlasses(item.name);
            chooseGlassesType = item.name;
            selectedCat = "Accessories";
            selectedSubCat = "Glass";
            unitName = "Glasses";
        }

        /// <summary>
        /// Matches against chooseGlassesType, so it shows the pending choice rather than the saved
        /// one.
        /// </summary>
        private void LoadGlassesType()
        {
            int count = 0;  // brojac dece
            foreach (Transform tr in glassesContent.transform)
            {
                if (tr.name == chooseGlassesType)
                {
                    tr.GetComponent<EditorScrollItem>().SelectItem();
                    break;
                }
                count++;
            }
        }

        EditorScrollItem oldNecklace;
        /// <summary>
        /// Necklaces go to the actor by the raw item name. The unlock address is Accessories,
        /// Necklace, Necklaces.
        /// </summary>
        public void SetNecklaceType(EditorScrollItem item)
        {
            if (oldNecklace != null)
            {
                oldNecklace.Deselect();
            }
            oldNecklace = item;


            actorMe.SetNecklace(item.name);
            chooseNecklaceType = item.name;
            selectedCat = "Accessories";
            selectedSubCat = "Necklace";
            unitName = "Necklaces";
        }

        /// <summary>
        /// Matches against the pending necklace key.
        /// </summary>
        private void LoadNecklaceType()
        {
            int count = 0;  // brojac dece
            foreach (Transform tr in necklaceContent.transform)
            {
                if (tr.name == chooseNecklaceType)
                {
                    tr.GetComponent<EditorScrollItem>().SelectItem();
                    break;
                }
                count++;
            }
        }

        /// <summary>
        /// Builds a ClothesData from the actor's live state. indexes and colors hold the actor's
        /// own list objects, so later equips change them too unless the receiver copies them.
        /// RevertClothes wraps them in new lists.
        /// </summary>
        public ClothesData StoreClothesData()
        {
            ClothesData cd = new ClothesData();
            cd.indexes = actorMe.actorClothesControl.currentlyEquipped;
            cd.colors = actorMe.actorClothesControl.currentColors;
            // Any non-zero mode is stored as 1.
            if (actorMe.actorClothesControl.outfitOption == 0) cd.outfitOption = 0;
            else cd.outfitOption = 1;

            return cd;
        }

        /// <summary>
        /// Marks, without invoking it, the clothes color chip whose image color equals the actor's
        /// color in slot i. It calls Deselect on oldClothesColor first, so that field must already
        /// hold a chip. If several chips share the color, the last one ends up remembered.
        /// </summary>
        public void SelectSelectedColor(int i)
        {
            foreach (Transform clothesColor in clothesColorContent.transform)
            {
                if (clothesColor.GetChild(0).GetComponent<Image>().color == actorMe.actorClothesControl.currentColors[i])
                {
                    oldClothesColor.Deselect();
                    clothesColor.gameObject.GetComponent<EditorScrollItem>().SelectWithoutInvoking();
                    oldClothesColor = clothesColor.gameObject.GetComponent<EditorScrollItem>();
                }
            }
        }

        /// <summary>
        /// Commits every pending key to GlobalVariables, then saves the outfit.
        /// </summary>
        public void SetAllParamOK()
        {

            GlobalVariables.SetAvatartHairType(this.chooseHairType);
            GlobalVariables.SetAvatartHairColor(this.chooseHairColor);
            GlobalVariables.SetAvatartHairColor2(this.chooseHairColor2);

            GlobalVariables.SetAvatartEyeColor(this.chooseEyeColor);
            GlobalVariables.SetAvatarEyeColor2(this.chooseEyeColor2);
            GlobalVariables.SetAvatarEyebrowColor(this.chooseEyebrowColor);
            GlobalVariables.SetAvatarShadeColor(this.chooseShadeColor);

            GlobalVariables.SetAvatartClothesType(this.chooseClothesType);


            GlobalVariables.SetAvatartSkinColor(this.chooseSkinColor);
            GlobalVariables.SetAvatartLipsColor(this.chooseLipsColor);

            GlobalVariables.SetAvatarEarringType(this.chooseEarringType);
            GlobalVariables.SetAvatarGlassesType(this.chooseGlassesType);
            GlobalVariables.SetAvatarNecklaceType(this.chooseNecklaceType);
            // If an unbought piece is on, the clothes first go back to the snapshot, so the saved
            // outfit is the one the editor opened with.
            if (this.notPurchasedClothesSelected)
                this.RevertClothes();
            // The snapshot is taken after the optional revert, so it holds what is really saved.
            ClothesData toSave = StoreClothesData();
            Parser.SaveOutfit(toSave);

            actorMe.ChangeEmotion("Joy");

        }

        /// <summary>
        /// Confirms the editor. It rolls a locked last pick back to a usable item, commits and
        /// saves everything, counts the change for an active OutfitChange quest, then runs
        /// pseudoOk's click listeners.
        /// </summary>
        public void OkButton()
        {
            if (!lastSelectedIsUnlocked)
            {
                // Same rollback as in SelectedCategory, without the clothing-list special case. It
                // needs both lastSelected and lastUnlockedSelected to be set.
                if (lastSelected.transform.parent == lastUnlockedSelected.transform.parent)
                {
                    lastUnlockedSelected.SelectItem();
                }
                else
                {
                    if (lastSelected.transform.parent.GetChild(0).name.Contains("Item"))
                        lastSelected.transform.parent.GetChild(1).GetComponent<EditorScrollItem>().SelectItem();
                    else
                        lastSelected.transform.parent.GetChild(0).GetComponent<EditorScrollItem>().SelectItem();
                }
            }


            SetAllParamOK();
            // A quest only scores when one is active and its type is OutfitChange.
            if (GlobalVariables.currentQuest != null)
            {
                if (GlobalVariables.currentQuest.type == QuestType.OutfitChange)
                {
                    GlobalVariables.AddQuestScore();
                }
            }
            // Runs last, so its listeners see the committed avatar.
            pseudoOk.onClick.Invoke();
        }

        /// <summary>
        /// Returns the pending clothes type as a number. A non-numeric key makes int.Parse throw a
        /// FormatException.
        /// </summary>
        public int GetClothesType()
        {
            return int.Parse(this.chooseClothesType);
        }

        /// <summary>
        /// The order matters. The file is created on the first run, the clothes sections are
        /// extended for newly added items, and only then is the file read, because ReadUnlockState
        /// needs an entry for each list item. Clothes-type unlocks come from PlayerPrefs instead.
        /// </summary>
        public void UnlockItems()
        {
            if (!File.Exists(Application.persistentDataPath + "/Unlocks.xml"))
            {
                GenerateUnlocksState();
            }

            UpdateUnlocksIfNeeded();
            ReadUnlockState();
            UnlockClothes();
        }

        public void UnlockClothes()
        {
            for (int i = 0; i < clothesContent.transform.childCount; i++)
            {

                // For each child index i of the clothes list, a Clothes_i key is recorded when the
                // all-unlocked flag is 1. With the flag set and 6 children, keys Clothes_0 to
                // Clothes_5 are each written once.
                if (PlayerPrefs.GetInt("AllClothesUnlocked") == 1 && !PlayerPrefs.HasKey("Clothes_" + i))
                {
                    PlayerPrefs.SetInt("Clothes_" + i, 1);


                }

                // Any child whose key exists is unlocked, so every child needs an
                // EditorScrollItem.
                if (PlayerPrefs.HasKey("Clothes_" + i))
                    clothesContent.transform.GetChild(i).GetComponent<EditorScrollItem>().Unlock();


            }

        }

        /// <summary>
        /// Writes a fresh Unlocks.xml. Each non-template list item gets one entry, with the item's
        /// name as id and the value 0, meaning locked. Entries whose id is below the category's
        /// free count are then set to 1. Ids are read back with int.Parse, so item names must be
        /// numbers.
        /// </summary>
        public void GenerateUnlocksState()
        {
            XDocument xmlDoc = new XDocument();
            xmlDoc.Add(new XElement("Root"));
            XElement root = xmlDoc.Element("Root");
            // Four categories, each with the subsections that the pickers' selectedCat and
            // selectedSubCat name.
            root.Add(new XElement("Basic"), new XElement("Makeup"), new XElement("Clothes"), new XElement("Accessories"));
            XElement element = root.Element("Basic");
            element.Add(new XElement("Skin"), new XElement("HairType"));
            element = root.Element("Makeup");
            element.Add(new XElement("Lipstick"), new XElement("Eyebrows"), new XElement("Shade"));
            element = root.Element("Clothes");
            element.Add(new XElement("Dress"), new XElement("Top"), new XElement("Bottom"), new XElement("Jacket"), new XElement("Scarf"));
            element = root.Element("Accessories");
            element.Add(new XElement("Earring"), new XElement("Glass"), new XElement("Necklace"));


            //Skin types
            element = root.Element("Basic");
            XElement xepomoc = element.Element("Skin");

            foreach (Transform child in skinContent.transform)
            {
                // Children whose name contains "Item" are templates and get no entry.
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("SkinType", new XAttribute("id", child.name), 0));
            }

            //Hair types

            xepomoc = element.Element("HairType");

            foreach (Transform child in hairTypeContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Hair", new XAttribute("id", child.name), 0));
            }

            //Makeup

            element = root.Element("Makeup");

            xepomoc = element.Element("Lipstick");

            foreach (Transform child in lipsContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Lips", new XAttribute("id", child.name), 0));
            }

            xepomoc = element.Element("Eyebrows");

            foreach (Transform child in eyebrowColorContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Eyebrow", new XAttribute("id", child.name), 0));
            }


            xepomoc = element.Element("Shade");

            foreach (Transform child in shadeColorContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Shades", new XAttribute("id", child.name), 0));
            }

            //Clothes

            element = root.Element("Clothes");

            //DRESS
            xepomoc = element.Element("Dress");

            foreach (Transform child in dressesContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Dresses", new XAttribute("id", child.name), 0));
            }

            //tops

            xepomoc = element.Element("Top");

            foreach (Transform child in topsContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Tops", new XAttribute("id", child.name), 0));
            }

            //bottoms

            xepomoc = element.Element("Bottom");

            foreach (Transform child in bottomsContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Bottoms", new XAttribute("id", child.name), 0));
            }

            //jackets

            xepomoc = element.Element("Jacket");

            foreach (Transform child in jacketsContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Jackets", new XAttribute("id", child.name), 0));
            }

            //scarfs

            xepomoc = element.Element("Scarf");

            foreach (Transform child in scarfContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Scarfs", new XAttribute("id", child.name), 0));
            }

            //Accessories

            element = root.Element("Accessories");

            //Earring
            xepomoc = element.Element("Earring");

            foreach (Transform child in earringContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Earrings", new XAttribute("id", child.name), 0));
            }

            //Glass
            xepomoc = element.Element("Glass");

            foreach (Transform child in glassesContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Glasses", new XAttribute("id", child.name), 0));
            }

            //Necklace
            xepomoc = element.Element("Necklace");

            foreach (Transform child in necklaceContent.transform)
            {
                if (!child.name.Contains("Item"))
                    xepomoc.Add(new XElement("Necklaces", new XAttribute("id", child.name), 0));
            }


            // Free counts per category. 999 means every item once it is clamped to the child count
            // below.
            int b_skin = 999;
            int b_hair = 10;
            int b_lips = 999;
            int b_eyebrows = 999;
            int b_shades = 999;
            int b_dress = 2;
            int b_top = 2;
            int b_bottom = 2;
            int b_jacket = 1;
            int b_scarf = 1;
            int b_earring = 2;
            int b_glasses = 2;
            int b_necklaces = 2;

            // Each count is clamped to the list's child count, template included. A skin list of a
            // template and 12 chips gives 13, so ids 0 to 11 all pass the test below and every
            // skin starts unlocked.
            b_skin = b_skin < skinContent.transform.childCount ? b_skin : skinContent.transform.childCount;
            b_hair = b_hair < hairTypeContent.transform.childCount ? b_hair : hairTypeContent.transform.childCount;
            b_lips = b_lips < lipsContent.transform.childCount ? b_lips : lipsContent.transform.childCount;
            b_eyebrows = b_eyebrows < eyebrowColorContent.transform.childCount ? b_eyebrows : eyebrowColorContent.transform.childCount;
            b_shades = b_shades < shadeColorContent.transform.childCount ? b_shades : shadeColorContent.transform.childCount;
            b_dress = b_dress < dressesContent.transform.childCount ? b_dress : dressesContent.transform.childCount;
            b_top = b_top < topsContent.transform.childCount ? b_top : topsContent.transform.childCount;
            b_bottom = b_bottom < bottomsContent.transform.childCount ? b_bottom : bottomsContent.transform.childCount;
            b_jacket = b_jacket < jacketsContent.transform.childCount ? b_jacket : jacketsContent.transform.childCount;
            b_scarf = b_scarf < scarfContent.transform.childCount ? b_scarf : scarfContent.transform.childCount;
            b_earring = b_earring < earringContent.transform.childCount ? b_earring : earringContent.transform.childCount;
            b_glasses = b_glasses < glassesContent.transform.childCount ? b_glasses : glassesContent.transform.childCount;
            b_necklaces = b_necklaces < necklaceContent.transform.childCount ? b_necklaces : necklaceContent.transform.childCount;

            element = root.Element("Basic").Element("Skin");
            IEnumerable<XElement> xe = element.Elements("SkinType");
            foreach (XElement child in xe)
            {
                // An id below the free count means the item is unlocked from the start.
                if (int.Parse(child.Attribute("id").Value) < b_skin)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Basic").Element("HairType");
            xe = element.Elements("Hair");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_hair)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Makeup").Element("Lipstick");
            xe = element.Elements("Lips");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_lips)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Makeup").Element("Eyebrows");
            xe = element.Elements("Eyebrow");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_eyebrows)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Makeup").Element("Shade");
            xe = element.Elements("Shades");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_shades)
                {
                    child.Value = "1";
                }
            }

            // With dress items named from 1, the free count of 2 unlocks only id 1.
            element = root.Element("Clothes").Element("Dress");
            xe = element.Elements("Dresses");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_dress)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Clothes").Element("Top");
            xe = element.Elements("Tops");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_top)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Clothes").Element("Bottom");
            xe = element.Elements("Bottoms");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_bottom)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Clothes").Element("Jacket");
            xe = element.Elements("Jackets");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_jacket)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Clothes").Element("Scarf");
            xe = element.Elements("Scarfs");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_scarf)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Accessories").Element("Earring");
            xe = element.Elements("Earrings");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_earring)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Accessories").Element("Glass");
            xe = element.Elements("Glasses");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_glasses)
                {
                    child.Value = "1";
                }
            }

            element = root.Element("Accessories").Element("Necklace");
            xe = element.Elements("Necklaces");
            foreach (XElement child in xe)
            {
                if (int.Parse(child.Attribute("id").Value) < b_necklaces)
                {
                    child.Value = "1";
                }
            }

            // The file is overwritten with tab-indented XML. The writer is closed after Save,
            // which flushes it to disk.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = ("\t");
            XmlWriter writer = XmlWriter.Create(Application.persistentDataPath + "/Unlocks.xml", settings);
            xmlDoc.Save(writer);

            writer.Close();
        }

        //Load Xml State

        public void ReadUnlockState()
        {
            // Reads the file and unlocks list items. Entries pair with items by position, not by
            // id: the n-th entry of a section belongs to the n-th non-template child. Each section
            // needs at least as many entries as its list has items, or endList[index] throws.
            // Items are only ever unlocked here, never locked again, so this can safely run again
            // on the purchase event.
            XDocument xmlDoc = XDocument.Load(Application.persistentDataPath + "/Unlocks.xml");
            List<int> endList = ReadType(xmlDoc.Element("Root").Element("Basic").Element("Skin"), "SkinType");

            int index = 0;
            foreach (Transform child in skinContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    // A value above 0, or the all-unlocked flag set to 1, unlocks the item.
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }

            // Hair, makeup, clothes and accessory sections follow the same position pairing.
            endList = ReadType(xmlDoc.Element("Root").Element("Basic").Element("HairType"), "Hair");
            index = 0;
            foreach (Transform child in hairTypeContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Makeup").Element("Lipstick"), "Lips");
            index = 0;
            foreach (Transform child in lipsContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Makeup").Element("Eyebrows"), "Eyebrow");
            index = 0;
            foreach (Transform child in eyebrowColorContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Makeup").Element("Shade"), "Shades");
            index = 0;
            foreach (Transform child in shadeColorContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Clothes").Element("Dress"), "Dresses");
            index = 0;
            foreach (Transform child in dressesContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Clothes").Element("Top"), "Tops");
            index = 0;
            foreach (Transform child in topsContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Clothes").Element("Bottom"), "Bottoms");
            index = 0;
            foreach (Transform child in bottomsContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Clothes").Element("Jacket"), "Jackets");
            index = 0;
            foreach (Transform child in jacketsContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Clothes").Element("Scarf"), "Scarfs");
            index = 0;
            foreach (Transform child in scarfContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Accessories").Element("Earring"), "Earrings");
            index = 0;
            foreach (Transform child in earringContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Accessories").Element("Glass"), "Glasses");
            index = 0;
            foreach (Transform child in glassesContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
            endList = ReadType(xmlDoc.Element("Root").Element("Accessories").Element("Necklace"), "Necklaces");
            index = 0;
            foreach (Transform child in necklaceContent.transform)
            {
                if (!child.name.Contains("Item"))
                {
                    if (endList[index] > 0 || PlayerPrefs.GetInt("AllClothesUnlocked") == 1)
                        child.gameObject.GetComponent<EditorScrollItem>().Unlock();
                    index++;
                }
            }
        }

        /// <summary>
        /// Collects the values of xe's child elements named s, in document order. A non-numeric
        /// value makes int.Parse throw. A section with no such elements gives an empty list.
        /// </summary>
        public List<int> ReadType(XElement xe, string s)
        {
            List<int> endList = new List<int>();

            IEnumerable<XElement> xeelem = xe.Elements(s);
            foreach (XElement child in xeelem)
            {
                endList.Add(int.Parse(child.Value));
            }

            return endList;
        }

        /// <summary>
        /// Marks the picked item as unlocked in the file, using the address the last picker set.
        /// Every entry under that address whose id equals the item name as a number gets the value
        /// 1, and the whole file is written back. A picker that sets the address must have run
        /// first, and the item's name must parse as an int.
        /// </summary>
        public void UpdateUnlocks(EditorScrollItem esi)
        {
            XDocument xmlDoc = XDocument.Load(Application.persistentDataPath + "/Unlocks.xml");
            XElement root = xmlDoc.Root;

            IEnumerable<XElement> xe = root.Element(selectedCat).Element(selectedSubCat).Elements(unitName);
            foreach (XElement child in xe)
            {
                // Both sides are compared as ints, so an id of "03" would still match item "3".
                if (int.Parse(child.Attribute("id").Value) == int.Parse(esi.gameObject.name))
                {
                    child.Value = "1";
                }
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = ("\t");
            XmlWriter writer = XmlWriter.Create(Application.persistentDataPath + "/Unlocks.xml", settings);
            xmlDoc.Save(writer);

            writer.Close();
        }

        /// <summary>
        /// Appends locked entries to the five clothes sections until each has as many entries as
        /// its list has children, template included. Existing values are kept, and the other
        /// sections are left as they are.
        /// </summary>
        public void UpdateUnlocksIfNeeded()
        {
            XDocument xmlDoc = XDocument.Load(Application.persistentDataPath + "/Unlocks.xml");
            XElement root = xmlDoc.Root;

            
            IEnumerable<XElement> xe = root.Element("Clothes").Element("Dress").Elements("Dresses");

            int len = 0;
            foreach (XElement child in xe)
            {
                len++;
            }
            // With 3 dress entries and 5 dress children, i runs 3 and 4, adding ids 4 and 5 (i +
            // 1).
            if (len<dressesContent.transform.childCount)
            {
                for (int i=len; i<dressesContent.transform.childCount;i++)
                {
                    root.Element("Clothes").Element("Dress").Add(new XElement("Dresses", new XAttribute("id", i+1), 0));

                }
            }

            xe = root.Element("Clothes").Element("Top").Elements("Tops");
            
            len = 0;
            foreach (XElement child in xe)
            {
                len++;
            }
            if (len < topsContent.transform.childCount)
            {
                for (int i = len; i < topsContent.transform.childCount; i++)
                {
                    // Tops use i itself, so 3 top entries and 5 children add ids 3 and 4.
                    root.Element("Clothes").Element("Top").Add(new XElement("Tops", new XAttribute("id", i), 0));

                }
            }

            xe = root.Element("Clothes").Element("Bottom").Elements("Bottoms");

            len = 0;
            foreach (XElement child in xe)
            {
                len++;
            }
            if (len < bottomsContent.transform.childCount)
            {
                for (int i = len; i < bottomsContent.transform.childCount; i++)
                {
                    root.Element("Clothes").Element("Bottom").Add(new XElement("Bottoms", new XAttribute("id", i+1), 0));

                }
            }



            xe = root.Element("Clothes").Element("Jacket").Elements("Jackets");

            len = 0;
            foreach (XElement child in xe)
            {
                len++;
            }
            if (len < jacketsContent.transform.childCount)
            {
                for (int i = len; i < jacketsContent.transform.childCount; i++)
                {
                    root.Element("Clothes").Element("Jacket").Add(new XElement("Jackets", new XAttribute("id", i+1), 0));

                }
            }

            xe = root.Element("Clothes").Element("Scarf").Elements("Scarfs");

            len = 0;
            foreach (XElement child in xe)
            {
                len++;
            }
            if (len < scarfContent.transform.childCount)
            {
                for (int i = len; i < scarfContent.transform.childCount; i++)
                {
                    root.Element("Clothes").Element("Scarf").Add(new XElement("Scarfs", new XAttribute("id", (i+1)), 0));

                }
            }

            // Same tab-indented overwrite as the other writers. Closing the writer flushes the
            // file.
            XmlWriterSettings settings = new XmlWriterSettings() { Indent = true, IndentChars = ("\t") };
            XmlWriter writer = XmlWriter.Create(Application.persistentDataPath + "/Unlocks.xml", settings);
            xmlDoc.Save(writer);

            writer.Close();
        }

        /// <summary>
        /// Unlocks the last picked item with coins, through the item itself.
        /// </summary>
        public void UnlockPanelCoins()
        {
            lastSelected.UnlockWithCoins();
        }
        /// <summary>
        /// Unlocks the last picked item through a rewarded video, through the item itself.
        /// </summary>
        public void UnlockPanelAd()
        {
            lastSelected.UnlockWithVideoReward();
        }
    }
}
