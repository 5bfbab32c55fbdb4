/*
 * Implements a washable elephant with the same flow as CowInBath. It walks from its start position
 * into the bath and back out, plays DragonBones animations, and while in place accumulates wash
 * time and issues hints. currentCoroutine holds the single running walk or interaction, so
 * starting a new one stops the old. Thirty seconds in the bath sets IsWashed on its own, while
 * IsWashOk also demands all five step flags.
 */
using UnityEngine;
using System.Collections;
using DragonBones;

namespace privetia {

	public class ElephantInBath : AnimalInBath {

		private const string normalAnimationName = "2";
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
		/// Starts as the normal pose and becomes the shower pose between Shower and OffShower;
		/// _Interact and the walks return to whatever it holds.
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
			// WalkIn snaps the elephant back here before walking, so each entry follows the same
			// path.
			orgPosition = transform.position;
		}

		void OnMouseDown() {
			Interact();
		}

		public override void Idle() {
			dragonbone.animation.Play(idleAnimationName, -1);
		}

		public override void Interact() {
			if(!isInteractable) {
				return;
			}
			StopAction(currentCoroutine);
			currentCoroutine = _Interact();
			StartCoroutine(currentCoroutine);
		}

		/// <summary>
		/// StopCoroutine needs the same enumerator that was started, which is why the running one
		/// is kept in a field.
		/// </summary>
		void StopAction(IEnumerator action) {
			if(action != null) {
				StopCoroutine(action);
			}
		}

		private IEnumerator _Interact() {
			dragonbone.animation.Play(interactAnimationName, 1);
			// Polls once per frame until the interact animation stops, then returns to the idle
			// pose.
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
			// Reset on each visit so the 30 s count starts over; isWashed is never cleared, so it
			// stays true once set.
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
			// Travel time is distance over speed, so the speed stays constant: 9 units at
			// moveSpeed 3 take 3 s.
			float time = Vector2.Distance(transform.position, targetPosition) / moveSpeed;
			moveTo.MoveTo(targetPosition, time, IMoveTo.Mode.World);
			while(moveTo.IsMoving) {
				yield return null;
			}
		}

		/// <summary>
		/// Every controller in the array receives the same count.
		/// </summary>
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
			// Timers run only while the elephant stands in place. tipTimer keeps its value across
			// visits, and each time it passes 20 s it resets and Tip hints the first unfinished
			// step.
			if(isInPosition) {
				washTime += Time.deltaTime;
				if(washTime > MINWASHTIME) {
					isWashed = true;
				}
				tipTimer += Time.deltaTime;
				if(tipTimer > TIPTIME) {
					tipTimer = 0.0f;
					Tip();
				}
			}
		}

	}
}
