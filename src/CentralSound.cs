/*
 * Plays sounds at world positions through a globally reachable instance set in Awake. Each clip
 * gets a temporary GameObject with an AudioSource, which is destroyed when the clip ends. The
 * array overloads pick one clip at random. Samples groups the clip sets used elsewhere.
 */
using UnityEngine;

public class CentralSound : MonoBehaviour
{
    /// <summary>
    /// This is null until Awake runs. If several exist, the last one to run Awake wins.
    /// </summary>
    public static CentralSound Instance;

    [System.Serializable]
    public class Samples
    {
        public AudioClip[] fireArrow;
        public AudioClip[] arrowHit;
        public AudioClip[] playerHit;
        public AudioClip[] playerDeath;
        public AudioClip[] randomJunk;
        public AudioClip[] coin;
        public AudioClip[] openChest;
        public AudioClip[] pickup;
    }

    public Samples samples;

    public void Awake()
    {
        Instance = this;
    }

    public AudioSource Play(AudioClip clip, Vector3 position)
    {
        return PlayClipAtPoint(clip, position, 1f);
    }

    public AudioSource Play(AudioClip clip)
    {
        return PlayClipAtPoint(clip, transform.position, 1f);
    }

    public AudioSource Play(AudioClip[] clip, Vector3 position)
    {
        return PlayClipAtPoint(clip, position, 1f);
    }

    public AudioSource Play(AudioClip[] clip)
    {
        return PlayClipAtPoint(clip, transform.position, 1f);
    }

    public static AudioSource PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
    {
        if (!clip)
            return null;

        var go = new GameObject("One shot audio");
        go.transform.position = position;
        var source = (AudioSource)go.AddComponent(typeof(AudioSource));
        source.clip = clip;
        // Volume is halved, so the instance Play methods, which pass 1, play at 0.5.
        source.volume = volume * 0.5f;
        source.Play();
        source.minDistance = 75;
        // The delay is the clip length times timeScale. A 2 second clip at timeScale 0.5 gives 1.
        Destroy(go, clip.length * Time.timeScale);
        return source;
    }

    public static AudioSource PlayClipAtPoint(AudioClip[] clip, Vector3 position, float volume)
    {
        if (clip == null || clip.Length <= 0)
            return null;
        // The integer Random.Range excludes its upper bound, so any index 0..Length-1 can be
        // chosen. A null element makes the call return null.
        AudioClip audioClip = clip[UnityEngine.Random.Range(0, clip.Length)];
        return PlayClipAtPoint(audioClip, position, volume);
    }
}
