using UnityEngine;

namespace privetia
{
    /// <summary>
    /// The farm behind the crows. It shows its damaged picture once the health bar is down to half,
    /// and its whole one again when a round starts.
    /// </summary>
    public class Background : MonoBehaviour
    {
        public SpriteRenderer spriteRenderer;
        public Sprite spriteNormal;
        public Sprite spriteDamaged;

        public void Recover()
        {
            spriteRenderer.sprite = spriteNormal;
        }

        public void GetDamaged()
        {
            spriteRenderer.sprite = spriteDamaged;
        }
    }
}
