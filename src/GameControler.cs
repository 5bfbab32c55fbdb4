/*
 * Runs the game's lifecycle. Start resets score, dog and control area, shows a slide hint from the
 * dog and waits for the welcome clip to finish, then calls GameStart. GameStart resets everything
 * again, including hearts and crows, and starts the crows, the control area and the music.
 * GameOver stops the crows, control area and music and shows the result, and isPlayingGame tells
 * which of the two ran last.
 */
using System.Collections;
using UnityEngine;

namespace privetia
{
    public class GameControler : MonoBehaviour
    {
        public ShootingDog dog;
        public DogHealth dogHealth;
        public ScoreControler scoreControler;
        public CrowControler crowControler;
        public ControlArea controlArea;
        public MusicControler musicControler;


        public AudioClip audioGameOver;
        public AudioClip audioGameStart;
        public AudioClip audioWelcome;

        private bool isPlayingGame;

        public bool IsPlayingGame { get => isPlayingGame; }
        public int scorePerLevle = 20;
        // 游戏级别 越高越难
        public int GameLevel { get => (int)(scoreControler.scoreCounter.GetScore() * 1f / scorePerLevle); }

        IEnumerator Start()
        {
            scoreControler.ResetScore();
            dog.ReStart();
            controlArea.Clear();
            controlArea.Play();
            ShowTip();
            yield return _PlayWelcomeAudio();
            GameStart();
        }

        private IEnumerator _PlayWelcomeAudio()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioWelcome);
            // The wait lasts exactly the clip's length, so the game starts when the welcome audio
            // ends.
            yield return new WaitForSeconds(audioWelcome.length);
        }

        private void ShowTip()
        {
            var startPosition = (Vector2)dog.transform.position;
            // The hint slides from the dog to one unit right and one down of it.
            var endPosition = (Vector2)dog.transform.position + new Vector2(1f, -1f);
            TipHand.GetInstance().TipSlideLine(startPosition, endPosition);
        }

        public void GameStart()
        {
            isPlayingGame = true;

            dog.ReStart();
            dogHealth.ResetHealth();
            crowControler.ClearCrows();
            crowControler.Play();
            controlArea.Clear();
            controlArea.Play();
            scoreControler.ResetScore();
            musicControler.PlayNormal();

            PlayAudioGameStart();
        }

        public void GameOver()
        {
            isPlayingGame = false;
            crowControler.Stop();
            controlArea.Stop();
            scoreControler.ShowResult();
            musicControler.Stop();

            PlayAudioGameOver();
        }

        public void PlayAudioGameOver()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioGameOver);
        }

        public void PlayAudioGameStart()
        {
            AudioPlayer.GetInstance().PlayAudio(this, audioGameStart);
        }
    }

}
