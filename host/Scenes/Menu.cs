/*
 * Builds the menu: a music object, a hidden panel of four mode buttons, and a title that holds
 * that panel and carries the Start button. Each mode button passes its own scene name to the same
 * ModSelect handler.
 */
using privetia;
using UnityEngine;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>The title with its Start button, the mode select with the four chains, and the music.</summary>
    public static class MenuScene
    {
        public static void Build()
        {
            Camera();

            GameObject music = Obj("BGM");
            BGM bgm = Add<BGM>(music);
            bgm.audioSource = music.AddComponent<AudioSource>();
            bgm.audioBGM = Clip("bgm-menu", 60f);

            // The four buttons are children of this hidden panel, 3 apart from -4.5 to 4.5, so
            // they show and hide with it.
            GameObject selects = Hide(Obj("Selects"));
            ModSelect modSelect = Add<ModSelect>(selects);
            modSelect.audioPopUp = Clip("pop", 0.3f);
            Button("Farm", () => modSelect.OnModSelect("FarmEntry"), selects, -4.5f, 0f);
            Button("Zoo", () => modSelect.OnModSelect("BeforeZoo"), selects, -1.5f, 0f);
            Button("Sheep", () => modSelect.OnModSelect("BeforeSheep"), selects, 1.5f, 0f);
            Button("Crows", () => modSelect.OnModSelect("CrowShooting"), selects, 4.5f, 0f);

            GameObject title = Obj("Title");
            Tittle tittle = Add<Tittle>(title);
            tittle.animator = title.AddComponent<Animator>();
            tittle.selects = selects;
            tittle.aduioClick = Clip("click", 0.3f);
            Button("Start", tittle.OnButtonStart, title, 0f, -3f);

            Finish();
        }
    }
}
