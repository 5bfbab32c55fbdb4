/*
 * Holds one animal house's brand, resident animal, and its intro and food clips.
 */
using UnityEngine;

namespace privetia
{
    public class AnimalHouse : MonoBehaviour
    {
        public AnimalBrand animalBrand;
        public AnimalInHouse animalInHouse;
        public AudioClip audioIntro;
        public AudioClip audioFood;
    }
}
