/*
 * Builds the crow shooting scene in one pass with Kit. The controllers, pools and counters are
 * made as empty roots and then wired to one another by assigning fields, and Finish switches the
 * roots on only after every reference is set. GameControler holds the dog, the hearts and the
 * score, crow and music controllers. Crows, bubbles, stones and arrows reach their pools and
 * controllers through fields set on their templates. Result and Prefabs are hidden roots, so they
 * stay off after Finish.
 */
using privetia;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host.Scenes
{
    /// <summary>
    /// The crow shooting game: the dog at the lower right shoots up at the crows flying from left
    /// to right; the player aims with a press, pull and release on ControlArea. The score, the
    /// damage bar and the hearts are along the top; the result panel comes at game over, with its
    /// Restart button. Crows, bubbles, stones and arrows are cloned from templates kept under the
    /// inactive Prefabs object.
    /// </summary>
    public static class CrowShootingScene
    {
        public static void Build()
        {
            CameraControler cameraControler = Add<CameraControler>(Camera().gameObject);
            TipHand();
            BackButton();

            GameObject backgroundObject = Obj("Background", 0f, 0f, null, 5f);
            Background background = Add<Background>(backgroundObject);
            background.spriteRenderer = SpriteOn(backgroundObject, "farm");
            // spriteNormal keeps the farm sprite that SpriteOn just made, so Background holds both
            // it and the damaged farm sprite.
            background.spriteNormal = background.spriteRenderer.sprite;
            background.spriteDamaged = Sprite("farm-damaged");

            MusicControler musicControler = Add<MusicControler>(Obj("Music"));
            // Both tracks are children of the Music root, and each gets its own looping
            // AudioSource from Music below.
            musicControler.musicNormal = Music("MusicNormal", "music-crows", musicControler.gameObject);
            musicControler.musicBoss = Music("MusicBoss", "music-boss", musicControler.gameObject);

            GameControler gameControler = Add<GameControler>(Obj("GameControler"));
            ScoreControler scoreControler = Add<ScoreControler>(Obj("ScoreControler"));
            CrowControler crowControler = Add<CrowControler>(Obj("CrowControler"));
            CrowPool crowPool = Add<CrowPool>(Obj("CrowPool"));
            ItemBubblePool bubblePool = Add<ItemBubblePool>(Obj("ItemBubblePool"));
            StonePool stonePool = Add<StonePool>(Obj("StonePool"));
            ArrowPool arrowPool = Add<ArrowPool>(Obj("ArrowPool"));

            // the dog and where the player aims
            GameObject dogObject = Obj("Dog", 6.5f, -3f);
            ShootingDog dog = Add<ShootingDog>(dogObject);
            dog.dragonbone = Armature(dogObject, "shooting_stand", 1f, "shooting_ready", 0.4f, "shooting_attack", 0.3f, "shooting_hit", 0.5f);
            dog.parabolicTo = Add<IParabolicTo>(dogObject);
            dog.parabolicTo.time = 1.5f;
            dog.rotateTo = Add<IRotateTo>(dogObject);
            // Kit sets the position after parenting, so these are world coordinates: the slot sits
            // 0.5 above the dog's origin at (6.5, -3).
            dog.slotArrow = Obj("ArrowSlot", 6.5f, -2.5f, dogObject).transform;
            dog.fallDownPosition = new Vector2(8f, -7f);
            dog.audioPowerUps = new[] { Clip("power-up", 0.5f) };
            dog.voicePowerUp = Clip("dog-power-up", 1f);
            dog.voiceKillBoss = Clip("dog-kill-boss", 1f);
            dog.audioReborn = Clip("reborn", 0.5f);
            dog.effectPowerUp = Particles("EffectPowerUp", dogObject);
            dog.effectGetItem = Particles("EffectGetItem", dogObject);
            dog.effectReborn = Particles("EffectReborn", dogObject);
            dog.gameControler = gameControler;

            // At z -1 the area lies in front of the dog. Its 6.5 by 5 box, centred on (5.5, -2.5),
            // covers x from 2.25 to 8.75 and y from -5 to 0, so the dog at (6.5, -3) is inside it.
            GameObject areaObject = Obj("ControlArea", 5.5f, -2.5f, null, -1f);
            Box(areaObject, 6.5f, 5f);
            ControlArea controlArea = Add<ControlArea>(areaObject);
            controlArea.dog = dog;
            controlArea.arrowPool = arrowPool;
            // The dog and the area point at each other, so both must exist before either link is
            // set.
            dog.controlArea = controlArea;

            // along the top: hearts, score, damage bar
            GameObject heartsObject = Obj("DogHealth", 6f, 4.2f);
            DogHealth dogHealth = Add<DogHealth>(heartsObject);
            // The array length fixes three hearts, Heart1 to Heart3 at x 5, 6 and 7, each an Image
            // with its own Animator.
            dogHealth.animatorHearts = new Animator[3];
            for (int i = 0; i < 3; i++) dogHealth.animatorHearts[i] = Image("Heart" + (i + 1), heartsObject, 5f + i, 4.2f).gameObject.AddComponent<Animator>();
            dogHealth.audioConsumeHeart = Clip("heart-consume", 0.5f);
            dogHealth.audioAddHeart = Clip("heart-add", 0.5f);
            dogHealth.effectAddHeart = Particles("EffectAddHeart", heartsObject);
            dog.dogHealth = dogHealth;

            GameObject scoreObject = Obj("ScoreCounter", -6.5f, 4.2f);
            ScoreCounter scoreCounter = Add<ScoreCounter>(scoreObject);
            scoreCounter.animatorMeat = Image("Meat", scoreObject, -7.5f, 4.2f).gameObject.AddComponent<Animator>();
            scoreCounter.textNumber = Text("ScoreNumber", scoreObject, -6.5f, 4.2f);
            scoreCounter.textAdded = Text("ScoreAdded", scoreObject, -6.5f, 3.5f);
            scoreCounter.animatorScoreAdd = scoreCounter.textAdded.gameObject.AddComponent<Animator>();
            scoreCounter.effectScoreAdd = Particles("EffectScoreAdd", scoreObject);
            scoreCounter.audioAdd = Clip("score-add", 0.3f);
            scoreCounter.audioAddMore = Clip("score-add-more", 0.5f);

            GameObject damageObject = Obj("DamageCounter", 0f, 4.5f);
            DamageCounter damageCounter = Add<DamageCounter>(damageObject);
            damageCounter.animator = damageObject.AddComponent<Animator>();
            damageCounter.imageHealth = Image("HealthBar", damageObject, 0f, 4.5f);
            damageCounter.imageHealthShadow = Image("HealthShadow", damageObject, 0f, 4.5f);
            damageCounter.shadowMinusSpeed = 0.5f;
            damageCounter.effectAddHealth = Particles("EffectAddHealth", damageObject);

            // the result panel
            GameObject resultObject = Hide(Obj("Result", 0f, 0f, null, -2f));
            ResultPrinter resultPrinter = Add<ResultPrinter>(resultObject);
            resultPrinter.historyAnimator = resultObject.AddComponent<Animator>();
            resultPrinter.textHistoryScore = Text("BestScore", resultObject, 0f, 2f);
            resultPrinter.textMeatCount = Text("MeatCount", resultObject, 0f, 1f);
            resultPrinter.textDamageCount = Text("DamageCount", resultObject, 0f, 0f);
            resultPrinter.textTotalScore = Text("TotalScore", resultObject, 0f, -1f);
            resultPrinter.numberIncreaseAnimationTime = 1f;
            resultPrinter.audioNumberIncrease = Clip("number-up", 0.2f);
            resultPrinter.audioNumberDecrease = Clip("number-down", 0.2f);
            resultPrinter.audioHigherScore = Clip("higher-score", 1f);
            resultPrinter.voiceHighScore = Clip("voice-high-score", 1.5f);
            resultPrinter.voiceLowScore = Clip("voice-low-score", 1.5f);
            // The handler hides the panel before it calls GameStart, so a restart begins with the
            // result panel already closed.
            Button("Restart", () => { resultPrinter.Hide(); gameControler.GameStart(); }, resultObject, 0f, -3f);

            scoreControler.gameControler = gameControler;
            scoreControler.scoreCounter = scoreCounter;
            scoreControler.damageCounter = damageCounter;
            scoreControler.resultPrinter = resultPrinter;
            scoreControler.background = background;
            scoreControler.health = 10;

            gameControler.dog = dog;
            gameControler.dogHealth = dogHealth;
            gameControler.scoreControler = scoreControler;
            gameControler.crowControler = crowControler;
            gameControler.controlArea = controlArea;
            gameControler.musicControler = musicControler;
            gameControler.audioWelcome = Clip("crows-welcome", 2f);
            gameControler.audioGameStart = Clip("game-start", 1f);
            gameControler.audioGameOver = Clip("game-over", 1.5f);

            // the templates: active under an inactive parent, as prefabs are
            GameObject prefabs = Hide(Obj("Prefabs"));
            // One hit effect, under its own Effects root outside Prefabs so that Finish switches
            // it on, is shared by all three crow templates.
            ParticleSystem effectCrowHited = Particles("EffectCrowHited", Obj("Effects"));

            // CrowTemplate gives each of the four named animations 0.5 s, and size 1.5 makes a 1.5
            // by 1.05 trigger box.
            CrowNormal crowNormal = CrowTemplate<CrowNormal>("CrowNormal", "Crow", prefabs, 1.5f, "flying_meat", "flying", "flying_hit", "throw");
            crowNormal.score = 2;
            CrowStone crowStone = StoneCrowTemplate<CrowStone>("CrowStone", "StoneCrow", prefabs, 1.5f);
            crowStone.score = 3;
            crowStone.throwStonePercent = 0.4f;
            // The boss is built by the same stone-crow helper as CrowStone, so it also gets the
            // five boss animations and a StonePoint; size 2.5 gives it a 2.5 by 1.75 trigger.
            CrowBoss crowBoss = StoneCrowTemplate<CrowBoss>("CrowBoss", "Boss", prefabs, 2.5f);
            crowBoss.score = 10;
            crowBoss.throwStonePercent = 0.5f;
            crowBoss.throwDogInterval = 4f;
            // The helpers' constraints make CrowStone a CrowNormal and CrowBoss a CrowStone, so
            // all three fit in this array and the loop sets the fields they share.
            foreach (CrowNormal crow in new[] { crowNormal, crowStone, crowBoss })
            {
                crow.dog = dog;
                crow.crowControler = crowControler;
                crow.crowPool = crowPool;
                crow.itemBubblePool = bubblePool;
                crow.scoreControler = scoreControler;
                crow.effectHited = effectCrowHited;
                crow.emitNumber = 10;
                crow.moveSpeed = 2f;
                // A new array of clips is made on each pass, so no two templates share one.
                crow.audioCrows = new[] { Clip("caw", 0.5f), Clip("caw-hit", 0.5f) };
            }
            foreach (CrowStone crow in new[] { crowStone, crowBoss })
            {
                crow.stonePool = stonePool;
                crow.stoneDamage = 2;
                crow.stoneSortingOrder = 5;
            }
            crowPool.crowNormalPrefab = crowNormal;
            crowPool.crowStonePrefab = crowStone;
            crowPool.crowBossPrefab = crowBoss;

            // The bubble, stone and arrow templates are children of Prefabs like the crows, and
            // each one is set as its pool's prefab.
            GameObject bubbleObject = Obj("ItemBubble", 0f, 0f, prefabs);
            ItemBubble bubble = Add<ItemBubble>(bubbleObject);
            bubble.bubblePool = bubblePool;
            bubble.spriteRenderer = SpriteOn(bubbleObject, "bubble");
            bubble.parabolicTo = Add<IParabolicTo>(bubbleObject);
            bubble.parabolicTo.time = 1f;
            bubble.scaleTo = Add<IScaleTo>(bubbleObject);
            bubble.startScale = new Vector2(0.5f, 0.5f);
            bubble.endScale = Vector2.one;
            bubblePool.bubblePrefab = bubble;

            GameObject stoneObject = Obj("Stone", 0f, 0f, prefabs);
            FallingStone stone = Add<FallingStone>(stoneObject);
            stone.cameraControler = cameraControler;
            stone.spriteRenderer = SpriteOn(stoneObject, "stone");
            stone.stonePool = stonePool;
            stone.scoreControler = scoreControler;
            stone.parabolicTo = Add<IParabolicTo>(stoneObject);
            stone.parabolicTo.time = 1f;
            // The damage effect is a separate root, not under Prefabs, so it is active after
            // Finish while the stone template is not.
            GameObject stoneEffect = Obj("EffectStoneDamage");
            stone.effectDamage = stoneEffect.AddComponent<ParticleSystem>();
            stone.rendererEffect = stoneEffect.AddComponent<Renderer>();
            stone.emitNumber = 10;
            stone.audioFalls = new[] { Clip("stone-whoosh", 0.5f) };
            stone.audioDamage = Clip("stone-crash", 0.5f);
            stonePool.stonePrefab = stone;

            GameObject arrowObject = Obj("Arrow", 0f, 0f, prefabs);
            Arrow arrow = Add<Arrow>(arrowObject);
            arrow.arrowPool = arrowPool;
            SpriteOn(arrowObject, "arrow");
            Box(arrowObject, 0.6f, 0.6f);
            arrowObject.AddComponent<Rigidbody2D>();
            arrowPool.arrowPrefab = arrow;

            crowControler.gameControler = gameControler;
            crowControler.crowPool = crowPool;
            crowControler.controlArea = controlArea;
            crowControler.dogHealth = dogHealth;
            crowControler.scoreControler = scoreControler;
            crowControler.musicControler = musicControler;
            crowControler.spriteWords = new[] { Sprite("word-ri"), Sprite("word-yue"), Sprite("word-shan"), Sprite("word-shui") };
            CrowsArmadaData armada = ScriptableObject.CreateInstance<CrowsArmadaData>();
            // The only formation in armadaDatas has three offsets, each 1.5 or 3 units to the
            // left.
            armada.crowsPositionOffsets = new[] { new Vector2(-1.5f, 1.5f), new Vector2(-1.5f, -1.5f), new Vector2(-3f, 0f) };
            crowControler.armadaDatas = new[] { armada };
            // The upper band spans y 0.5 to 4 and the lower band -1 to 0.5, so the two bands meet
            // at 0.5.
            crowControler.upperMinY = 0.5f;
            crowControler.upperMaxY = 4f;
            crowControler.lowerMinY = -1f;
            crowControler.lowerMaxY = 0.5f;
            crowControler.minMoveSpeed = 2f;
            crowControler.maxMoveSpeed = 3f;
            crowControler.minBossMoveSpeed = 1.8f;
            crowControler.maxBossMoveSpeed = 2.2f;
            crowControler.stoneCrowPercent = 0.3f;
            crowControler.itemPercent = 0.25f;
            crowControler.spriteItemBranchArrow = Sprite("item-branch-arrow");
            crowControler.spriteItemHealth = Sprite("item-heart");
            crowControler.spriteItemSomeMeat = Sprite("item-meat");

            Finish();
        }

        /// <summary>
        /// Each track is a child object whose AudioSource loops a 60 s blank clip, which Kit.Clip
        /// makes as 60000 mono samples at 1000 Hz.
        /// </summary>
        private static BackgroundMusic Music(string name, string clip, GameObject parent)
        {
            GameObject go = Obj(name, 0f, 0f, parent);
            BackgroundMusic music = Add<BackgroundMusic>(go);
            music.audioSource = go.AddComponent<AudioSource>();
            music.audioSource.clip = Clip(clip, 60f);
            music.audioSource.loop = true;
            return music;
        }

        /// <summary>A crow: its movers and trigger on the root, the armature and its word a child.</summary>
        private static T CrowTemplate<T>(string name, string armature, GameObject prefabs, float size, params string[] animations) where T : CrowNormal
        {
            GameObject go = Obj(name, 0f, 0f, prefabs);
            T crow = Add<T>(go);
            crow.moveTo = Add<IMoveTo>(go);
            crow.parabolicTo = Add<IParabolicTo>(go);
            crow.parabolicTo.time = 1f;
            crow.collider = Box(go, size, size * 0.7f, true);
            GameObject body = Obj(armature, 0f, 0f, go);
            // durations interleaves each name with 0.5, the form Armature reads in pairs, so four
            // names give eight entries.
            object[] durations = new object[animations.Length * 2];
            for (int i = 0; i < animations.Length; i++)
            {
                durations[2 * i] = animations[i];
                durations[2 * i + 1] = 0.5f;
            }
            crow.dragonbone = Armature(body, durations);
            // Word is a child of the body at y equal to half the size, 0.75 for a 1.5 crow since
            // templates sit at the origin, and its renderer starts disabled.
            crow.spriteRendererWord = SpriteOn(Obj("Word", 0f, size * 0.5f, body), "word");
            crow.spriteRendererWord.enabled = false;
            return crow;
        }

        private static T StoneCrowTemplate<T>(string name, string armature, GameObject prefabs, float size) where T : CrowStone
        {
            // Stone crows and bosses share the same five boss animations, each 0.5 s, and a
            // StonePoint child at (0.3, -0.3) in world terms, which is also its offset for a
            // template at the origin.
            T crow = CrowTemplate<T>(name, armature, prefabs, size, "flying1_boss", "flying2_boss", "throw_boss", "hit_boss", "flying3_boss");
            crow.stonePoint = Obj("StonePoint", 0.3f, -0.3f, crow.gameObject).transform;
            return crow;
        }
    }
}
