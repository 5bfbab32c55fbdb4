/*
 * Abstract base for an animal that can be washed: it holds references to the five washing tools
 * and declares the movement, animation, particle-amount and step-flag members that each concrete
 * animal implements.
 */
using UnityEngine;

namespace privetia {
	public abstract class AnimalInBath : MonoBehaviour {
		/// <summary>
		/// Both are seconds, compared with timers that subclasses build from Time.deltaTime: 30 s
		/// in the bath marks an animal washed, and a hint fires every 20 s.
		/// </summary>
		protected const float MINWASHTIME = 30.0f;
		protected const float TIPTIME = 20.0f;

		public Shower shower;
		public Shampoo shampoo;
		public Brush brush;
		public Rag rag;
		public Fan fan;

		public abstract bool IsInPosition {
			get;
		}

		public abstract void Interact();

		public abstract void Idle();

		public abstract void Shower();
		public abstract void OffShower();

		public abstract void WalkIn();
		public abstract void WalkOut();

		public abstract void DecreaseFoams(float count);

		public abstract void IncreaseLiquid(float count);
		public abstract void DecreaseLiquid(float count);

		public abstract void IncreaseWater(float count);
		public abstract void DecreaseWater(float count);

		public abstract bool Shampooed {
			get;
			set;
		}

		public abstract bool Brushed {
			get;
			set;
		}

		public abstract bool Showered {
			get;
			set;
		}

		public abstract bool Blowed {
			get;
			set;
		}

		public abstract bool Raged {
			get;
			set;
		}

		public abstract bool IsWashOk {
			get;
		}

		public abstract bool IsWashed {
			get;
		}
	}
}
