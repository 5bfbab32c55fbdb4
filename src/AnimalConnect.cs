/*
 * Runs a matching game in which the player links each animal item to its name item, either by
 * dragging or by clicking two items in turn. Start shuffles both groups onto their slots.
 * LateUpdate reads the mouse and uses the two target properties and CurrentExitItem, which are
 * filled from outside this class and cleared here once used. ConnectLine judges a pair and draws a
 * green or red line, and _ConnectAllItems lets a caller's coroutine wait until every animal is
 * linked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


namespace privetia {

	public class AnimalConnect : MonoBehaviour {
		public DrawLine drawLine;
		public List<ConnectItem> animals;
		public List<ConnectItem> names;
		public Transform[] animalSlots;
		public Transform[] nameSlots;
		private ConnectItem connectTargetFirst;
		public ConnectItem ConnectTargetFirst {
			get {
				return connectTargetFirst;
			}
			set {
				connectTargetFirst = value;
			}
		}
		private ConnectItem connectTargetSecond;
		public ConnectItem ConnectTargetSecond {
			get {
				return connectTargetSecond;
			}
			set {
				connectTargetSecond = value;
			}
		}
		public ConnectItem CurrentExitItem {
			get;
			set;
		}

		public AudioClip audioRight;
		public AudioClip audioError;

		private Vector2 lastMousePosition;

		// Use this for initialization
		void Start () {
			UpSetAnimalsPosition();
			UpSetNamesPosition();
		}

		/// <summary>
		/// Each slot gets a random animal drawn from a shrinking copy of the list, so no animal
		/// lands on two slots; with three animals, slot 0 picks from 3, slot 1 from 2 and slot 2
		/// from 1.
		/// </summary>
		private void UpSetAnimalsPosition() {
			List<ConnectItem> tempAnimals = new List<ConnectItem>(animals);
			for(int i = 0; i < animalSlots.Length; ++i) {
				int index = Random.Range(0, tempAnimals.Count);
				tempAnimals[index].transform.position = animalSlots[i].transform.position;
				tempAnimals.RemoveAt(index);
			}
		}

		private void UpSetNamesPosition() {
			List<ConnectItem> tempNames = new List<ConnectItem>(names);
			for(int i = 0; i < nameSlots.Length; ++i) {
				int index = Random.Range(0, tempNames.Count);
				tempNames[index].transform.position = nameSlots[i].transform.position;
				tempNames.RemoveAt(index);
			}
		}

		private void ConnectLine(ConnectItem connectItemA, ConnectItem connectItemB) {
			// Two items of the same type never pair, so both return to their normal animation and
			// no line is drawn.
			if(connectItemA.type == connectItemB.type) {
				connectItemA.PlayNormalAnimation();
				connectItemB.PlayNormalAnimation();
				return;
			}
			// A match needs each item to name the other as its target, so a one-sided link still
			// counts as wrong and gets a red line.
			if (connectItemA.targetConnectItem == connectItemB && connectItemB.targetConnectItem == connectItemA) {
				drawLine.CreateLine(connectItemA.connectPoint.position, connectItemB.connectPoint.position, Color.green);
				connectItemA.IsConnected = true;
				connectItemB.IsConnected = true;

				connectItemA.PlayConnectedAnimation();
				connectItemB.PlayConnectedAnimation();

				AudioPlayer.GetInstance().PlayAudio(this, audioRight, -1, 0, 0.25f);
				AudioPlayer.GetInstance().PlayAudio(this, connectItemA.audioAnimal, -1, 0, 1);

			} else {
				connectItemA.PlayNormalAnimation();
				connectItemB.PlayNormalAnimation();
				var line = drawLine.CreateLine(connectItemA.connectPoint.position, connectItemB.connectPoint.position, Color.red);
				line.PlayError();
				AudioPlayer.GetInstance().PlayAudio(this, audioError, -1, 0, 1);
			}
		}

		public IEnumerator _ConnectAllItems() {
			while(!IsAllConnected()) {
				yield return null;
			}
		}

		private bool IsAllConnected() {
			for(int i = 0; i < animals.Count; ++i) {
				if(!animals[i].IsConnected) {
					return false;
				}
			}
			return true;
		}

		// Update is called once per frame
		void LateUpdate () {
			if(Input.GetMouseButtonDown(0)) {
				lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// A press while both targets are already set completes a click-click pairing; if
				// only the first is set, the press starts a drag line from the press point.
				if(connectTargetFirst != null && connectTargetSecond != null) {
					ConnectLine(connectTargetFirst, connectTargetSecond);
					connectTargetFirst = null;
					connectTargetSecond = null;
				} else if(connectTargetFirst != null) {
					drawLine.DrawStart(lastMousePosition);
				}
			}

			if(Input.GetMouseButton(0)) {
				drawLine.DrawUpdate((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition));
			}

			if(Input.GetMouseButtonUp(0)) {
				Vector2 currentMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Line line = drawLine.DrawEnd(currentMousePosition);
				// On release, an explicitly set second target wins, else CurrentExitItem, which
				// only holds a value set during this frame because it is cleared at the end of
				// every LateUpdate.
				var connectTarget = connectTargetSecond ?? CurrentExitItem;
				if(connectTargetFirst != null && connectTarget != null) {
					//Create line here
					ConnectLine(connectTargetFirst, connectTarget);
					
					connectTargetFirst = null;
					connectTargetSecond = null;
				} else if(Vector2.Distance(currentMousePosition, lastMousePosition) > 0.1f) {
					if(connectTargetFirst != null) {
						connectTargetFirst.PlayNormalAnimation();
					}
					connectTargetFirst = null;
					connectTargetSecond = null;
				}
				if(line != null) {
					line.gameObject.SetActive(false);
				}
			}
			CurrentExitItem = null;
		}
	}

}
