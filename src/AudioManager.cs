using UnityEngine;

public class AudioManager : MonoBehaviour
{
	// Each channel is one AudioSource, on an object made the first time the channel plays.
	public static void PlaySound(AudioClip clip, bool loop, string channel)
	{
		GameObject channel_go = GameObject.Find("audio_" + channel);
		if(!channel_go)
		{
			channel_go = new GameObject("audio_" + channel);
			channel_go.AddComponent<AudioSource>();
		}
		AudioSource source = channel_go.GetComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.Play();
	}
}
