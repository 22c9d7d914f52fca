/*
 * Plays sound effects and music for the whole game through a single instance that persists across
 * scene loads. Every play method first reads a stored flag and plays only when it parses as true,
 * so a value of "true" in "SfxMuted" or "MusicMuted" means that sound is on. Awake stores "true"
 * for both keys when they are absent. Effects use PlayOneShot, so overlapping clips on one source
 * do not cut each other off. Music starts in Start and can then be switched with PlayMusic, faded
 * with fadeOut or cut with StopMusic.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
	public AudioSource pitchSource;
    public AudioSource pitchSourceAlt;
    public AudioSource sfxSource;
    public AudioSource sfx2Source;
    public AudioSource musicSource;
    /// <summary>
    /// Bounds for the random pitch in PlaySingleRandom; 0.95 to 1.05 shifts the pitch by up to 5%
    /// either way.
    /// </summary>
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    public static SoundManager instance = null;

    void Awake ()
	{
        if (instance == null)
        {
            // The first SoundManager to wake becomes the shared instance used by all static
            // callers.
            instance = this;
        }
        else if ( instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        if (!PersistedData.HasKey("MusicMuted"))
        {
            PersistedData.SetData("MusicMuted", "true");
        }

        if (!PersistedData.HasKey("SfxMuted"))
        {
            PersistedData.SetData("SfxMuted", "true");
        }
	}

    void Start()
    {
        // Goes through the shared instance rather than this component, so music follows the stored
        // setting once Awake has seeded it.
        instance.PlayMusic();
    }

    public void PlaySingleRandom(AudioClip clip)
    {
        if (bool.Parse(PersistedData.GetData("SfxMuted")) == true)
        {
            // Each call picks a new pitch between the two bounds, so repeated clips sound slightly
            // different.
            float _randomPitch = Random.Range(lowPitchRange, highPitchRange);
            pitchSource.pitch = _randomPitch;
            pitchSource.PlayOneShot(clip);
        }
    }

    public void PlaySingle(AudioClip clip)
    {
        if (bool.Parse(PersistedData.GetData("SfxMuted")) == true)
        {
            //Set Audio Source clip and play
            sfxSource.pitch = 1;
            sfxSource.PlayOneShot(clip);
        }
    }

    public void PlaySingleAlt(AudioClip clip)
    {
        if (bool.Parse(PersistedData.GetData("SfxMuted")) == true)
        {
            //Set Audio Source clip and play
            sfx2Source.pitch = 1;
            sfx2Source.PlayOneShot(clip);
        }
    }

    public void PlaySinglePitch(AudioClip clip, float pitch)
    {
        if (bool.Parse(PersistedData.GetData("SfxMuted")) == true)
        {
            // A separate source keeps a caller-chosen pitch from changing the pitch of the
            // random-pitch source.
            pitchSourceAlt.pitch = pitch;
            pitchSourceAlt.PlayOneShot(clip);
        }
    }

    public void PlayMusic()
    {
        if (bool.Parse(PersistedData.GetData("MusicMuted")) == true)
        {
            // If music is already playing it is not restarted; only the volume is restored, for
            // example after a fade left it at 0.
            if (musicSource.isPlaying == true)
            {
                musicSource.volume = 1;
            }
            else
            {
                musicSource.Play();
                musicSource.volume = 1;
            }
        }
        else if (bool.Parse(PersistedData.GetData("MusicMuted")) == false)
        {
            if (musicSource.isPlaying == true)
            {
                musicSource.volume = 0;
            }

            // Runs whenever music is off, whether or not the source was playing.
            musicSource.Stop();
        }
    }

    public void fadeOut()
    {
        StartCoroutine("fadeOutMusic");
    }

    IEnumerator fadeOutMusic()
    {
        while (musicSource.volume > 0)
        {
            // At 0.5 per second a fade from volume 1 takes about two seconds; AudioSource clamps
            // volume at 0, so the loop ends.
            musicSource.volume -= Time.deltaTime * 0.5f;

            yield return null;
        }

        StopCoroutine("fadeOutMusic");

        yield return null;
    }

    public void StopMusic()
    {
        musicSource.Stop();
        musicSource.volume = 0;
    }
}
