/*
 * Each item in the character editor's scroll lists: a click is reported to the shared
 * EditorChapterManager, which takes the item for the change that matches its TYPE. Lock state is
 * read from whether the locker object is visible. The editor's lastSelected, lastUnlockedSelected,
 * lastSelectedIsUnlocked and unlockPanel are shared by all items, so each click updates them for
 * the others. Unlocking goes through coins or a video reward and ends in UpdateUnlocks, which
 * hides the locker and either stores a PlayerPrefs flag or hands the item to the editor.
 */
using UnityEngine;

namespace Blog
{
    public class EditorScrollItem : MonoBehaviour
    {
        public EditorChapterManager editor;
        public TYPE scrollItemType;
        public GameObject selected;
        public GameObject locker;
        public bool isSpecialItem;
        public int cost = 10;

        /// <summary>
        /// Click handler. It first sets lock and panel state, then updates lastSelected, then calls
        /// the editor, and last turns on this item's highlight. The highlight turns on even when
        /// the item is still locked.
        /// </summary>
        public void SelectItem()
        {
            // Items with no locker skip all lock handling and the unlock panel is left as it is.
            if (this.locker != null)
            {
                // A locker that is not active in the hierarchy counts as unlocked.
                if (!this.locker.activeInHierarchy)
                {
                    editor.lastSelectedIsUnlocked = true;
                    editor.lastUnlockedSelected = this;
                    editor.unlockPanel.SetActive(false);

                }
                else
                {
                    editor.lastSelectedIsUnlocked = false;
                    editor.unlockPanel.SetActive(true);
                    locker.GetComponent<Animator>().SetTrigger("Clicked");

                }

                // This reads lastSelected before it is replaced below, so the previous locked item
                // gets its "Declicked" animation. Moving this check after the assignment would
                // compare the item with itself and skip the animation.
                if (editor.lastSelected != null && editor.lastSelected != this && editor.lastSelected.locker != null && editor.lastSelected.locker.activeInHierarchy)
                {
                    Debug.Log("Saljem Trigger objektu: " + editor.lastSelected.gameObject.name);
                    editor.lastSelected.locker.GetComponent<Animator>().ResetTrigger("Clicked");
                    editor.lastSelected.locker.GetComponent<Animator>().SetTrigger("Declicked");
                }
            }

            // The four colour types never become lastSelected, so the lock animation stays tied to
            // the last non-colour item clicked.
            if (scrollItemType != TYPE.ColorClothes && scrollItemType != TYPE.HairColor && scrollItemType != TYPE.HairColor2 && scrollItemType != TYPE.EyesColor)
            {
                editor.lastSelected = this;
            }

            switch (scrollItemType)
            {
                case TYPE.HairType:
                    editor.SetHairType(this);
                    break;

                case TYPE.HairColor:
                    // Without ombre, both hair-colour calls get this item, so both halves of the
                    // hair use the same swatch. With ombre, only ColorPickerHair runs.
                    if (!editor.ombre)
                    {
                        editor.ColorPickerHair2(this);
                    }

                    editor.ColorPickerHair(this);
                    break;

                case TYPE.Clothes:
                    editor.SetClothesType(this);
                    break;

                case TYPE.SkinColor:
                    editor.ColorPickerSkin(this);
                    break;

                case TYPE.LipsColor:
                    editor.ColorPickerLips(this);
                    break;

                case TYPE.EyesColor:
                    editor.DetermineEye(this);
                    break;

                case TYPE.HairColor2:
                    editor.ColorPickerHair2(this);
                    break;

                case TYPE.EyebrowColor:
                    editor.ColorPickerEyebrow(this);
                    break;

                case TYPE.ShadeColor:
                    editor.ColorPickerShade(this);
                    break;

                case TYPE.ColorClothes:
                    editor.ColorPickerClothes(this);
                    break;

                case TYPE.CustomClothes:
                    editor.EquipClothes(this);
                    break;

                case TYPE.Earrings:
                    editor.SetEarringType(this);
                    break;

                case TYPE.Glasses:
                    editor.SetGlassesType(this);
                    break;

                case TYPE.Necklaces:
                    editor.SetNecklaceType(this);
                    break;

                default:
                    break;
            }

            this.selected.SetActive(true);
        }

        /// <summary>
        /// Only hides the highlight; lock state and the editor fields are left unchanged.
        /// </summary>
        public void Deselect()
        {
            this.selected.SetActive(false);
        }

        /// <summary>
        /// Turns on the highlight without calling the editor or touching lock state, for restoring
        /// a shown selection.
        /// </summary>
        public void SelectWithoutInvoking()
        {
            this.selected.SetActive(true);
        }

        /// <summary>
        /// Hides the locker only. It stores nothing and does not update the editor, unlike
        /// UpdateUnlocks.
        /// </summary>
        public void Unlock()
        {
            this.locker.SetActive(false);
        }

        public void UnlockWithVideoReward()
        {
            ZenvirixCMS.Instance.PlayVideoRewardFor(this);
        }

        /// <summary>
        /// Example: with cost 10 and 7 coins, the shop opens and the method returns before the
        /// particle spawns and the panel closes. With 12 coins, 10 are taken, the item unlocks and
        /// 2 remain.
        /// </summary>
        public void UnlockWithCoins()
        {
            if (ShopManager.instance.GetCoins() >= cost)
            {
                ShopManager.instance.DecreaseCoins(cost);
                UpdateUnlocks();
            }
            else
            {
                Debug.Log("Nedovoljno coina");
                ShopManager.instance.DisplayShop();
                return;
            }

            // The particle spawns at the "Coin" child under the unlock panel's first child, so
            // that hierarchy has to exist.
            Instantiate(editor.coinParticle, editor.unlockPanel.transform.GetChild(0).Find("Coin").position, Quaternion.identity);

            editor.unlockPanel.SetActive(false);
        }

        /// <summary>
        /// Shared end point for every unlock path.
        /// </summary>
        public void UpdateUnlocks()
        {
            this.locker.SetActive(false);

            editor.lastUnlockedSelected = this;

            if (isSpecialItem)
            {
                // The key is the enum name, an underscore and the GameObject name, for example
                // "Glasses_" plus the object's name. Renaming either one loses the stored unlock.
                PlayerPrefs.SetInt(scrollItemType.ToString() + "_" + this.gameObject.name, 1);
            }
            else
            {
                editor.UpdateUnlocks(this);
            }
        }

        public void DeactivateUnlockPanel()
        {
            editor.unlockPanel.SetActive(false);
        }

        /// <summary>
        /// Values are explicit, and Unity stores enum fields as integers in the inspector.
        /// Renumbering a member would change the type of items already set up in scenes.
        /// </summary>
        public enum TYPE
        {
            HairType = 0,
            HairColor = 1,
            HairColor2 = 2,
            Clothes = 3,
            SkinColor = 4,
            LipsColor = 5,
            EyesColor = 6,
            EyebrowColor = 7,
            ShadeColor = 8,
            ColorClothes = 9,
            CustomClothes = 10,
            Earrings = 11,
            Glasses = 12,
            Necklaces = 13
        }
    }
}
