/*
 * Plays sound effects by adding a fresh AudioSource on each call, so plays can overlap, and
 * destroys each source once its clip's length has passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneShotSound : MonoBehaviour
{
	[Range(0, 1)]
	public float minVolume = 0.0f;
	[Range(0, 1)]
	public float maxVolume = 1.0f;
	[Range(0, 2)]
	public float maxPitchVariation = 1.0f;
	
	[SerializeField]
	private List<AudioClip> audioClips;
	
	void Start(){

		}

	
	public void PlaySe(int index)
	{
		// The index is used as given, so it must lie within the range of audioClips.
		if (audioClips.Count > 0)
		{
			AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
			
				audioSource.pitch = 1;
			
			audioSource.volume = 1;
			audioSource.loop = false;
			// A spatial blend of 1 makes the sound fully 3D, attenuated by distance from the
			// listener.
			audioSource.spatialBlend = 1.0f;
			audioSource.clip = this.audioClips[index];
			audioSource.Play();
			
			if (audioSource.loop == false)
			{
				Destroy(audioSource, this.audioClips[index].length);
			}
			
			
		}
		
	}

	private void StopLoops()
	{
		// Removes every AudioSource on the object, including any not created by PlaySe.
		AudioSource[] components = this.gameObject.GetComponents<AudioSource>();
		foreach (AudioSource component in components)
		{
			Destroy(component);
		}
	}
}
