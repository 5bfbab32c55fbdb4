using System.Collections; using UnityEngine;
namespace privetia { public class Plants : MonoBehaviour { public WordPanel.Words wordsBaiCai, wordsNanGua, wordsGuZi; public IEnumerator _ShowWords(WordPanel.Words w){ yield break; } }
 public class LandLeft : MonoBehaviour { public bool IsFullHoed { get { return false; } } public void BeHoed(Vector3 p){} public IEnumerator _SetAllSlotsActive(){ yield break; } public IEnumerator _VegetablesBreakOut(){ yield break; } }
 public class LandRight : MonoBehaviour { public bool IsFullRaked { get { return false; } } public void BeRaked(Vector3 p){} public IEnumerator _SetAllSlotsActive(){ yield break; } public bool BePlanted(Vector3 p){ return false; } }
 public class BunchOfWheats : MonoBehaviour { public void PlantedWheat(){} public void DisPlantedWheat(){} }
 public class MyCamera : MonoBehaviour { public Vector2 right, center; public IEnumerator _MoveTo(Vector2 p){ yield break; } }
 public class Lighter : MonoBehaviour { public UnityEngine.Events.UnityEvent OnActionFinish = new UnityEngine.Events.UnityEvent(); public void Initiate(Vector2 t, Plant[] p){} public void Emit(){} } }
