/*
 * Drives the player dog's DragonBones animations, arrow aim, hit reaction and rebirth. BeHited
 * plays the hit clip and clears earlier fall listeners before using up a heart. If ConsumeHeart
 * succeeds, input stops and ReBorn waits for the fall to finish; otherwise the game ends. Either
 * way the dog falls along a parabola to fallDownPosition while spinning a full turn. ReBorn plays
 * its effect and sound, puts the dog back at its starting pose, and resumes input. Update brings
 * the dog back to the standing loop once a shot completes.
 */
using DragonBones;
using UnityEngine;

namespace privetia
{
    public class ShootingDog : MonoBehaviour
    {
        const string standAnimation = "shooting_stand";
        const string readyAnimation = "shooting_ready";
        const string shootAnimation = "shooting_attack";
        const string hitedAnimation = "shooting_hit";

        public GameControler gameControler;

        public ControlArea controlArea;
        public DogHealth dogHealth;

        public IParabolicTo parabolicTo;
        public IRotateTo rotateTo;
        public UnityArmatureComponent dragonbone;

        //skeleton
        public Transform slotArrow;

        public Vector2 fallDownPosition;

        public AudioClip[] audioPowerUps;
        public AudioClip voicePowerUp;
        public AudioClip voiceKillBoss;
        public AudioClip audioReborn;

        public ParticleSystem effectPowerUp;
        public ParticleSystem effectGetItem;
        public ParticleSystem effectReborn;

        /// <summary>
        /// Captured in Awake, before any movement, so ReStart returns the dog to where the scene
        /// placed it.
        /// </summary>
        Vector2 orgPosition;

        private void Awake()
        {
            orgPosition = transform.position;
        }

        private void Start()
        {
            Stand();
        }

        public void Ready()
        {
            var animationConfig = new AnimationConfig();
            animationConfig.Clear();
            animationConfig.animationName = readyAnimation;
            // The ready clip plays once at four times normal speed.
            animationConfig.timeScale = 4f;
            animationConfig.playTimes = 1;
            dragonbone.animation.PlayConfig(animationConfig);
        }

        public void Shoot()
        {
            // Plays once. Update watches for it to complete and then switches back to standing.
            dragonbone.animation.Play(shootAnimation,1);
        }

        public void Stand()
        {
            dragonbone.animation.Play(standAnimation);
        }

        public void Hited()
        {
            dragonbone.animation.Play(hitedAnimation, 1);
        }

        public void SetDragonBoneArrowDirection(Vector2 direction)
        {
            // LookRotation with +Z forward points the slot's local up along direction, and adding
            // 90 degrees about Z then turns its local right onto direction. Example: direction (0,
            // 1) gives identity, then z = 90, so right faces up.
            slotArrow.rotation = Quaternion.LookRotation(Vector3.forward, direction);
            slotArrow.eulerAngles += new Vector3(0, 0, 90);
        }

        public void BeHited()
        {
            // Hits outside active play are ignored, which also stops a second game over once play
            // has ended.
            if (!gameControler.IsPlayingGame)
                return;

            Hited();

            // Clearing first keeps repeated hits from stacking ReBorn listeners, and leaves no
            // rebirth on the game-over path.
            parabolicTo.onMoveFinished.RemoveAllListeners();

            if (dogHealth.ConsumeHeart())
            {
                controlArea.Stop();
                parabolicTo.onMoveFinished.AddListener(ReBorn);
            }
            else
            {
                gameControler.GameOver();
            }

            // Both the fall and the spin run for parabolicTo.time, so they end together. When
            // lives remain, that end is when ReBorn fires.
            parabolicTo.ParabolicTo(fallDownPosition, parabolicTo.time, parabolicTo.gravity);
            rotateTo.RotateTo(360, parabolicTo.time);
        }

        public void ReBorn()
        {
            effectReborn.Play();
            AudioPlayer.GetInstance().PlayAudio(this, audioReborn);

            // ReStart also resets rotation, which undoes the spin from the fall.
            ReStart();
            controlArea.Play();
        }

        public void ReStart()
        {
            transform.position = orgPosition;
            transform.rotation = Quaternion.identity;

            Stand();
        }

        public void PlayGetItemEffect()
        {
            effectGetItem.Play();
        }

        public void PlayPowerUpEffect()
        {
            effectPowerUp.Play();
        }

        public void StopPowerUpEffect()
        {
            effectPowerUp.Stop();
        }

        public void PlayAudioPowerUp()
        {
            // The int overload of Random.Range excludes the upper bound, so the index covers 0 to
            // Length - 1. The extra voice line then has a 20 percent chance.
            AudioPlayer.GetInstance().PlayAudio(this, audioPowerUps[Random.Range(0, audioPowerUps.Length)]);
            if (Random.value < 0.2f)
            {
                AudioPlayer.GetInstance().PlayAudio(this, voicePowerUp);
            }
        }

        public void PlayVoiceKillBoss()
        {
            if (Random.value < 0.2f)
            {
                AudioPlayer.GetInstance().PlayAudio(this, voiceKillBoss);
            }
        }

        private void Update()
        {
            // Polled every frame. Only the shoot clip is sent back to standing here, so the hit
            // clip stays on its last pose until something else plays.
            if(dragonbone.animation.lastAnimationName == shootAnimation && dragonbone.animation.isCompleted)
            {
                Stand();
            }
        }
    }
}
