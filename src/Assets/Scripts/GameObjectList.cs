/*
 * A serializable group of GameObjects that make up one outfit. Paint, Equip and Dequip act on
 * every object in the group at once. Paint colours an Anima2D SpriteMeshInstance where one exists
 * and falls back to the Renderer's material.
 */
using Anima2D;
using System;
using UnityEngine;

namespace Blog
{
    [Serializable]
    public class GameObjectList
    {
        public GameObject[] outfit;

        public void Paint(Color col)
        {
            if (outfit != null)
            {
                foreach (GameObject o in outfit)
                {
                    if (o.GetComponent<SpriteMeshInstance>() != null)
                    {
                        // Objects with a SpriteMeshInstance are tinted through it, and their
                        // Renderer material is left alone.
                        o.GetComponent<SpriteMeshInstance>().color = col;
                    }
                    else
                    {
                        // Reading Renderer.material gives this renderer its own material instance,
                        // so other objects that share the material keep their colour.
                        o.GetComponent<Renderer>().material.color = col;
                    }
                }
            }
        }

        public void Dequip()
        {
            if (outfit != null)
            {
                foreach (GameObject o in outfit)
                {
                    o.SetActive(false);
                }
            }
        }

        public void Equip()
        {
            foreach (GameObject o in outfit)
            {
                o.SetActive(true);
            }
        }
    }
}
