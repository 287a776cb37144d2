/*
 * Records a track's beat timestamps into a text file while the track plays, and writes batches of
 * random lane and face-type files. GetMusic deletes the track's old beat file, then loads its mp3
 * through the LoadClip coroutine and hands the clip to the first sampler audio source. StartMusic
 * plays it and starts the crazy-window and auto-stop coroutines, while Update advances the two
 * timers. Each OnTheBeat call appends totalTime once genTimeCounter passes an interval taken from
 * curveBeat, and spawns a preview sprite. StopMusic, from a button or after GAME_TIME, halts
 * everything and restores the buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class BeatGenerator : MonoBehaviour
{
    [SerializeField] SpriteCache cache;
    [SerializeField] AnimationCurve curveBeat;
    [SerializeField] AnimationCurve curveSpeed;
    /// <summary>
    /// Interval at curve value 0; beatMin is the interval at 1, so with these defaults a curve
    /// value of 0.5 gives 1.5 seconds between beats.
    /// </summary>
    [SerializeField] float beatMax = 2.5f;
    [SerializeField] float beatMin = 0.5f;

    public GameObject sample;
    public UnityEngine.UI.Button startBtn;
    public UnityEngine.UI.Button stopBtn;
    public UnityEngine.UI.Button getBtn;
    public string fileName;

    string pathToMusic = "/Music/";
    /// <summary>
    /// Seconds since StartMusic: the value written as each beat's timestamp and the input to both
    /// curves.
    /// </summary>
    float totalTime = 0;
    /// <summary>
    /// Seconds since the last written beat, cleared after each write and when the crazy window
    /// ends.
    /// </summary>
    float genTimeCounter = 0;
    /// <summary>
    /// ResetVariables does not clear this, so sprite indices keep counting across recordings.
    /// </summary>
    int beatIndex = 0;
    bool startWritingBeat = false;
    /// <summary>
    /// Set by ResetVariables so the first OnTheBeat after a start writes at once, without waiting a
    /// full interval.
    /// </summary>
    bool firstBeat = false;
    bool crazy;



    void Start()
    {
        startBtn.gameObject.SetActive(false);
        stopBtn.gameObject.SetActive(false);
        getBtn.gameObject.SetActive(true);
        // Keeps Update, and so the timers, running while the window is unfocused, so timestamps
        // stay in step with the audio.
        Application.runInBackground = true;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            GenerateRandomPosition();
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            GenerateRandomType();
        }
        // Timers advance by frame time only while recording, so timestamps have frame resolution.
        if (startWritingBeat)
        {
            totalTime += Time.deltaTime;
            genTimeCounter += Time.deltaTime;
        }
    }
    public void StartMusic()
    {
        ResetVariables();
        // Set after ResetVariables, which leaves this flag alone.
        startWritingBeat = true;
        AudioVisualizer.AudioSampler.instance.audioSources[0].Play();
        // Both coroutines time from this call; StopAllCoroutines in StopMusic cancels whichever is
        // still waiting.
        StartCoroutine(CrazyPhase());
        StartCoroutine(StopMusicCor());
    }
    void ResetVariables()
    {
        totalTime = 0;
        genTimeCounter = 0;
        firstBeat = true;
        crazy = false;
    }
    public void StopMusic()
    {
        ResetVariables();
        startWritingBeat = false;
        AudioVisualizer.AudioSampler.instance.audioSources[0].Stop();
        StopAllCoroutines();
        startBtn.gameObject.SetActive(false);
        stopBtn.gameObject.SetActive(false);
        getBtn.gameObject.SetActive(true);
    }
    public void GetMusic()
    {
        // WriteBeatToFile appends, so removing the old file makes each recording start from an
        // empty list.
        string path = Application.dataPath + "/Resources/MusicData/Beat/" + fileName + ".txt";
        Debug.Log("The Path = " + path);
        if (File.Exists(path))
        {
            Debug.Log(fileName + " is exists");
            File.Delete(path);
        }
        // The callback runs only once the coroutine has the clip, so the start and stop buttons
        // appear only when there is something to play.
        LoadClip(fileName, (clip) =>
        {
            clip.name = fileName;
            AudioVisualizer.AudioSampler.instance.audioSources[0].clip = clip;
            startBtn.gameObject.SetActive(true);
            stopBtn.gameObject.SetActive(true);
            getBtn.gameObject.SetActive(false);
        });
    }

    public void LoadClip(string fileName, System.Action<AudioClip> onLoadingCompleted)
    {
        StartCoroutine(LoadClipCoroutine(fileName, onLoadingCompleted));
    }
    private IEnumerator LoadClipCoroutine(string file, System.Action<AudioClip> onLoadingCompleted)
    {
        string fullPath = "file:///" + Application.streamingAssetsPath + pathToMusic + file + ".mp3";

        var request = new WWW(fullPath);
        // Yielding on the WWW request resumes this coroutine once loading has finished.
        yield return request;
        if (onLoadingCompleted != null)
        {
            // Arguments ask for a 2D, streamed clip decoded as MPEG.
            onLoadingCompleted(request.GetAudioClip(false, true, AudioType.MPEG));
        }
        request.Dispose();

    }
    public void OnTheBeat()
    {
        if (crazy) return;
        // Lerp clamps its third argument to 0..1; for example, if curveBeat gives 0.25 at the
        // current point, the interval is 2.5 + (0.5 − 2.5) × 0.25 = 2.0 seconds.
        float beatTime = Mathf.Lerp(beatMax, beatMin, curveBeat.Evaluate(totalTime / Constant.GAME_TIME));
        if (firstBeat || genTimeCounter > beatTime)
        {
            // The timestamp is written before the counter is cleared, so it records the moment the
            // interval was passed.
            WriteBeatToFile();
            firstBeat = false;
            genTimeCounter = 0;
            // Preview sprites are created fresh for each beat and parented to this object.
            GameObject go = GameObject.Instantiate(sample, this.transform, true);
            FaceSprite sprite = go.GetComponent<FaceSprite>();

            // Sprite speed follows curveSpeed between the two constants over the same 0..1 time
            // ratio.
            float speed = Mathf.Lerp(Constant.START_SPEED, Constant.END_SPEED, curveSpeed.Evaluate(totalTime / Constant.GAME_TIME));
            sprite.SetType(FaceAction.UP);
            // Random.Range with int bounds excludes the upper one, so the lane is 0 to 4.
            sprite.SetFacePosition(beatIndex, UnityEngine.Random.Range(0, 5));
            sprite.SetSpeed(speed);
            sprite.StartMoving();
            beatIndex++;
        }
    }

    /// <summary>
    /// Between TIME_START_CRAZY and TIME_START_CRAZY + CRAZY_DURATION OnTheBeat writes nothing;
    /// clearing the counter afterwards makes the next beat wait a full interval rather than fire on
    /// time gathered during the pause.
    /// </summary>
    IEnumerator CrazyPhase()
    {
        yield return new WaitForSeconds(Constant.TIME_START_CRAZY);
        crazy = true;
        yield return new WaitForSeconds(Constant.CRAZY_DURATION);
        crazy = false;
        genTimeCounter = 0;
    }
    IEnumerator StopMusicCor()
    {
        yield return new WaitForSeconds(Constant.GAME_TIME);
        StopMusic();
    }
    void WriteBeatToFile()
    {
        // One timestamp per line, reopened in append mode on each beat; InitPresetData splits this
        // back on newlines.
        string path = "Assets/Resources/MusicData/Beat/" + fileName + ".txt";
        StreamWriter writer = new StreamWriter(path, true);
        writer.WriteLine(totalTime);
        writer.Close();
    }
    /// <summary>
    /// Overwrites files 1 to 100 under MusicData/Position, each with 100 lanes in 0..4.
    /// </summary>
    public void GenerateRandomPosition()
    {
        for (int i = 1; i <= 100; i++)
        {
            string path = "Assets/Resources/MusicData/Position/" + i + ".txt";
            StreamWriter writer = new StreamWriter(path, false);
            for (int j = 0; j < 100; j++)
            {
                writer.WriteLine(UnityEngine.Random.Range(0, 5));
            }
            writer.Close();
        }
    }
    /// <summary>
    /// Overwrites files 1 to 100 under MusicData/Type, each with 100 values in 0..5 where no value
    /// repeats either of the two before it.
    /// </summary>
    public void GenerateRandomType()
    {
        string path = "";
        for (int i = 1; i <= 100; i++)
        {
            {
                path = "Assets/Resources/MusicData/Type/" + i + ".txt";
                StreamWriter writer = new StreamWriter(path, false);
                int last = -1;
                int lastlast = -1;
                for (int j = 0; j < 100; j++)
                {
                    int ran = UnityEngine.Random.Range(0, 6);
                    // The first value is unconstrained; lastlast is still −1 at the second, so
                    // that one must only differ from the first.
                    if (j > 0)
                    {
                        // At most two of six values are excluded, so redrawing ends quickly; for
                        // example after 3 then 1, the next value must be 0, 2, 4 or 5.
                        while (last == ran || lastlast == ran) { ran = UnityEngine.Random.Range(0, 6); }
                        lastlast = last;
                    }
                    last = ran;
                    writer.WriteLine(ran);
                }
                writer.Close();
            }
        }
    }
}
