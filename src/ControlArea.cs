using UnityEngine;
namespace privetia { public class ControlArea : MonoBehaviour { public ShootingDog dog; public ArrowPool arrowPool; public void Clear(){} public void Play(){} public void Stop(){} public void SetFireMod(FireMod m){} } 
 public class ArrowPool : MonoBehaviour { public Arrow Get(){ return null; } } public class Arrow : MonoBehaviour { public void Fire(Vector2 v){} } }
