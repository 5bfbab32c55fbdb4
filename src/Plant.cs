/*
 * Abstract plant base: a state enum plus the stage changes, harvest and interactability that each
 * plant type implements.
 */
using UnityEngine;

namespace privetia {
	public abstract class Plant : MonoBehaviour {
	
		/// <summary>
		/// Declared in growth order, from None through Harvested.
		/// </summary>
		public enum PlantState
		{
			None,
			Planted,
			Growing,
			Growed,
			Harvested
		}

        

        public abstract PlantState State { get; }
        public abstract bool IsHarvested { get; }
        public abstract bool Interactable { get; set; }

        public abstract void BePlant();
        public abstract void Growing();
        public abstract void GrowedUp();
        public abstract void Harvest();

    }
}
