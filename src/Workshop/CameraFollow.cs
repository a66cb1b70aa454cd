/*
 * Eases the camera toward the followed transform plus an x/y offset after each frame's movement,
 * keeping the camera's own depth.
 */
using UnityEngine;

namespace Workshop
{
    public class CameraFollow : MonoBehaviour
    {
        public Transform player;
        public Vector3 offSet = Vector3.zero;
        public float followTime = 1f;
        public Vector3 velocity;

        // Start is called before the first frame update
        void Start()
        {

        }

        private void LateUpdate()
        {
            Vector3 targetPos = new Vector3(player.position.x + offSet.x, player.position.y + offSet.y, transform.position.z);

            // velocity carries SmoothDamp's state between frames, and followTime sets roughly how
            // long the camera takes to catch up.
            transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, followTime);
        }
    }
}
