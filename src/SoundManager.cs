/*
 * Plays sound effects by enum value through a pool of AudioSources on one persistent object, and
 * keeps a mute setting in PlayerPrefs. Muting works in two ways: the Master mixer parameter is
 * lowered, and PlaySound returns early while the static flag is set.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour
{
    public AudioMixer audioMixer_Manager;

    AudioSource[] audioSources;
    public static SoundManager instance = null;

    public static bool isMuteSound;

    /// <summary>
    /// Each value's position is its index into audioClips, so the clip array must follow this
    /// order. For example, btn_tap is 7 and plays audioClips[7].
    /// </summary>
    public enum AUDIOLIST
    {
        act_failed,
        act_filter_apply,
        act_filter_clean,
        act_matching,
        act_seaching,
        btn_buy_item,
        btn_close,
        btn_tap,
        dialog_appear,
        dialog_disappear,
        perfect_facedace,
        excellent_facedance,
        great_facedace,
        bad_facedance,
        crazy_success_facedance,
        clap,
        count_down,
        start_game,
        sad_emoji,
        laugh1_emoji,
        laugh2_emoji,
        kiss_emoji,
        heart_emoji,
        eye_emoji,
        eyebrow_emoji,
        say_hello,
        splat,
        throw_snowball,
        music_call_0,
        music_call_1,
        music_call_2
        
    }
    public AudioClip[] audioClips;


    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);

        audioSources = GetComponents<AudioSource>();


        // With no stored key, the flag keeps its default of false and the mixer is left as it is.
        if(PlayerPrefs.HasKey("isMuteSound"))
        {
            if (PlayerPrefs.GetInt("isMuteSound") == 0)
                isMuteSound = false;
            else
                isMuteSound = true;

            if(isMuteSound)
            {
                SoundOff();
            }
        }
    }
    public void SoundOff()
    {
        isMuteSound = true;
        PlayerPrefs.SetInt("isMuteSound", 1);
        // -80 dB is the lowest level an AudioMixer parameter takes. The mixer must expose a
        // parameter named Master for this call to have any effect.
        audioMixer_Manager.SetFloat("Master", -80);
    }

    public void SoundOn()
    {
        audioMixer_Manager.SetFloat("Master", 0);
        isMuteSound = false;
        PlayerPrefs.SetInt("isMuteSound", 0);
    }

    public void PlaySound(AUDIOLIST audioIndex)
    {
        if (isMuteSound)
            return;

        // The first idle source takes the clip. If every source is already playing, the sound is
        // dropped.
        foreach (AudioSource source in audioSources)
        {
            if(!source.isPlaying)
            {
                source.clip = audioClips[(int)audioIndex];
                source.Play();
                break;
            }
        }
    }

    /// <summary>
    /// Stops every playing source whose current clip is the one for this value.
    /// </summary>
    public void StopSound(AUDIOLIST audioIndex)
    {
        foreach (AudioSource source in audioSources)
        {
            if(source.isPlaying)
            {
                if(source.clip == audioClips[(int)audioIndex])
                {
                    source.Stop();
                }

            }
        }
    }

}
