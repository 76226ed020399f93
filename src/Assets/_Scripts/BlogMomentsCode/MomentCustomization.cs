/*
 * Each time this object is enabled, applies the saved avatar colors from GlobalVariables to every
 * ActorSkinControl below it, including inactive ones, and sets both eye colors where the eyes
 * exist. Each hair in meHairs then takes the second hair color if its name contains Ombre,
 * otherwise the first. It switches to the hairHard material when that color's shader is 'hard'.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Blog
{
    public class MomentCustomization : MonoBehaviour
    {
        ActorSkinControl[] skins;

        public List<GameObject> meHairs;
        ActorControl cntrl;

        private void OnEnable()
        {
            skins = GetComponentsInChildren<ActorSkinControl>(true);

            foreach (ActorSkinControl skin in skins)
            {								
                skin.ChangeSkinColor(GlobalVariables.GetAvatartSkinColor().col);
                skin.ChangeLipsColor(GlobalVariables.GetAvatartLipsColor().col);
                skin.ChangeShadeColor(GlobalVariables.GetAvatarShadeColor().col);
                skin.ChangeEyebrowColor(GlobalVariables.GetAvatarEyebrowColor().col);
                cntrl = skin.gameObject.GetComponent<ActorControl>();
            
                if(cntrl.eyeLeft != null)
                    cntrl.eyeLeft.material.color = GlobalVariables.GetAvatartEyeColor().col;
                if (cntrl.eyeRight != null)
                    cntrl.eyeRight.material.color = GlobalVariables.GetAvatarEyeColor2().col;
            }

						//ChangeHairColor
						foreach (GameObject h in meHairs)
						{
								// cntrl is the ActorControl from the last skin in the loop above,
								// so its hairHard material is used for every hair.
								var sp = h.GetComponent<Anima2D.SpriteMeshInstance>();
								if (h.name.Contains("Ombre"))
								{
										if(GlobalVariables.GetAvatartHairColor2().shader == "hard")
												sp.sharedMaterial = cntrl.hairHard;
										sp.color = GlobalVariables.GetAvatartHairColor2().col;
								}
								else
								{
										if (GlobalVariables.GetAvatartHairColor().shader == "hard")
												sp.sharedMaterial = cntrl.hairHard;
										sp.color = GlobalVariables.GetAvatartHairColor().col;
								}
						}
				}

    }
}
