using UnityEngine;

/// <summary>
/// Sound of a scene: its music (the clip the map, technology or credits screen carries), the
/// weather's music and ambience, the click, and the effects other scripts play on their own
/// AudioSource. The music position is kept across scene loads, so the next scene goes on from it.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    /// <summary>
    /// Music position saved before a scene change, and the name of the clip it belongs to.
    /// </summary>
    static float PlaybackTime;
    static string PlaybackClip;

    public AudioClip SpringMusic, FallMusic, WinterMusic, RainMusic, SnowMusic;
    public AudioClip RainAmbience, FallWindAmbience, WinterWindAmbience;
    public AudioClip ClickClip, ThunderClip;
    public AudioClip[] BirdClips = new AudioClip[2];

    private AudioSource MusicSource;
    private AudioSource AmbienceSource;
    private bool EffectsDisabled;

    void Awake()
    {
        Instance = this;
        MusicSource = gameObject.AddComponent<AudioSource>();
        AmbienceSource = gameObject.AddComponent<AudioSource>();
        MusicSource.loop = true;
        AmbienceSource.loop = true;
    }

    void Start()
    {
        AudioClip music = null;
        if (MapManager.Instance) music = MapManager.Instance.mapClip;
        else if (TechnologyManager.Instance) music = TechnologyManager.Instance.TehnologyClip;
        else if (CreditManager.Instance) music = CreditManager.Instance.CreditClip;
        // A scene without its own music keeps what the weather starts.
        if (music == null)
            return;
        PlayMusic(music);
        if (music.name == PlaybackClip)
            MusicSource.time = PlaybackTime;
    }

    public void SavePlaybackTime()
    {
        PlaybackTime = MusicSource.time;
        PlaybackClip = MusicSource.clip != null ? MusicSource.clip.name : null;
    }

    public void ButtonDown() { MusicSource.PlayOneShot(ClickClip, 1f); }

    public void PlayEffect(AudioClip clip, AudioSource source) { PlayEffect(clip, source, 1f, true); }

    /// <summary>
    /// oneShot layers the clip over whatever the source plays; otherwise the clip replaces it
    /// (the truck's leaving and coming sounds).
    /// </summary>
    public void PlayEffect(AudioClip clip, AudioSource source, float volume, bool oneShot)
    {
        if (EffectsDisabled) return;
        if (oneShot) source.PlayOneShot(clip, volume);
        else { source.clip = clip; source.volume = volume; source.Play(); }
    }

    public void StopMusicAndTheme() { MusicSource.Stop(); AmbienceSource.Stop(); }

    /// <summary>
    /// After a level is won its effects stay silent; the next scene has its own AudioManager.
    /// </summary>
    public void TemporaryDisableSound() { EffectsDisabled = true; }

    public void PlayBird(int index) { MusicSource.PlayOneShot(BirdClips[index], 1f); }
    public void PlayThunder() { MusicSource.PlayOneShot(ThunderClip, 1f); }

    public void PlayRain() { PlayMusic(RainMusic); }
    public void PlaySnow() { PlayMusic(SnowMusic); }
    public void PlaySpring() { PlayMusic(SpringMusic); }
    public void PlayFall() { PlayMusic(FallMusic); }
    public void PlayWinter() { PlayMusic(WinterMusic); }

    public void PlayRainAmb() { PlayAmbience(RainAmbience); }
    public void PlayWind_Fall_Amb() { PlayAmbience(FallWindAmbience); }
    public void PlayWind_Winter_Amb() { PlayAmbience(WinterWindAmbience); }
    public void AmibientOff() { AmbienceSource.Stop(); }

    void PlayMusic(AudioClip clip) { MusicSource.clip = clip; MusicSource.Play(); }
    void PlayAmbience(AudioClip clip) { AmbienceSource.clip = clip; AmbienceSource.Play(); }
}
