// Stand-in for the DragonBones Unity runtime (Armature, Slot, UnityFactory, WorldClock,
// EventObject); not DragonBones' code.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    /// <summary>A skeleton's slots, made when first asked for.</summary>
    public class Armature
    {
        private readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public Slot GetSlot(string name)
        {
            if (!slots.TryGetValue(name, out Slot slot))
            {
                slot = new Slot { name = name };
                slots[name] = slot;
            }
            return slot;
        }

        internal string Describe()
        {
            string text = "";
            foreach (Slot slot in slots.Values)
                if (slot.texture != null) text += " slot " + slot.name + "=" + slot.displayName + ":" + slot.texture.name;
            return text;
        }
    }

    /// <summary>A place on a skeleton that shows one display.</summary>
    public class Slot
    {
        public string name;
        internal string displayName;
        internal Texture2D texture;
    }

    /// <summary>Builds and changes armatures.</summary>
    public class UnityFactory
    {
        public static readonly UnityFactory factory = new UnityFactory();

        /// <summary>Shows the texture on the slot under the display name.</summary>
        public void ReplaceSlotDisplay(string dragonBonesName, string armatureName, string slotName, string displayName, Slot slot, Texture2D texture, Material material)
        {
            if (slot == null) return;
            slot.displayName = displayName;
            slot.texture = texture;
            PlayerLoop.Log("armature " + armatureName + " slot " + slotName + " shows " + (texture != null ? texture.name : "nothing"));
        }
    }

    /// <summary>Drives animations over time; the stand-in's armatures advance with the player loop.</summary>
    public class WorldClock
    {
    }

    /// <summary>An armature event (animation start, complete, frame event).</summary>
    public class EventObject
    {
    }
}
