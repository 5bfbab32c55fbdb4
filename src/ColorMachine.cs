using UnityEngine;
namespace privetia { public class ColorMachine : MonoBehaviour { public Transform transformBottleSet; public void SetColor(Color c){} public System.Collections.IEnumerator _Work(){ yield break; } } }
