using UnityEngine;

/// <summary>
/// Holds the last instance to start; null until then, so earlier callers cannot play sound.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class PlaySound : MonoBehaviour {

    public static PlaySound instance;
    AudioSource audioSource;
	// Use this for initialization
	void Start () {
        instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

   public void  PlayClipAtPoint(AudioClip clip, Vector3 position)
    {
        // Each call creates its own temporary source at the point.
        AudioSource.PlayClipAtPoint(clip, position);
    }
}
