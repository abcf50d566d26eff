/*
 * Keeps the camera on a point Distance units behind Target, tilted Angle degrees about the
 * camera's right axis. Each Update recomputes that point and either snaps to it when LockToTarget
 * is set or moves part of the way there, while the rotation eases toward the same tilt. Both use
 * unscaled time, so they keep running when the time scale is zero.
 */
using UnityEngine;

namespace zen.match.camera
{
    internal class TargetTrackingCamera : MonoBehaviour
    {
        [SerializeField]
        private Vector3 _target = Vector3.zero;

        public float Acceleration = 5f;
        public float Angle = 60f;
        public float Distance = 20f;
        public bool LockToTarget = false;

        public Vector3 Target
        {
            get { return _target; }
            set
            {
                if (_target == value) return;
                _target = value;

                if (LockToTarget) transform.position = DesiredPosition();
            }
        }

        void Update()
        {
            var deltaTime = Time.unscaledDeltaTime;

            _desiredPosition = DesiredPosition();
            var currentPosition = _desiredPosition;

            if (!LockToTarget)
                currentPosition = Vector3.Lerp(transform.position, _desiredPosition, deltaTime * Acceleration);

            transform.position = currentPosition;

            transform.rotation = Quaternion.Slerp(
                transform.rotation,
                Quaternion.AngleAxis(Angle, transform.right),
                deltaTime * Acceleration
                );
        }

        private Vector3 _desiredPosition;

        private Vector3 DesiredPosition()
        {
            return Target + Quaternion.AngleAxis(Angle, transform.right) * new Vector3(0, 0, -Distance);
        }


        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(Target, 0.5f);

            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(_desiredPosition, 0.5f);
        }
    }
}
