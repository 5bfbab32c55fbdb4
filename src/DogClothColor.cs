/*
 * Holds the dog's cloth colour as a lazily loaded singleton, stored with IFile in a file named
 * cloth.d under Application.persistentDataPath. If loading throws or returns null, GetInstance
 * falls back to a new object whose ClothColor is None and SelectedColor is White. Assigning
 * ClothColor saves the whole instance at once.
 */
using System.IO;
using UnityEngine;

namespace privetia
{
    [System.Serializable]
    public class DogClothColor
    {
        private const string fileName = "cloth.d";

        private DogClothColor.Color clothColor;
        private DogClothColor.Color selectedColor = Color.White;

        public DogClothColor.Color ClothColor
        {
            get { return clothColor; }
            set
            {
                clothColor = value;
                Save();
            }
        }

        /// <summary>
        /// Changes here are not saved on their own. They reach disk with the next ClothColor
        /// assignment, because Save writes the whole instance.
        /// </summary>
        public DogClothColor.Color SelectedColor { get => selectedColor; set => selectedColor = value; }

        public static DogClothColor GetInstance()
        {
            if(_instance == null)
            {
                try
                {
                    _instance = (DogClothColor)IFile.Load(Path.Combine(Application.persistentDataPath, fileName));
                }
                catch
                {
                    _instance = new DogClothColor();
                }
                if (_instance == null) _instance = new DogClothColor();
            }
            return _instance;
        }

        private void Save()
        {
            if (_instance == null) _instance = new DogClothColor();
            // Write errors are swallowed, so the new value stays only in memory until a later save
            // succeeds.
            try
            {
                IFile.Save(Path.Combine(Application.persistentDataPath, fileName), _instance);
            }
            catch { }
        }

        private static DogClothColor _instance = null;

        public enum Color
        {
            None,
            White,
            Black,
            Blue,
            Yellow,
            Gray,
            Red
        }
    }
}
