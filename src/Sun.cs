/*
 * Runs the sun's part of growing. _Appear moves the sun to appearPosition and starts its sunshine
 * effect, and _Disappear moves it back to its start and stops the effect. _SunShineAndEmitLighter
 * starts the emitting loop, which throws one Lighter per plant group toward a random point in
 * emitTargetRect, one second apart. It returns only after every group's lighter has raised
 * OnActionFinish. plantGroupIndex advances as lighters launch, and growedPlantCount advances as
 * they finish.
 */
using DragonBones;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace privetia
{
	public class Sun : MonoBehaviour
	{
		[System.Serializable]
		public class PlantGroup 
		{
			public Plant[] plants;
		}

		private const string idleAnimation = "sun";
		private const string emitLighterAnimation = "tu";

		public UnityArmatureComponent dragonbone;
		public IMoveTo moveTo;
		public Lighter lighterPrefab;
		public Transform emitTransform;
		public Rect emitTargetRect;
		public Vector2 appearPosition;
		public PlantGroup[] plantGroups;
        public ParticleSystem effectSunshine;
        public AudioClip audioEmitLight;

        private Vector2 orgPosition;
		/// <summary>
		/// Points to the next group to launch and is never reset, so each group is emitted only
		/// once.
		/// </summary>
		private int plantGroupIndex = 0;
		private int growedPlantCount = 0;

		private void OnDrawGizmosSelected()
		{
            Gizmos.color = Color.red;
            Gizmos.DrawLine(emitTargetRect.min, emitTargetRect.min + new Vector2(emitTargetRect.width,0));
			Gizmos.DrawLine(emitTargetRect.min, emitTargetRect.min + new Vector2(0,emitTargetRect.height));
			Gizmos.DrawLine(emitTargetRect.max, emitTargetRect.max - new Vector2(emitTargetRect.width,0));
			Gizmos.DrawLine(emitTargetRect.max, emitTargetRect.max - new Vector2(0,emitTargetRect.height));
		}

		private void Start()
		{
			orgPosition = transform.position;
		}

		public IEnumerator _SunShineAndEmitLighter() //发射光并太阳发光
		{
			StartCoroutine(_EmitLighters());
			// Compares finished lighters with the group count, so with no groups it returns at
			// once.
			while (growedPlantCount < plantGroups.Length)
			{
				yield return null;
			}
		}

        public void PlayEffectSunshine() 
		{
            effectSunshine.Play();
        }

        public void StopEffectSunshine()
        {
            effectSunshine.Stop();
        }

        public IEnumerator _Appear() 
		{
            moveTo.MoveTo(appearPosition, 1);
			while (moveTo.IsMoving)
			{
				yield return null;
			}
			PlayEffectSunshine();
        }

		public IEnumerator _Disappear()
		{
			moveTo.MoveTo(orgPosition, 1);
			while (moveTo.IsMoving)
			{
				yield return null;
			}
			StopEffectSunshine();
        }

		private IEnumerator _EmitLighters() 
		{
			var delay = new WaitForSeconds(1);
			while (plantGroupIndex < plantGroups.Length)
			{
				yield return EmitLighter();
				yield return delay;
			}
		}

		private IEnumerator EmitLighter() 
		{
			dragonbone.animation.Play(emitLighterAnimation,1);
			yield return new WaitForSeconds(0.5f);
			// Random.value lies in [0,1]; for example, a rect with min (0,0) and size 4x2, with
			// values 0.5 and 0.25, gives the target (2, 0.5).
			Vector2 targetPosition = emitTargetRect.min + new Vector2(Random.value * emitTargetRect.width, Random.value * emitTargetRect.height);
			Vector3 startPosition = emitTransform.position;
			// Uses the prefab's depth, so the spawned lighter keeps its own z rather than the emit
			// point's.
			startPosition.z = lighterPrefab.transform.position.z;
			var lighter = Instantiate(lighterPrefab, startPosition, Quaternion.identity);
			// Each lighter gets one group's plants, and the post-increment moves on to the next
			// group.
			lighter.Initiate(targetPosition, plantGroups[plantGroupIndex++].plants);
			lighter.OnActionFinish.AddListener(PlantGetLighter);
			lighter.Emit();
            AudioPlayer.GetInstance().PlayAudio(this, audioEmitLight);
            while (dragonbone.animation.isPlaying)
			{
				yield return null;
			}
			dragonbone.animation.Play(idleAnimation,-1);
		}

		private void PlantGetLighter()
		{
			growedPlantCount++;
		}
	}
}
