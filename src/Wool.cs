using UnityEngine;
namespace privetia { public class Wool : MonoBehaviour { public bool IsWashed { get { return false; } } } }
