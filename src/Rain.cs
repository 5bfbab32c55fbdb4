/*
 * Schedules rain. Start launches a loop that waits a random delay between minDelay and maxDelay
 * seconds and, while the heart is not full, runs one shower. A shower plays the effect, prompts
 * the house hint, waits rainTime and stops. Stop fires onRainStop, which House uses to release its
 * sheep.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace privetia
{
    public class Rain : MonoBehaviour
    {
        public House house;
        public Heart heart;
        public ParticleSystem effectRain;
        public float rainTime;
        public float minDelay = 40;
        public float maxDelay = 70;
        public UnityEvent onRainStop = new UnityEvent();

        bool isRaining;

        public bool IsRaining { get { return isRaining; } }

        private void Start()
        {
            StartCoroutine(_RandomRain());
        }

        public void Play()
        {
            isRaining = true;
            effectRain.Play();
        }

        public void Stop()
        {
            isRaining = false;
            effectRain.Stop();
            // Invoked after isRaining is cleared, so listeners already see IsRaining as false.
            onRainStop.Invoke();
        }

        IEnumerator _Rain()
        {
            Play();
            house.TipDragSheepToHouse();
            yield return new WaitForSeconds(rainTime);
            Stop();     
        }

        IEnumerator _RandomRain()
        {
            while (true)
            {
                // Float Random.Range, e.g. any time from 40 to 70 seconds with the defaults.
                yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));

                // Once the heart is full no more showers start, but the loop keeps waiting.
                if (heart.IsMax == false)
                {
                    // Yielding the nested coroutine makes showers run one at a time, with the next
                    // delay counted after the rain stops.
                    yield return _Rain();
                }
            }
        }
    }
}
