using UnityEngine;
namespace privetia { public class GrassFeeded : MonoBehaviour { public void Show(){} public void EatOne(){} public void Hide(){} } }
