/*
 * Passes text straight on to Debug.Log.
 */
using UnityEngine;

public class DebugConsole : MonoBehaviour
{
	public static void Log(string text)
	{
		Debug.Log(text);
	}
}
