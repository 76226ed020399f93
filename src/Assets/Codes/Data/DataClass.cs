/*
 * Declares an empty class with only a parameterless constructor.
 */
using UnityEngine;

namespace Blog
{
    public class DataClass
    {
        public DataClass()
        {
        }
    }
}
