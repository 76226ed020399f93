/*
 * Recolors groups of character sprites by setting their tint color, which is multiplied with each
 * sprite's texture. There is one method per group, and each loops over an array assigned in the
 * inspector. Skin covers both the mesh body parts and the face renderers.
 */
using Anima2D;
using UnityEngine;

namespace Blog
{
    public class ActorSkinControl : MonoBehaviour
    {

        public Material skinMaterial;

        [Header("SpriteMeshes with skin:")]
        public SpriteMeshInstance[] skinBody;

        [Header("SpriteRenderers with skin:")]
        public SpriteRenderer[] skinFace;

        [Header("SpriteRenderers for lips:")]
        public SpriteRenderer[] lips;

        [Header("SpriteMeshes for eyebrows:")]
        public SpriteRenderer[] eyebrows;

        [Header("SpriteRenderers for shades:")]
        public SpriteRenderer[] shades;

        /// <summary>
        /// Applies one tint to both skinBody and skinFace so that body and face match.
        /// </summary>
        public void ChangeSkinColor(Color skinColor)
        {
            foreach (SpriteMeshInstance item in skinBody)
            {
                // The null checks let array slots stay empty in the inspector without an exception
                // during the loop.
                if (item != null)
                {
                    item.color = skinColor;
                }
            }
            foreach (SpriteRenderer item in skinFace)
            {
                if (item != null)
                {
                    item.color = skinColor;
                }
            }
        }

        public void ChangeLipsColor(Color lipsColor)
        {
            foreach (SpriteRenderer item in lips)
            {
                if (item != null)
                {
                    item.color = lipsColor;
                }
            }
        }

        public void ChangeEyebrowColor(Color eyebrowColor)
        {
            foreach (SpriteRenderer item in eyebrows)
            {
                if (item != null)
                {
                    item.color = eyebrowColor;
                }
            }
        }

        /// <summary>
        /// Shades take their own color, set separately from the skin tint.
        /// </summary>
        public void ChangeShadeColor(Color shadeColor)
        {
            foreach (SpriteRenderer item in shades)
            {
                if (item != null)
                {
                    item.color = shadeColor;
                }
            }
        }
    }
}
