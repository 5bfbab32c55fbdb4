/*
 * Ties one game round's score, health, background state and result screen together. Damage counts
 * only while the game is playing: from half health the background switches to its damaged look,
 * and at zero or below the game ends. ShowResult subtracts total damage from the score, flooring
 * at zero. It compares that result with a high score that is read once from a file under the
 * persistent data path and then cached. A new record is saved, and the screen still receives the
 * previous record.
 */
using System.IO;
using UnityEngine;

namespace privetia
{
    public class ScoreControler : MonoBehaviour
    {
        public GameControler gameControler;
        public ScoreCounter scoreCounter;
        public DamageCounter damageCounter;
        public ResultPrinter resultPrinter;
        public Background background;

        public int health;

        [System.Serializable]
        class Score
        {
            public int highScore;
        }

        /// <summary>
        /// Null until the first GetHistoryScore or SaveHistoryScore call, and reused after that.
        /// </summary>
        Score scoreRecorder;

        string historyFileName = "score.d";

        public void ResetScore()
        {
            scoreCounter.ResetScore();
            damageCounter.ResetHealth(health);
            background.Recover();

            AudioPlayer.GetInstance().StopAudio(resultPrinter);
        }

        public void AddScore(int count)
        {
            scoreCounter.Add(count);
        }

        public void AddDamage(int count)
        {
            if (!gameControler.IsPlayingGame)
                return;

            damageCounter.AddDamage(count);
            // Integer division: with a total of 5 the threshold is 2. Because the check runs after
            // every accepted hit, GetDamaged is called again on each later hit.
            if(damageCounter.GetHealth() <= damageCounter.GetTotalHealth() / 2)
            {
                background.GetDamaged();
            }

            if (damageCounter.GetHealth() <= 0)
            {
                gameControler.GameOver();
            }
        }

        public void ShowResult()
        {
            var highScore = GetHistoryScore();
            var score = scoreCounter.GetScore();
            var damaged = damageCounter.GetTotalDamaged();
            // Example: score 30 and damage 12 give 18, while score 10 and damage 12 give 0, so the
            // result is never negative.
            var scoreResult = score > damaged ? score - damaged : 0;

            if(scoreResult > highScore)
            {
                SaveHistoryScore(scoreResult);
            }

            // highScore was read before the save, so the printer sees the old record next to the
            // new result.
            resultPrinter.Show(highScore, score, damageCounter.GetTotalDamaged(), scoreResult);
        }

        int GetHistoryScore()
        {
            if (scoreRecorder == null)
            {
                // A thrown exception, or a loaded object that is not a Score, leaves a fresh Score
                // whose highScore is 0.
                try
                {
                    scoreRecorder = IFile.Load(Path.Combine(Application.persistentDataPath, historyFileName)) as Score;
                }
                catch
                {
                    scoreRecorder = new Score();
                }

                if (scoreRecorder == null)
                    scoreRecorder = new Score();
            }
            return scoreRecorder.highScore;
        }

        void SaveHistoryScore(int highScore)
        {
            if (scoreRecorder == null)
                scoreRecorder = new Score();

            scoreRecorder.highScore = highScore;

            // Exceptions from saving are caught and ignored, but the cached recorder already holds
            // the new value for this session.
            try
            {
                IFile.Save(Path.Combine(Application.persistentDataPath, historyFileName), scoreRecorder);
            }
            catch
            {

            }
        }
    }
}
