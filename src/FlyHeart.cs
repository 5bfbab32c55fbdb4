/*
 * Flies hearts from a start point to the Heart meter, with a pool of clones for overlapping
 * flights. FlyToHeart uses this object when it is idle; otherwise it reuses an idle clone or
 * instantiates a new one. Each flight arcs to the heart, waits for the move to end, adds its
 * count, hides itself and stops its trail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    public class FlyHeart : MonoBehaviour
    {
        public IParabolicTo parabolicTo;
        public Heart heart;
        public ParticleSystem effectTrail;

        /// <summary>
        /// Clones are tracked only in the list of the object FlyToHeart was called on.
        /// </summary>
        List<FlyHeart> flyHeartCopys = new List<FlyHeart>();

        bool isMoving;

        public void FlyToHeart(Vector2 startPosition,int count)
        {
            FlyHeart copy = this;
            // isMoving is set synchronously when the coroutine starts, so a second call in the
            // same frame already sees this object as busy and picks a clone.
            if (isMoving)
            {
                copy = FindAnother();
            }

            copy.gameObject.SetActive(true);
            // Started on the copy so the flight runs on the copy's object and sets the copy's
            // isMoving.
            copy.StartCoroutine(copy._FlyToHeart(startPosition, count));
        }

        FlyHeart FindAnother()
        {
            for (int i = 0; i < flyHeartCopys.Count; i++)
            {
                if (flyHeartCopys[i].isMoving == false)
                {
                    return flyHeartCopys[i];
                }
            }

            FlyHeart f = Instantiate<FlyHeart>(this);
            flyHeartCopys.Add(f);
            // The new clone is added to the pool before use, so later calls can reuse it once its
            // flight ends.
            return f;
        }

        IEnumerator _FlyToHeart(Vector2 startPosition, int count)
        {
            isMoving = true;
            transform.position = startPosition;
            effectTrail.Play();
            parabolicTo.ParabolicTo(heart.transform.position, parabolicTo.time, parabolicTo.gravity);
            // Polls the mover each frame; count is added only on arrival.
            while (parabolicTo.IsMoving)
                yield return null;

            heart.Add(count);
            // Hidden and marked idle so the pool can reuse it for the next flight.
            gameObject.SetActive(false);                //消失
            effectTrail.Stop();
            isMoving = false;
        }
    }
}
