/*
 * Logs game seconds between start and stop; Time.time is fixed within a frame, so a start and stop
 * in the same frame log 0.
 */
using UnityEngine;

public class StopWatch
{


	float time;
	public void start()
	{
		time = Time.time;
		}

		public void stop(string message)
		{
		Debug.Log (message + " | Elapsed " + (Time.time - time));
	}
}
