/*
 * Serializable outfit data: a chosen option with parallel lists of part indexes and colors, plus a
 * named color set for clothing pieces.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Blog
{
    [System.Serializable]
    public class ClothesData
    {
        public int outfitOption;
        public List<int> indexes;
        public List<Color> colors;

        /// <summary>
        /// Appends the source's pairs to the existing lists, reading each color at the same
        /// position as its index.
        /// </summary>
        public void Copy(ClothesData cd)
        {
            outfitOption = cd.outfitOption;
            int index = 0;
            foreach(int item in cd.indexes)
            {
                indexes.Add(cd.indexes[index]);
                colors.Add(cd.colors[index]);
                index++;
            }
        }
    }

    [System.Serializable]
    public class ColorPallete
    {
        public Color dressColor;
        public Color jacketColor;
        public Color topColor;
        public Color bottomColor;
        public Color scarfColor;
    }
}
