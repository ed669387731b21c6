// Stand-in for Simple Waypoint System's splineMove: moves its object round the waypoints that the
// scene gives it, at a set speed, until Stop halts it.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Vector3[] waypoints = new Vector3[0];
		public float speed = 5;
		int next;
		bool stopped;

		void Update()
		{
			if (stopped || waypoints.Length == 0)
				return;
			Vector3 ahead = waypoints[next] - transform.position;
			float step = speed * Time.deltaTime;
			if (ahead.magnitude <= step)
			{
				transform.position = waypoints[next];
				next = (next + 1) % waypoints.Length;
			}
			else
				transform.position = transform.position + ahead * (step / ahead.magnitude);
		}

		public void Stop() { stopped = true; }
	}
}
