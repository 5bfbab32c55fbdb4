/*
 * Implements a washable cow. WalkIn moves it from its start position to the bath and WalkOut moves
 * it away; while it stands in the bath, Update counts wash time and periodically points at the
 * next unfinished washing step. Only one walk or interaction runs at a time, through
 * currentCoroutine. Reaching 30 s in the bath marks it washed whatever the step flags say, while
 * IsWashOk is the stricter check that also needs all five flags.
 */
using UnityEngine;
using System.Collections;
using DragonBones;

namespace privetia {

	public class CowInBath : AnimalInBath {

		private const string normalAnimationName = "6";
		private const string walkAnimationName = "1";
		private const string showerAnimationName = "7";
		private const string interactAnimationName = "3";

		public UnityArmatureComponent dragonbone;
		public IMoveTo moveTo;
		public ParticleCountCtrl[] foams;
		public ParticleCountCtrl[] waters;
		public ParticleCountCtrl[] liquids;

		public Vector2 walkInPosition;
		public Vector2 walkOutPosition;
		public float moveSpeed;

		Vector2 orgPosition;

		IEnumerator currentCoroutine;

		/// <summary>
		/// This is the animation that idle returns play; Shower and OffShower swap it, so after an
		/// interaction the cow resumes the shower pose while it is showered.
		/// </summary>
		private string idleAnimationName = normalAnimationName;

		private bool isInteractable;
		private bool isInPosition;

		private float washTime;

		private float tipTimer;

		private bool isWashed;

		public override bool Shampooed {
			get;
			set;
		}

		public override bool Brushed {
			get;
			set;
		}

		public override bool Showered {
			get;
			set;
		}

		public override bool Blowed {
			get;
			set;
		}

		public override bool Raged {
			get;
			set;
		}

		public override bool IsInPosition {
			get {
				return isInPosition;
			}
		}

		public override bool IsWashOk {
			get {
				return washTime > MINWASHTIME && Shampooed && Brushed && Showered && Blowed && Raged;
			}
		}

		public override bool IsWashed {
			get {
				return isWashed;
			}
		}

		// Use this for initialization
		void Start () {
			// Captured once, so every WalkIn restarts from the same spot even after an earlier
			// WalkOut left the cow elsewhere.
			orgPosition = transform.position;
		}

		void OnMouseDown() {
			Interact();
		}

		public override void Idle() {
			dragonbone.animation.Play(idleAnimationName, -1);
		}

		public override void Interact() {
			// Clicks count only between a finished WalkIn and the next WalkOut, which set and
			// clear this flag.
			if(!isInteractable) {
				return;
			}
			StopAction(currentCoroutine);
			currentCoroutine = _Interact();
			StartCoroutine(currentCoroutine);
		}

		void StopAction(IEnumerator action) {
			if(action != null) {
				StopCoroutine(action);
			}
		}

		private IEnumerator _Interact() {
			dragonbone.animation.Play(interactAnimationName, 1);
			while(dragonbone.animation.isPlaying) {
				yield return null;
			}
			dragonbone.animation.Play(idleAnimationName, -1);
			Idle();
		}

		public override void Shower() {
			StopAction(currentCoroutine);
			dragonbone.animation.Play(showerAnimationName, -1);
			idleAnimationName = showerAnimationName;
		}

		public override void OffShower() {
			StopAction(currentCoroutine);
			dragonbone.animation.Play(normalAnimationName, -1);
			idleAnimationName = normalAnimationName;
		}

		public override void WalkIn() {
			StopAction(currentCoroutine);
			currentCoroutine = _WalkIn();
			StartCoroutine(currentCoroutine);
		}

		public override void WalkOut() {
			StopAction(currentCoroutine);
			currentCoroutine = _WalkOut();
			StartCoroutine(currentCoroutine);
		}

		private IEnumerator _WalkIn() {
			// washTime restarts on each visit, but isWashed is never cleared, so a washed cow
			// stays washed.
			washTime = 0.0f;
			idleAnimationName = normalAnimationName;
			transform.position = orgPosition;
			dragonbone.animation.Play(walkAnimationName, -1);
			yield return _MoveTo(walkInPosition);
			dragonbone.animation.Play(idleAnimationName, -1);
			isInteractable = true;
			isInPosition = true;
		}

		private IEnumerator _WalkOut() {
			isInPosition = false;
			isInteractable = false;
			dragonbone.animation.Play(walkAnimationName, -1);
			yield return _MoveTo(walkOutPosition);
			dragonbone.animation.Play(idleAnimationName, -1);
		}

		private IEnumerator _MoveTo(Vector2 targetPosition) {
			// Duration comes from distance over speed, which keeps the speed constant: 6 units at
			// moveSpeed 2 take 3 s.
			float time = Vector2.Distance(transform.position, targetPosition) / moveSpeed;
			moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);
			while(moveTo.IsMoving) {
				yield return null;
			}
		}

		public override void DecreaseFoams(float count) {
			for(int i = 0; i < foams.Length; ++i) {
				foams[i].Decrease(count);
			}
		}

		public override void DecreaseLiquid(float count) {
			for (int i = 0; i < liquids.Length; ++i) {
				liquids[i].Decrease(count);
			}
		}

		public override void IncreaseWater(float count) {
			for(int i = 0; i < waters.Length; ++i) {
				waters[i].Increase(count);
			}
		}

		public override void IncreaseLiquid(float count) {
			for (int i = 0; i < liquids.Length; ++i) {
				liquids[i].Increase(count);
			}
		}

		public override void DecreaseWater(float count) {
			for(int i = 0; i < waters.Length; ++i) {
				waters[i].Decrease(count);
			}
		}

		/// <summary>
		/// Hints only the first unfinished step in the fixed order shower, shampoo, brush, rag,
		/// fan; with all five done it does nothing.
		/// </summary>
		void Tip() {
			if(!Showered) {
				shower.Tip();
			} else if(!Shampooed) {
				shampoo.Tip();
			} else if(!Brushed) {
				brush.Tip();
			} else if(!Raged) {
				rag.Tip();
			} else if(!Blowed) {
				fan.Tip();
			}
		}

		void Update() {
			if(isInPosition) {
				washTime += Time.deltaTime;
				if(washTime > MINWASHTIME) {
					isWashed = true;
				}
				// tipTimer is not reset on WalkIn, so after a new visit the first hint can come
				// sooner than 20 s.
				tipTimer += Time.deltaTime;
				if(tipTimer > TIPTIME) {
					tipTimer = 0.0f;
					Tip();
				}
			}
		}

	}
}
