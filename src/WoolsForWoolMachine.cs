using UnityEngine;
namespace privetia { public class WoolsForWoolMachine : MonoBehaviour { public bool IsPoured { get { return false; } } } }
