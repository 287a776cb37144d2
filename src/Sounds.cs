/*
 * Plays one-shot interface and gameplay sounds on request, and does nothing while the global sound
 * setting is off. A caller passes a SoundAudio value, and the matching clip holder is read from
 * the audio set on the ObjectContainer singleton. An instance of it is spawned from the pool
 * registered under the Audio tag, and that instance is told to play. The pool and the container
 * are looked up again on every call, so both need to be set up before any sound is requested.
 */
using PathologicalGames;

public class Sounds
{
    /// <summary>
    /// This is the single entry point for playback here. It is static and returns nothing, so
    /// callers get no handle to the spawned instance and cannot stop or track it through this
    /// method.
    /// </summary>
    public static void PlaySound(SoundAudio s)
    {
        // The setting is read on every call, so switching sound off silences later requests at
        // once. This method does nothing to instances that are already playing.
        if (GameValue.isSoundOn)
        {
            // Each case pairs an enum member with the field of the same name on the container's
            // audio set. A value with no case falls through and plays nothing. Adding a sound
            // needs three changes: an enum member, a field on the audio set and a case here.
            switch (s)
            {
                case SoundAudio.Bad:
                    // Every call takes its own instance from the pool instead of replaying one
                    // shared source. Two quick requests for the same sound therefore each get a
                    // separate instance.
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.bad).Play();
                    break;
                case SoundAudio.Great:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.great).Play();
                    break;
                case SoundAudio.Perfect_1:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.perfect_1).Play();
                    break;
                case SoundAudio.Perfect_2:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.perfect_2).Play();
                    break;
                case SoundAudio.Perfect_3:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.perfect_3).Play();
                    break;
                case SoundAudio.ButtonClicked:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.buttonClicked).Play();
                    break;
                case SoundAudio.Cooldown:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.cooldown).Play();
                    break;
                case SoundAudio.ExitPanel:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.exitPanel).Play();
                    break;
                case SoundAudio.IconClicked:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.iconClicked).Play();
                    break;
                case SoundAudio.PlayClicked:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.playClicked).Play();
                    break;
                case SoundAudio.ScoreUp:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.scoreUp).Play();
                    break;
                case SoundAudio.ScoreEnd:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.scoreEnd).Play();
                    break;
                case SoundAudio.SelectSong:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.selectSong).Play();
                    break;
                case SoundAudio.Star:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.star).Play();
                    break;
                case SoundAudio.Clapping:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.clapping).Play();
                    break;
                case SoundAudio.Reach45stars:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.reach45stars).Play();
                    break;
                case SoundAudio.CrazySuccess:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.crazySuccess).Play();
                    break;
                case SoundAudio.Popup:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.popup).Play();
                    break;
                case SoundAudio.ShopOpen:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.shopOpen).Play();
                    break;
                case SoundAudio.FilterClick:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.filterClick).Play();
                    break;
                case SoundAudio.ChangeScene:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.changeScene).Play();
                    break;
                case SoundAudio.ShareVideo:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.shareVideo).Play();
                    break;
                case SoundAudio.BuySuccess:
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.buySuccess).Play();
                    break;
                case SoundAudio.ChallengeFail:
                    // The enum member is singular, but the field it reads is challengeFails.
                    PoolManager.Pools[PoolTag.Audio].Spawn(SingletonMono<ObjectContainer>.Instance.audio.challengeFails).Play();
                    break;
            }
        }
    }
}
