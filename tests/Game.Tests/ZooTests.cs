/*
 * Drives the zoo scenes as xUnit tests through the Play and Commands helpers. Each test starts a
 * scene and, where a switch is expected, registers an empty loader for the next scene so
 * PlayerLoop.CurrentScene can be checked. It then taps, drags and waits on conditions, and checks
 * the sound and armature lines in Play.Output. ReachFeeding, Offered, ButtonOf and Feed share one
 * path: open an animal's card, read the four offered buttons from their sprite names, press the
 * button for a food and drag that food onto the animal. All but the out-of-range test end with
 * Play.NoErrors.
 */
using System.Linq;
using Host;
using privetia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ZooTests
    {
        /// <summary>The houses in the order the cart visits them, and the food each animal eats.</summary>
        private static readonly (string animal, FoodType food)[] Animals =
        {
            ("Cow", FoodType.Grass), ("Elephant", FoodType.Leaf), ("Horse", FoodType.Grass), ("Panda", FoodType.Bamboo),
            ("Rabbit", FoodType.Carrot), ("Sheep", FoodType.Grass), ("Tigger", FoodType.Meat),
        };

        [Fact]
        public void BeforeZooGreetsThenTheDoorLoadsAnimalFood()
        {
            Play.Start("BeforeZoo");
            // Registered before the door is tapped, so the scene change it triggers has a target
            // to load.
            PlayerLoop.RegisterScene("AnimalFood", () => { });
            // Four seconds lets the greeting play before its sound line is checked.
            Play.Wait(4f);
            Assert.Contains("sound dog-go-to-zoo", Play.Output);

            Commands.Tap("Door");

            Assert.Equal("AnimalFood", PlayerLoop.CurrentScene);
            Play.NoErrors();
        }

        [Fact]
        public void AnimalFoodPutsEachFoodInTheCartAfterItsCardThenLoadsZoo()
        {
            Play.Start("AnimalFood");
            PlayerLoop.RegisterScene("Zoo", () => { });
            string[] foods = { "Grass", "Bamboo", "Leaf", "Meat", "Carrot" };
            for (int i = 0; i < foods.Length; i++)
            {
                string food = foods[i];
                Play.Until(() => Commands.Find("WordPanel").GetComponent<Animator>().GetBool("Show"));
                Play.Wait(1f);
                // While a food's card is up, the test requires Commands.Find to throw
                // ArgumentException for that food.
                Assert.Throws<System.ArgumentException>(() => Commands.Find(food));
                Commands.Button("WordClose");
                // The food with zero-based index i is the (i+1)-th "sound food-put-in" line, so
                // Split gives i+2 pieces; for the first food, i = 0 and the output must hold one
                // line, which gives 2 pieces.
                Play.Until(() => Play.Output.Split("sound food-put-in").Length == i + 2);
                Assert.Equal(Commands.Position("Cart"), Commands.Position(food));
            }

            Play.Until(() => PlayerLoop.CurrentScene == "Zoo", 20f);
            Assert.Contains("sound zoo-door-open", Play.Output);
            Assert.Contains("sound dog-animals-hungry", Play.Output);
            Play.NoErrors();
        }

        [Fact]
        public void ZooFeedsEachAnimalAfterOneRefusalThenLoadsBeforeShower()
        {
            Play.Start("Zoo");
            PlayerLoop.RegisterScene("BeforeShower", () => { });
            foreach ((string animal, FoodType food) in Animals)
            {
                ReachFeeding(animal);
                // Takes the first offered food that is not the animal's own, so each animal
                // refuses once; at least one of the four offered foods must be wrong.
                FoodType wrong = Offered().First(type => type != food);
                // Counts the animal's armature play lines before the wrong feed, so a larger count
                // afterwards shows it reacted.
                int plays = Play.Output.Split("armature " + animal + " plays ").Length;
                Feed(animal, wrong);
                Assert.False(Commands.Find(animal).GetComponent<AnimalInHouse>().IsFed);
                Assert.True(Play.Output.Split("armature " + animal + " plays ").Length > plays, animal + " refused nothing");

                Feed(animal, food);
                Assert.True(Commands.Find(animal).GetComponent<AnimalInHouse>().IsFed);
                // Only the cow is tapped after feeding, with a two-second pause before its sound
                // is checked.
                if (animal == "Cow")
                {
                    Play.Wait(2f);
                    Commands.Tap("Cow");
                    Assert.Contains("sound animal-cow", Play.Output);
                }
            }

            Play.Until(() => PlayerLoop.CurrentScene == "BeforeShower", 30f);
            Assert.Contains("sound dog-feed-all", Play.Output);
            Play.NoErrors();
        }

        [Fact]
        public void EachAnimalRefusesEveryFoodButItsOwn()
        {
            Play.Start("Zoo");
            FoodSelector selector = Commands.Find("FoodSelector").GetComponent<FoodSelector>();
            // Calls BeFeed directly with the selector's five foods, so each animal's choice is
            // tested without buttons or drags.
            FoodToFeed[] foods = { selector.foodGrass, selector.foodLeaf, selector.foodBamboo, selector.foodMeat, selector.foodCarrot };
            foreach ((string animal, FoodType food) in Animals)
            {
                AnimalInHouse eater = Commands.Find(animal).GetComponent<AnimalInHouse>();
                foreach (FoodToFeed other in foods.Where(f => f.foodType != food))
                {
                    eater.BeFeed(other);
                    // Lets each refusal play out before IsFed is read and the next food is given.
                    Play.Wait(1.5f);
                    Assert.False(eater.IsFed, animal + " ate " + other.foodType);
                }
                // Single throws unless exactly one of the five foods has the animal's type.
                eater.BeFeed(foods.Single(f => f.foodType == food));
                Assert.True(eater.IsFed, animal + " refused " + food);
            }
            Play.NoErrors();
        }

        [Fact]
        public void AFoodDroppedOutOfRangeFliesBackOutOfTheCart()
        {
            Play.Start("Zoo");
            ReachFeeding("Cow");
            Commands.Button(ButtonOf(FoodType.Grass));
            Play.Until(() => Commands.Find("FoodGrass").GetComponent<FoodToFeed>().Interactable);

            // Drops the grass 1.5 units above the cow, a point this test treats as out of range.
            Commands.Drag("FoodGrass", Commands.Position("Cow") + new Vector2(0f, 1.5f));
            Play.Until(() => !Commands.Find("FoodGrass").GetComponent<IParabolicTo>().IsMoving, 5f);

            // Once the parabolic move stops, the food rests at OutCart rather than in the cart.
            Assert.Equal(Commands.Position("OutCart"), Commands.Position("FoodGrass"));
            Assert.False(Commands.Find("Cow").GetComponent<AnimalInHouse>().IsFed);
            // A second drag onto the cow itself feeds it, so the food can still be used after
            // flying back.
            Commands.Drag("FoodGrass", Commands.Position("Cow"));
            Assert.True(Commands.Find("Cow").GetComponent<AnimalInHouse>().IsFed);
        }

        /// <summary>Plays the house up to its feeding: taps the sign, closes the card, waits for the buttons.</summary>
        private static void ReachFeeding(string animal)
        {
            Collider2D sign = Commands.Find(animal + "Sign").GetComponent<Collider2D>();
            // Waits until the sign's collider is enabled before tapping it.
            Play.Until(() => sign.enabled);
            Commands.Tap(animal + "Sign");
            Play.Wait(1f);
            Commands.Button("WordClose");
            Play.Until(() => Commands.Find("FoodSelector").GetComponent<Animator>().GetBool("Show"));
        }

        private static FoodType[] Offered()
        {
            // Reads the sprite names of buttons Select1 to Select4 and maps each to the FoodType
            // whose lowercased name follows "btn-"; "btn-grass" gives FoodType.Grass, and a name
            // that fits no type makes Single throw.
            return Enumerable.Range(1, 4).Select(i => Commands.Find("Select" + i).GetComponent<Image>().sprite.name)
                .Select(name => System.Enum.GetValues<FoodType>().Single(t => name == "btn-" + t.ToString().ToLowerInvariant())).ToArray();
        }

        private static string ButtonOf(FoodType food)
        {
            // Button names are one-based; a food that is not offered gives IndexOf -1, which
            // yields "Select0".
            return "Select" + (System.Array.IndexOf(Offered(), food) + 1);
        }

        /// <summary>Presses the food's button, waits until it is out of the cart, drags it onto the animal.</summary>
        private static void Feed(string animal, FoodType food)
        {
            Commands.Button(ButtonOf(food));
            FoodToFeed item = Commands.Find("Food" + food).GetComponent<FoodToFeed>();
            // Waits until the food is interactable and has stopped moving, so the drag starts from
            // where it rests.
            Play.Until(() => item.Interactable && !item.moveTo.IsMoving);
            Commands.Drag(item.name, Commands.Position(animal));
            Play.Wait(1.5f);
        }
    }
}
