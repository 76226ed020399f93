// Stand-in for the Anima2D plug-in: SpriteMeshInstance, a plain component holding the colour and material that the
// scripts set. Nothing is drawn.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshInstance : MonoBehaviour
    {
        public Color color = Color.white;
        public Material sharedMaterial;
    }
}
