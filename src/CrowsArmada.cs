/*
 * Launches a formation: one boss crow from a random lower start position plus one normal crow per
 * offset in the armada data, all flying to their end positions at the same speed and recycling
 * themselves on arrival.
 */
using UnityEngine;

namespace privetia
{
    public class CrowsArmada
    {

        protected CrowControler crowControler;
        public CrowsArmadaData armadaData;

        private CrowsArmada() { }

        public CrowsArmada(CrowControler crowControler, CrowsArmadaData armadaData)
        {
            this.crowControler = crowControler;
            this.armadaData = armadaData;
        }

        public void SetArmadaData(CrowsArmadaData armadaData)
        {
            this.armadaData = armadaData;
        }

        public void TakeOff()
        {
            SetCrows();
        }

        private void SetCrows()
        {
            var moveSpeed = crowControler.RandomCrowBossMoveSpeed;
            var bossStartPosition = crowControler.GetRandomLowerStartPosition();

            var boss = (CrowBoss)crowControler.ProduceCrow(typeof(CrowBoss));
            boss.Clear();
            boss.transform.position = bossStartPosition;
            boss.MoveSpeed = moveSpeed;
            // Boss health grows with the level ratio: a ratio of 1.5 over a base of 3 gives
            // (int)3.5 = 3, and a ratio of 2 gives 4.
            boss.Health = (int)(crowControler.IncreaseRatioByLevel - 1f + boss.BaseHealth);
            boss.SetWord(crowControler.spriteWords[Random.Range(0, crowControler.spriteWords.Length)]);

            boss.FlyTo(crowControler.GetEndPosition(boss.transform.position), boss.Recycle);


            for (int i = 0; i < armadaData.crowsPositionOffsets.Length; i++)
            {
                var crow = crowControler.ProduceCrow(typeof(CrowNormal));
                // Each escort is placed at its offset from the boss's start position and given the
                // boss's speed.
                crow.transform.position = (Vector2)boss.transform.position + armadaData.crowsPositionOffsets[i];
                crow.MoveSpeed = moveSpeed;
                crow.FlyTo(crowControler.GetEndPosition(crow.transform.position), crow.Recycle);
            }
        }
    }
}
