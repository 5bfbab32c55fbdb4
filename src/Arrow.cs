using System.Collections;
using UnityEngine;

namespace privetia
{
    /// <summary>
    /// An arrow flies straight at its velocity, turned along it, and goes back to its pool after
    /// flyTime seconds. Its collider, moved with a Rigidbody2D, sets off the crows' triggers as it
    /// passes through them; it flies on after a hit.
    /// </summary>
    public class Arrow : MonoBehaviour
    {
        public ArrowPool arrowPool;
        public float flyTime = 2f;

        public void Fire(Vector2 velocity)
        {
            transform.rotation = Quaternion.AngleAxis(Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg, Vector3.forward);
            StartCoroutine(_Fly(velocity));
        }

        private IEnumerator _Fly(Vector2 velocity)
        {
            for (float timer = 0f; timer < flyTime; timer += Time.deltaTime)
            {
                transform.position += (Vector3)(velocity * Time.deltaTime);
                yield return null;
            }
            arrowPool.Throw(this);
        }
    }
}
