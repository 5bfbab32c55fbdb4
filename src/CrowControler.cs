using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
    /// <summary>
    /// Sends crows across the sky from startX to endX while the game is playing: one every
    /// produceInterval seconds, a stone crow at stoneCrowPercent, each with a word and some with an
    /// item, all faster as GameLevel rises. Each new level sends an armada instead, its boss harder
    /// to bring down the higher the level, with the boss music; no other crow comes until the boss
    /// is gone, and a boss shot down scares the crows still flying into running away.
    /// </summary>
    public class CrowControler : MonoBehaviour
    {
        public GameControler gameControler;
        public CrowPool crowPool;
        public ControlArea controlArea;
        public DogHealth dogHealth;
        public ScoreControler scoreControler;
        public MusicControler musicControler;

        public Sprite[] spriteWords;
        public CrowsArmadaData[] armadaDatas;

        // flight
        public float startX = -11f;
        public float endX = 11f;
        public float upperMinY;
        public float upperMaxY;
        public float lowerMinY;
        public float lowerMaxY;
        public float minMoveSpeed;
        public float maxMoveSpeed;
        public float minBossMoveSpeed;
        public float maxBossMoveSpeed;
        // Crow speeds grow by this share at each level, and boss health by this much.
        public float increasePerLevel = 0.5f;

        // produce
        public float produceInterval = 1.5f;
        [Range(0f, 1f)]
        public float stoneCrowPercent;
        [Range(0f, 1f)]
        public float itemPercent;

        // items
        public Sprite spriteItemBranchArrow;
        public Sprite spriteItemHealth;
        public Sprite spriteItemSomeMeat;
        public float branchArrowDuration = 10f;
        public int someMeatScore = 5;

        private List<Crow> currentCrows = new List<Crow>();
        private Crow currentBoss;
        private int armadaLevel;
        private int nextOrder;
        private IEnumerator currentProduceCoroutine;

        /// <summary>
        /// 1 at level 0; for example 2 at level 2 with increasePerLevel 0.5.
        /// </summary>
        public float IncreaseRatioByLevel
        {
            get
            {
                return 1f + gameControler.GameLevel * increasePerLevel;
            }
        }

        public float RandomCrowBossMoveSpeed
        {
            get
            {
                return Random.Range(minBossMoveSpeed, maxBossMoveSpeed);
            }
        }

        public void Play()
        {
            Stop();
            armadaLevel = 0;
            currentProduceCoroutine = _Produce();
            StartCoroutine(currentProduceCoroutine);
        }

        /// <summary>
        /// No more crows come; those in the air fly on. A boss still flying no longer brings the
        /// normal music back when it goes.
        /// </summary>
        public void Stop()
        {
            if (currentProduceCoroutine != null)
            {
                StopCoroutine(currentProduceCoroutine);
            }
            currentBoss = null;
        }

        public void ClearCrows()
        {
            currentBoss = null;
            // Kill takes the crow off the list, so a copy is walked.
            foreach (var crow in currentCrows.ToArray())
            {
                crow.Kill();
            }
        }

        /// <summary>
        /// The level is read after each wait, so a round starts at level 0 once its score is reset.
        /// </summary>
        private IEnumerator _Produce()
        {
            var wait = new WaitForSeconds(produceInterval);
            while (true)
            {
                yield return wait;
                if (currentBoss != null)
                {
                    continue;
                }
                if (gameControler.GameLevel > armadaLevel)
                {
                    armadaLevel = gameControler.GameLevel;
                    musicControler.PlayBoss();
                    new CrowsArmada(this, armadaDatas[Random.Range(0, armadaDatas.Length)]).TakeOff();
                }
                else
                {
                    ProduceFlyingCrow();
                }
            }
        }

        private void ProduceFlyingCrow()
        {
            var crow = ProduceCrow(Random.value < stoneCrowPercent ? typeof(CrowStone) : typeof(CrowNormal));
            crow.transform.position = GetRandomStartPosition(upperMinY, upperMaxY);
            crow.MoveSpeed = Random.Range(minMoveSpeed, maxMoveSpeed) * IncreaseRatioByLevel;
            crow.SetWord(spriteWords[Random.Range(0, spriteWords.Length)]);
            if (Random.value < itemPercent)
            {
                crow.SetItem(RandomItem());
            }
            crow.FlyTo(GetEndPosition(crow.transform.position), crow.Recycle);
        }

        /// <summary>
        /// A heart is given only to a dog that has lost one; otherwise that draw gives meat.
        /// </summary>
        private Item RandomItem()
        {
            var kind = Random.Range(0, 3);
            if (kind == 0)
            {
                return new ItemBranchArrow(controlArea, spriteItemBranchArrow, branchArrowDuration);
            }
            if (kind == 1 && !dogHealth.IsFullHealth)
            {
                return new ItemHealth(dogHealth, spriteItemHealth);
            }
            return new ItemSomeMeat(scoreControler, spriteItemSomeMeat, someMeatScore);
        }

        /// <summary>
        /// A crow from the pool, made new and put on the list of crows in the air; each one is
        /// drawn over those before it.
        /// </summary>
        public Crow ProduceCrow(System.Type type)
        {
            var crow = crowPool.Get(type);
            crow.Clear();
            crow.Order = nextOrder;
            // The word is drawn one above the crow, so orders go up by two.
            nextOrder += 2;
            currentCrows.Add(crow);
            if (crow is CrowBoss)
            {
                currentBoss = crow;
            }
            return crow;
        }

        /// <summary>
        /// When the boss goes, the armada is over and the normal music comes back. A boss that
        /// was shot down makes every crow still flying throw its meat and run away.
        /// </summary>
        public void RemoveFromCurrentList(Crow crow)
        {
            currentCrows.Remove(crow);
            if (crow != currentBoss)
            {
                return;
            }
            currentBoss = null;
            if (crow.IsHited)
            {
                foreach (var other in currentCrows.ToArray())
                {
                    if (!other.IsHited)
                    {
                        other.Runaway(GetEndPosition(other.transform.position), other.Recycle);
                    }
                }
            }
            musicControler.PlayNormal();
        }

        public Vector2 GetRandomLowerStartPosition()
        {
            return GetRandomStartPosition(lowerMinY, lowerMaxY);
        }

        private Vector2 GetRandomStartPosition(float minY, float maxY)
        {
            return new Vector2(startX, Random.Range(minY, maxY));
        }

        /// <summary>
        /// Every crow is moved by the same distance, so the crows of an armada keep their places.
        /// </summary>
        public Vector2 GetEndPosition(Vector2 startPosition)
        {
            return startPosition + new Vector2(endX - startX, 0f);
        }
    }
}
