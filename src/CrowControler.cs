using UnityEngine;
namespace privetia { public class CrowControler : MonoBehaviour { public Sprite[] spriteWords; public void ClearCrows(){} public void Play(){} public void Stop(){}
 public void RemoveFromCurrentList(Crow c){} public float RandomCrowBossMoveSpeed { get { return 1; } } public Vector2 GetRandomLowerStartPosition(){ return default; }
 public Crow ProduceCrow(System.Type t){ return null; } public float IncreaseRatioByLevel { get { return 1; } } public Vector2 GetEndPosition(Vector2 p){ return p; } } }
