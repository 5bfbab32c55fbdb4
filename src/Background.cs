using UnityEngine;
namespace privetia { public class Background : MonoBehaviour { public void Recover(){} public void GetDamaged(){} } 
 public class BackgroundMusic : MonoBehaviour { public void Play(){} public void Stop(){} public void Pause(){} }
 public class CameraControler : MonoBehaviour { public void PlayShake(){} } }
