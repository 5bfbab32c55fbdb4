/*
 * Plays the crow shooting scene through the host's player loop and checks scoring, damage, the
 * boss wave, the result screen, pooling and the saved best score. Start sets the controller's
 * share of stone crows and turns items off. Shoot finds a crow in range with Target, leads it, and
 * pulls back from the control area. Tests read outcomes from the sound and animation lines in
 * Play.Output, from UI Text components, and from the scene's single counters, pools and controller
 * found through One. One test checks that the best score is written to score.d under
 * Application.persistentDataPath and shown again after Play.Restart.
 */
using System.IO;
using System.Linq;
using Host;
using privetia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class CrowTests
    {
        private static string Text(string name) { return Commands.Find(name).GetComponent<Text>().text; }

        /// <summary>
        /// The result screen counts as shown whenever any ResultPrinter exists in the scene.
        /// </summary>
        private static bool ResultShown { get { return Object.FindObjectOfType<ResultPrinter>() != null; } }

        private static T One<T>() where T : Object { return Object.FindObjectOfType<T>(); }

        /// <summary>Starts the scene with only plain crows, or only stone crows.</summary>
        private static CrowControler Start(float stoneCrowPercent, string saveFolder = null)
        {
            Play.Start("CrowShooting", saveFolder);
            CrowControler controler = One<CrowControler>();
            // Passing 0 gives only plain crows and 1 gives only stone crows. An itemPercent of 0
            // keeps items off crows, so a test that wants an item sets one itself.
            controler.stoneCrowPercent = stoneCrowPercent;
            controler.itemPercent = 0f;
            return controler;
        }

        private static CrowNormal Target()
        {
            // A crow is a target only while its collider is enabled and its x lies strictly
            // between -6 and 3.
            return Object.FindObjectsOfType<CrowNormal>().FirstOrDefault(c => c.collider.enabled && c.transform.position.x > -6f && c.transform.position.x < 3f);
        }

        /// <summary>Presses on the control area and pulls away from where the crow will be when the arrow gets there.</summary>
        private static CrowNormal Shoot(CrowNormal crow = null)
        {
            if (crow == null) Play.Until(() => (crow = Target()) != null);
            Vector2 area = Commands.Position("ControlArea");
            Vector2 slot = Commands.Position("ArrowSlot");
            Vector2 aim = crow.transform.position;
            // Three passes refine the lead. Flight time is taken as the distance from the slot
            // divided by 15, plus 0.1 s, and the crow moves right at MoveSpeed for that time. For
            // a crow at (0, 2), the slot at (0, -3) and MoveSpeed 2, the first pass gives 5/15 +
            // 0.1 ≈ 0.43 s and aim x ≈ 0.87, and the second pass gives ≈ 0.88.
            for (int i = 0; i < 3; i++)
                aim = (Vector2)crow.transform.position + Vector2.right * crow.MoveSpeed * ((aim - slot).magnitude / 15f + 0.1f);
            // The press starts on the control area and moves 2 units opposite to the slot-to-aim
            // direction before it is released.
            Commands.Down(area);
            Commands.Move(area - (aim - slot).normalized * 2f);
            Commands.Up();
            return crow;
        }

        private static bool EachCrowPooledOnce()
        {
            CrowPool pool = One<CrowPool>();
            // Holds when neither the plain pool list nor the stone pool list holds the same crow
            // more than once.
            return pool.crowNormals.Distinct().Count() == pool.crowNormals.Count && pool.crowStones.Distinct().Count() == pool.crowStones.Count;
        }

        [Fact]
        public void ARoundGoesFromTheHintThroughTheBossWaveToTheResultAndRestarts()
        {
            Play.Start("CrowShooting");
            Play.Until(() => Play.Output.Contains("sound music-crows looped"));
            Assert.Contains("sound crows-welcome", Play.Output);

            while (One<CrowBoss>() == null) Shoot();
            CrowBoss boss = One<CrowBoss>();
            Assert.Contains("sound music-boss looped", Play.Output);
            // The test waits for the boss to cost a heart, with the dog's hit animation, and then
            // for the reborn sound. After that it shoots at the boss at most 20 times, 0.2 s
            // apart.
            Play.Until(() => Play.Output.Contains("sound heart-consume"));
            Assert.Contains("armature Dog plays shooting_hit", Play.Output);
            Play.Until(() => Play.Output.Contains("sound reborn"));
            for (int i = 0; i < 20 && !boss.IsHited; i++)
            {
                Shoot(boss);
                Play.Wait(0.2f);
            }
            Assert.True(boss.IsHited);
            // Once the boss is down, its armature is hidden and the normal music plays in place of
            // the boss music.
            Play.Until(() => !boss.dragonbone.gameObject.activeSelf);
            Assert.True(Commands.Find("MusicNormal").GetComponent<AudioSource>().isPlaying);
            Assert.False(Commands.Find("MusicBoss").GetComponent<AudioSource>().isPlaying);

            Play.Until(() => ResultShown, 120f);
            int score = int.Parse(Text("ScoreNumber"));
            int damage = One<DamageCounter>().GetTotalDamaged();
            // The counts are compared after a voice line starts. The total is score minus damage,
            // floored at 0, so 12 meat and 15 damage give 0.
            Play.Until(() => Play.Output.Contains("sound voice-"));
            Assert.Equal(score.ToString(), Text("MeatCount"));
            Assert.Equal(damage.ToString(), Text("DamageCount"));
            Assert.Equal(System.Math.Max(score - damage, 0).ToString(), Text("TotalScore"));

            Commands.Button("Restart");
            Assert.False(ResultShown);
            Assert.Equal("0", Text("ScoreNumber"));
            // After the restart, 600 frames are stepped, and each must leave both pools free of
            // duplicates.
            for (int i = 0; i < 600; i++)
            {
                PlayerLoop.Step();
                Assert.True(EachCrowPooledOnce());
            }

            Commands.Button("Back");
            Assert.Equal("Menu", PlayerLoop.CurrentScene);
            Play.NoErrors();
        }

        [Fact]
        public void AnArrowOnACrowDropsItIntoItsPoolAndAddsItsScore()
        {
            Start(0f);
            GameObject hand = TipHand.GetInstance().hand;
            // The hint hand must be shown before the shot and hidden after the hit.
            Play.Until(() => hand.activeSelf);

            CrowNormal crow = Shoot();
            Play.Until(() => crow.IsHited, 2f);
            // An arrow may hit more than one crow, so the expected score is the number of hit
            // crows times this crow's score: 2 hits at 5 give 10.
            int hits = Object.FindObjectsOfType<CrowNormal>().Count(c => c.IsHited);
            Assert.Equal((hits * crow.score).ToString(), Text("ScoreNumber"));
            Assert.Contains("armature Dog plays shooting_attack", Play.Output);
            // The hit crow must come back into the plain pool within 3 s, with its armature
            // hidden.
            Play.Until(() => One<CrowPool>().crowNormals.Contains(crow), 3f);
            Assert.False(crow.dragonbone.gameObject.activeSelf);
            Assert.False(hand.activeSelf);
            Play.NoErrors();
        }

        [Fact]
        public void LandingStonesShakeTheCameraAndLowerTheBarUntilTheRoundEnds()
        {
            Start(1f);
            Image bar = Commands.Find("HealthBar").GetComponent<Image>();
            Transform camera = Camera.main.transform;
            Play.Until(() => Play.Output.Contains("sound stone-crash"));
            // Splitting on the crash line gives one more piece than there are crashes. Each crash
            // takes 0.2 off the bar, so two crashes give 0.6, and AddHealth(2) must give back one
            // crash's worth.
            Assert.Equal(1f - 0.2f * (Play.Output.Split("sound stone-crash").Length - 1), bar.fillAmount, 3);
            One<DamageCounter>().AddHealth(2);
            Assert.Equal(1f - 0.2f * (Play.Output.Split("sound stone-crash").Length - 2), bar.fillAmount, 3);
            // The camera must be shaken away from (0, 0, -10) and settle back there within 1 s.
            Assert.NotEqual(new Vector3(0f, 0f, -10f), camera.position);
            Play.Until(() => camera.position.Equals(new Vector3(0f, 0f, -10f)), 1f);

            // At half the bar or less, the background shows the damaged farm, and the round ends
            // with the bar at 0.
            Play.Until(() => bar.fillAmount <= 0.5f);
            Assert.Equal("farm-damaged", One<Background>().spriteRenderer.sprite.name);
            Play.Until(() => ResultShown);
            Assert.Equal(0f, bar.fillAmount);

            // Only the output after the round's end is checked: a drag at that point must start no
            // dog attack and no boss flight.
            int seen = Play.Output.Length;
            Commands.Drag("ControlArea", new Vector2(8f, -5f));
            Play.Wait(5f);
            string after = Play.Output.Substring(seen);
            Assert.DoesNotContain("shooting_attack", after);
            Assert.DoesNotContain("plays flying1_boss", after);
            Play.NoErrors();
        }

        [Fact]
        public void ANewBestIsShownInTheNextRoundAndAfterTheHostStartsAgain()
        {
            CrowControler controler = Start(0f);
            while (One<ScoreCounter>().GetScore() < 16) Shoot();
            controler.stoneCrowPercent = 1f;
            Play.Until(() => ResultShown, 90f);
            // The expected total is the shown score less 10 for the damage taken. As the first
            // round, it plays the high-score voice and writes score.d.
            int total = int.Parse(Text("ScoreNumber")) - 10;
            Play.Until(() => Play.Output.Contains("sound voice-high-score"));
            Assert.Equal(total.ToString(), Text("TotalScore"));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "score.d")));

            // A second all-stone round plays the low-score voice and shows the first round's total
            // as the best. The same must hold after the host starts again, with the best read back
            // from the save.
            Commands.Button("Restart");
            Play.Until(() => ResultShown, 90f);
            Play.Until(() => Play.Output.Contains("sound voice-low-score"));
            Assert.Equal(total.ToString(), Text("BestScore"));

            Play.Restart("CrowShooting");
            One<CrowControler>().stoneCrowPercent = 1f;
            Play.Until(() => ResultShown, 90f);
            Play.Until(() => Play.Output.Contains("sound voice-low-score"));
            Assert.Equal(total.ToString(), Text("BestScore"));
            Play.NoErrors();
        }

        [Fact]
        public void ATripleShotItemMakesEachShotThreeArrows()
        {
            CrowControler controler = Start(0f);
            CrowNormal crow = null;
            Play.Until(() => (crow = Target()) != null);
            // Start turned item drops off, so the target crow is given an ItemBranchArrow
            // directly, built with the control area and the item sprite.
            crow.SetItem(new ItemBranchArrow(controler.controlArea, controler.spriteItemBranchArrow, 10f));
            Shoot(crow);
            Play.Until(() => crow.IsHited, 2f);
            Play.Until(() => Play.Output.Contains("sound power-up"), 2f);
            Assert.True(controler.controlArea.dog.effectPowerUp.isPlaying);

            Play.Wait(2f);
            // After 2 s, the next single shot must leave three Arrow components under the arrow
            // pool.
            Shoot();
            Assert.Equal(3, One<ArrowPool>().GetComponentsInChildren<Arrow>().Length);
            Play.NoErrors();
        }
    }
}
