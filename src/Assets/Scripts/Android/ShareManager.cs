/*
 * Shares the sprite of a given UI Image on Android. SetShareDesign starts a coroutine that copies
 * the sprite's pixels into a new texture, rotated unless the Image is named "Pic". It then writes
 * the texture as ShareScreenShoot.png in the persistent data folder and hands that path to the
 * activity's ShareToAll method. Each share overwrites the same file and replaces the previous
 * texture.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Blog;

using UnityEngine.UI;
using TMPro;


public class ShareManager : MonoBehaviour
{
    private Texture2D textureShare;
    public Image uiImgShare;
	private Sprite sprite;
    public bool grab = false;
    public void SetShareDesign(Image img)
    {
        if (img != null)
        {
            uiImgShare = img;
            // The coroutine is started by its name, so ShareDesign must keep that exact name.
            StartCoroutine("ShareDesign");
        }
        else 
        {
            Debug.LogError("SetShareDesign get null for Image UI");
        }
    }
    
    IEnumerator ShareDesign()
    {
        // Frees the texture from the previous share before a new one is created.
        DestroyImmediate(textureShare);
        yield return new WaitForEndOfFrame();
        // A "Pic" image is copied unrotated, at its sprite-rect size, from the sprite's atlas
        // region.
        if (uiImgShare.name == "Pic")
        {
            textureShare = new Texture2D((int)uiImgShare.sprite.rect.width, (int)uiImgShare.sprite.rect.height, TextureFormat.RGB24, false);
            textureShare.SetPixels(uiImgShare.sprite.texture.GetPixels((int)uiImgShare.sprite.rect.x, (int)uiImgShare.sprite.rect.y, (int)uiImgShare.sprite.rect.width, (int)uiImgShare.sprite.rect.height));
        }
        else // kod botova Text = uiImgShare.name;
        {
            // The destination swaps width and height, because the pixels are turned a quarter
            // turn.
            textureShare = new Texture2D((int)uiImgShare.sprite.rect.height, (int)uiImgShare.sprite.rect.width, TextureFormat.RGB24, false);
            Color[] texels = uiImgShare.sprite.texture.GetPixels((int)uiImgShare.sprite.rect.x, (int)uiImgShare.sprite.rect.y, (int)uiImgShare.sprite.rect.width, (int)uiImgShare.sprite.rect.height);
            
            int textureWidth = (int)uiImgShare.sprite.rect.width;
            int textureHeight = (int)uiImgShare.sprite.rect.height;

            Color[] rotatedTexels = new Color[textureWidth * textureHeight];
            for (int j = 0; j < textureHeight; ++j)
            {
                for (int i = 0; i < textureWidth; ++i)
                {
                    // Source pixel (x=i, y=j) goes to destination (x=H-1-j, y=i). For a 3×2
                    // source, pixel (0,0) lands at index 0*2+1 = 1, and pixel (2,1) lands at index
                    // 2*2+0 = 4.
                    rotatedTexels[i * textureHeight + (textureHeight - 1 - j)] = texels[j * textureWidth + i];
                }
            }
            textureShare.SetPixels(rotatedTexels);
        }

        // Apply uploads the pixels before encoding. Its false arguments skip mipmaps and keep the
        // texture readable.
        textureShare.Apply(false, false);

        yield return new WaitForEndOfFrame();
        yield return null;

        // Encode texture into PNG
        byte[] bytes = textureShare.EncodeToPNG();
        // A fixed file name, so each share replaces the last image on disk.
        File.WriteAllBytes(GeneralGlobalVariables.GetDataPath() + "/ShareScreenShoot.png", bytes);
        if (textureShare == null)
        {
            Debug.LogError("Textura screen shoot shared je prazna - null");
        }
        yield return null;
        ShareTo();
    }

	public void ShareTo()
	{
        //ULTRA SOLUTION

        string methodname_video = "ShareToAll";
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The Java method receives the image path and the Google Play rate URL, in that
                // order.
                ajo.Call(methodname_video, GeneralGlobalVariables.GetDataPath() + "/ShareScreenShoot.png", Aplikacija.Instance.rateUrlGooglePlay); // ovo je za kalup
            }
        }

        //END ULTRA SOLUTION
    }

}
