/*
 * Firing strategies for the ControlArea: the normal mode shoots one arrow from arrowPool, the
 * branch mode shoots three in a spread, and each shot also plays the dog's shooting action. The
 * branch mode switches the ControlArea back to normal once its time runs out.
 */
using UnityEngine;

namespace privetia
{
    public abstract class FireMod
    {
        public abstract void Fire(Vector2 startPosition, Vector2 velocity);
    }

    public class FireModBranch : FireMod
    {
        protected ControlArea controlArea;

        protected const float angleOffset = 10f;

        float duration;

        float initiateTime;
        protected FireModBranch() { }

        public FireModBranch(ControlArea controlArea, float duration)
        {
            this.controlArea = controlArea;
            this.duration = duration;
            this.initiateTime = Time.time;
        }

        public override void Fire(Vector2 startPosition, Vector2 velocity)
        {
            var arrow1 = controlArea.arrowPool.Get();
            var arrow2 = controlArea.arrowPool.Get();
            var arrow3 = controlArea.arrowPool.Get();
            arrow1.transform.position = startPosition;
            arrow2.transform.position = startPosition;
            arrow3.transform.position = startPosition;
            // The side arrows are the velocity rotated 10 degrees either way around the z axis, so
            // all three share the same speed.
            var velocity2 = Quaternion.AngleAxis(angleOffset, Vector3.forward) * velocity;
            var velocity3 = Quaternion.AngleAxis(-angleOffset, Vector3.forward) * velocity;
            arrow1.Fire(velocity);
            arrow2.Fire(velocity2);
            arrow3.Fire(velocity3);
            controlArea.dog.Shoot();

            // 限时的箭矢树模式 过了限定时间则关闭
            if (Time.time - initiateTime > duration)
            {
                controlArea.SetFireMod(new FireModNormal(controlArea));
            }
        }
    }


    public class FireModNormal : FireMod
    {

        protected ControlArea controlArea;
        protected FireModNormal() { }
        public FireModNormal(ControlArea controlArea)
        {
            this.controlArea = controlArea;
        }

        public override void Fire(Vector2 startPosition, Vector2 velocity)
        {
            var arrow = controlArea.arrowPool.Get();
            arrow.transform.position = startPosition;
            arrow.Fire(velocity);
            controlArea.dog.Shoot();
        }
    }
}
