// Stand-in for the PolyNav 2D navigation asset: the agent that walks a character to a goal. It
// does no pathfinding: each Update it moves straight toward its goal at maxSpeed units per second
// and, on arrival, snaps onto the goal, stops and reports success to the callback.
using System;
using UnityEngine;

namespace PolyNav
{
    public class PolyNavAgent : MonoBehaviour
    {
        /// <summary>
        /// Distance at which the goal counts as reached.
        /// </summary>
        const float ArriveDistance = 0.01f;

        /// <summary>
        /// The map the agent walks on. Kept for the scripts; it does not limit movement here.
        /// </summary>
        public PolyNav2D map;

        /// <summary>
        /// Speed in units per second.
        /// </summary>
        public float maxSpeed = 3.5f;

        /// <summary>
        /// Steering force of the real agent; kept, unused by straight-line movement.
        /// </summary>
        public float maxForce = 10f;

        /// <summary>
        /// The current goal. Setting it does not start a walk; SetDestination does.
        /// </summary>
        public Vector2 primeGoal = Vector2.zero;

        bool moving;
        Action<bool> reached;

        /// <summary>
        /// The unit direction of motion while moving, zero when stopped.
        /// </summary>
        public Vector2 movingDirection { get; private set; } = Vector2.zero;

        /// <summary>
        /// Starts walking to goal. callback, which may be null, is called with true on arrival. A
        /// new destination replaces the old one and its callback, which is then never called.
        /// </summary>
        public void SetDestination(Vector2 goal, Action<bool> callback)
        {
            primeGoal = goal;
            reached = callback;
            moving = true;
            movingDirection = DirectionTo(goal);
        }

        /// <summary>
        /// Halts where it stands without calling the callback.
        /// </summary>
        public void Stop()
        {
            moving = false;
            reached = null;
            movingDirection = Vector2.zero;
        }

        void Update()
        {
            if (!moving)
            {
                return;
            }
            Vector3 position = transform.position;
            float dx = primeGoal.x - position.x;
            float dy = primeGoal.y - position.y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);
            float step = maxSpeed * Time.deltaTime;
            if (distance <= step || distance <= ArriveDistance)
            {
                transform.position = new Vector3(primeGoal.x, primeGoal.y, position.z);
                Action<bool> callback = reached;
                Stop();
                // Cleared first, so the callback may set a new destination.
                if (callback != null)
                {
                    callback(true);
                }
                return;
            }
            movingDirection = new Vector2(dx / distance, dy / distance);
            transform.position = new Vector3(position.x + dx / distance * step, position.y + dy / distance * step, position.z);
        }

        Vector2 DirectionTo(Vector2 goal)
        {
            Vector3 position = transform.position;
            float dx = goal.x - position.x;
            float dy = goal.y - position.y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);
            if (distance <= 0)
            {
                return Vector2.zero;
            }
            return new Vector2(dx / distance, dy / distance);
        }
    }
}
