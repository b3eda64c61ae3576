/*
 * Plays mood music. Awake gives each configured track its own looping AudioSource and publishes
 * the static Instance. Tile entries and pursuit changes then pick a track whose mood matches and
 * crossfade to it from the old one. Battle mood wins whenever any living aggressive enemy has a
 * target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MusicControl : MonoBehaviour
{
    [Serializable]
    public class Music
    {
        public AudioClip clip;
        public Mood mood;

        internal AudioSource source;

        public float fadeTime = 1f;


    }
    public List<Music> musics;

    Music current;

    public static MusicControl Instance;

    public void Awake()
    {
        foreach(Music m in musics)
        {
            m.source = CreateSource(m.clip);
        }
        Instance = this;
    }

    private AudioSource CreateSource(AudioClip clip)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.playOnAwake = false;
        source.loop = true;
        return source;
    }

    public void OnEnterTile(Tile tile)
    {
        // While a pursuit is already scored with battle music, tile changes are ignored.
        if(current != null && current.mood == Mood.Battle && InPursuit)
        {
            return;
        }
        Mood mood = InPursuit ? Mood.Battle : tile.Mood;
        // A mood equal to the playing track's keeps that track rather than picking another.
        if (current != null && mood == current.mood)
        {
            return;
        }

        // Picks a random track among those that match the mood: battle during a pursuit, else the
        // tile's.
        Music newMusic = (from m in musics
                         where m.mood == mood
                         select m).Random();

        // Cancels a fade in progress; the loop below then stops every track except the old and new
        // one, including one left half-faded.
        StopAllCoroutines();

        Music oldMusic = current;
        current = newMusic;
        foreach (Music m in musics)
        {
            if (m == oldMusic) continue;
            if (m == newMusic) continue;
            m.source.Stop();
        }
        
        StartCoroutine(FadeSequence(oldMusic, newMusic));
    }
    public bool InPursuit
    {
        get
        {
            MovementEnemy[] enemies = FindObjectsOfType<MovementEnemy>();

            // Scans every enemy on each call.
            return enemies.Count(e => e.Aggressive && e.target && !e.Dead) > 0;
        }
    }

    public void StoppedPursuit()
    {
        // Re-evaluates only once no enemy is still pursuing.
        if (!InPursuit)
        {
            OnEnterTile(MovementControl.activeControlled.Tile);
        }
    }
    public void StartedPursuit()
    {
        if (InPursuit)
        {
            OnEnterTile(MovementControl.activeControlled.Tile);
        }
    }

    IEnumerator FadeSequence(Music oldMusic, Music newMusic)
    {
        float duration = newMusic.fadeTime;
        float done = Time.time + duration;
        newMusic.source.Play();
        while (Time.time < done)
        {
            if(oldMusic != null)
            {
                // Over fadeTime the old volume falls from 1 to 0 and the new one rises from 0 to
                // 1; with fadeTime 1, a quarter second in they are 0.75 and 0.25. A fadeTime of 0
                // skips the loop and goes straight to full volume.
                oldMusic.source.volume = (done - Time.time) / duration;
            }
            newMusic.source.volume = 1 - (done - Time.time) / duration;
            yield return null;
        }
        newMusic.source.volume = 1;
        if(oldMusic != null)
            oldMusic.source.Stop();
    }
}
