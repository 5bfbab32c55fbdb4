using UnityEngine; using UnityEngine.Events;
namespace privetia { public abstract class Crow : MonoBehaviour {
 public abstract int Order { get; set; } public abstract float MoveSpeed { get; set; } public abstract bool IsHited { get; }
 public abstract void SetVisable(bool v); public abstract void Kill(); public abstract void SetWord(Sprite s); public abstract void SetItem(Item i);
 public abstract void Clear(); public abstract void FlyTo(Vector2 p, UnityAction c); public abstract void Runaway(Vector2 p, UnityAction c);
 public abstract void BeHited(UnityAction c); public abstract void Recycle(); } 
 public enum Direction { Left, Right } }
