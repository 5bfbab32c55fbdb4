/*
 * Runs the cloth machine stage. On Start it reads the color chosen in DogClothColor and uses it
 * for the cloth sprite and for the tint of all wool renderers. _Working opens interaction, shows a
 * slide hint leftward from the handle, and checks each frame until the mask reports completion. It
 * then passes the cloth sprite to ClothComplete and closes interaction. Other components can read
 * Interactable to see whether the handle phase is running.
 */
namespace privetia
{
    using System.Collections;
    using UnityEngine;

    public class ClothMachine : MonoBehaviour
    {
        public GameObject cloth;
        public ClothMachineMask mask;
        public ClothComplete clothCompleted;

        public SpriteRenderer spCloth;

        public ClothMachineHadle handle;
        public SpriteRenderer[] wools;

        public Color colorWhite;
        public Color colorBlack;
        public Color colorYellow;
        public Color colorBlue;
        public Color colorRed;
        public Color colorGray;

        public Sprite spriteClothWhite;
        public Sprite spriteClothBlack;
        public Sprite spriteClothYellow;
        public Sprite spriteClothBlue;
        public Sprite spriteClothRed;
        public Sprite spriteClothGray;

        /// <summary>
        /// True only while _Working is waiting on the mask.
        /// </summary>
        private bool interactable = false;
        public bool Interactable
        {
            get
            {
                return interactable;
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            // Colors not listed fall back to the white sprite. SetWoolsColor's fallback tint is
            // the built-in Color.white, not colorWhite.
            switch (DogClothColor.GetInstance().SelectedColor)
            {
                case DogClothColor.Color.Black:
                    spCloth.sprite = spriteClothBlack;
                    break;
                case DogClothColor.Color.Blue:
                    spCloth.sprite = spriteClothBlue;
                    break;
                case DogClothColor.Color.Gray:
                    spCloth.sprite = spriteClothGray;
                    break;
                case DogClothColor.Color.Red:
                    spCloth.sprite = spriteClothRed;
                    break;
                case DogClothColor.Color.White:
                    spCloth.sprite = spriteClothWhite;
                    break;
                case DogClothColor.Color.Yellow:
                    spCloth.sprite = spriteClothYellow;
                    break;
                default:
                    spCloth.sprite = spriteClothWhite;
                    break;
            }

            SetWoolsColor(DogClothColor.GetInstance().SelectedColor);
        }

        private void SetWoolsColor(DogClothColor.Color color)
        {
            Color c;
            switch (color)
            {
                case DogClothColor.Color.Black:
                    c = colorBlack;
                    break;
                case DogClothColor.Color.Blue:
                    c = colorBlue;
                    break;
                case DogClothColor.Color.Gray:
                    c = colorGray;
                    break;
                case DogClothColor.Color.Red:
                    c = colorRed;
                    break;
                case DogClothColor.Color.White:
                    c = colorWhite;
                    break;
                case DogClothColor.Color.Yellow:
                    c = colorYellow;
                    break;
                default:
                    c = Color.white;
                    break;
            }
            // Every wool renderer gets the same tint; an empty array tints nothing.
            for (int i = 0; i < wools.Length; i++)
            {
                wools[i].color = c;
            }
        }

        public IEnumerator _Working()
        {
            interactable = true;

            // The hint runs from the handle's current world position to a point 2 units left of
            // it.
            TipHand.GetInstance().TipSlideLine(handle.transform.position, handle.transform.position + new Vector3(-2, 0), 2, 2, 1, 1);

            // Polled once per frame; until the mask completes, the coroutine does not end and
            // interactable stays true.
            while (mask.IsComplete == false)
            {
                yield return null;
            }

            // Passes on the sprite chosen in Start, so the finished garment matches the selected
            // color.
            clothCompleted.SetCloth(spCloth.sprite);

            interactable = false;
        }
    }
}
