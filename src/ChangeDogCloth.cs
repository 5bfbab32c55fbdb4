/*
 * Dresses a DragonBones dog armature in one of six cloth assets, each holding a body texture and a
 * sleeve texture. On Start it reads the saved colour from the DogClothColor singleton, which loads
 * from disk on first use, and picks the matching field. ChangeCloth can also be called directly to
 * change outfits at run time. Each change replaces the displays of three fixed slots through the
 * DragonBones factory.
 */
using DragonBones;
using UnityEngine;

namespace privetia
{
    public class ChangeDogCloth : MonoBehaviour
    {
        private const string dragonboneName = "dog_z";
        private const string armatureName = "z";
        private const string slotClothName = "clothes_white";
        private const string slotSleeveLeftName = "sleeve1";
        private const string slotSleeveRightName = "sleeve";

        public UnityArmatureComponent dragonbone;

        public DogCloth cloth_Black;
        public DogCloth cloth_Blue;
        public DogCloth cloth_White;
        public DogCloth cloth_Red;
        public DogCloth cloth_Gray;
        public DogCloth cloth_Yellow;

        private void Start()
        {
            WearLastSelectedCloth();
        }

        /// <summary>
        /// 穿上记录的上次穿的衣服
        /// </summary>
        private void WearLastSelectedCloth()
        {
            // None, the colour of a fresh or unreadable save, matches no case, so the armature
            // keeps the displays it was authored with.
            switch (DogClothColor.GetInstance().ClothColor)
            {
                case DogClothColor.Color.Black:
                    ChangeCloth(cloth_Black);
                    break;
                case DogClothColor.Color.Blue:
                    ChangeCloth(cloth_Blue);
                    break;
                case DogClothColor.Color.Gray:
                    ChangeCloth(cloth_Gray);
                    break;
                case DogClothColor.Color.Red:
                    ChangeCloth(cloth_Red);
                    break;
                case DogClothColor.Color.White:
                    ChangeCloth(cloth_White);
                    break;
                case DogClothColor.Color.Yellow:
                    ChangeCloth(cloth_Yellow);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 穿衣服
        /// </summary>
        public void ChangeCloth(DogCloth cloth)
        {
            ReplaceDogSlotDisplay(slotClothName, slotClothName, cloth.cloth);
            // Both sleeve slots get the same sleeve texture and both take the display named by
            // slotSleeveRightName. Only the slot the display is applied to differs.
            ReplaceDogSlotDisplay(slotSleeveLeftName, slotSleeveRightName, cloth.sleeve);
            ReplaceDogSlotDisplay(slotSleeveRightName, slotSleeveRightName, cloth.sleeve);
        }

        /// <summary>
        /// 改变狗狗衣服
        /// </summary>
        /// <param name="slotName">插槽名</param>
        /// <param name="displayName">显示部件名</param>
        /// <param name="texture">纹理</param>
        private void ReplaceDogSlotDisplay(string slotName, string displayName, Texture2D texture)
        {
            // Looks up the display by data, armature, slot and display name, and swaps its image
            // for the texture on the armature's live slot. A new Sprites/Default material is
            // created on every call.
            UnityFactory.factory.ReplaceSlotDisplay(
                dragonboneName,
                armatureName,
                slotName,
                displayName,
                dragonbone.armature.GetSlot(slotName),
                texture,
                new Material(Shader.Find("Sprites/Default"))
            );
        }
    }
}
