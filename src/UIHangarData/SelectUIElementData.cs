/*
 * Serializable record of an index, a type index, a sprite and an icon ID.
 */
using System;
using UnityEngine;

namespace UIHangarData
{
    [Serializable]
    public class SelectUIElementData
    {
        public int Index;

        public int TypeIndex;

        public Sprite CurUseSprite;

        public string IconID;
    }
}
