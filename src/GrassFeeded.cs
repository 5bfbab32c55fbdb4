using UnityEngine;
namespace privetia { public class GrassFeeded : MonoBehaviour { public void Show(){} public void EatOne(){} public void Hide(){} }
 public class Wool : MonoBehaviour { public bool IsWashed { get { return false; } } }
 public class WoolsForWoolMachine : MonoBehaviour { public bool IsPoured { get { return false; } } }
 public class ColorMachine : MonoBehaviour { public Transform transformBottleSet; public void SetColor(Color c){} public System.Collections.IEnumerator _Work(){ yield break; } } }
