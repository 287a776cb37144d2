/*
 * Wraps Everyplay screen recording. Record starts a session when Everyplay is ready, and
 * StopRecord ends it and notes whether the clip is to be kept. The RecordingStopped callback then
 * marks the video saved and counts it. isRunning tracks whether this component started a
 * recording, and ReadyForRecording resyncs it from Everyplay.
 */
using UnityEngine;

public class VideoRecorder : SingletonMono<VideoRecorder>
{
    public bool isFinishSaved;

    public bool hasRecordVideo;

    public bool isRunning
    {
        get { return _isRunning; }
        set { _isRunning = value; }
    }
    private bool _isRunning;

    // Use this for initialization
    void Start()
    {
        isRunning = false;
        // Handlers are added in Start, so events raised before Start are not seen.
        Everyplay.RecordingStopped += HandleSessionComplete;
        Everyplay.ReadyForRecording += ReadyForRecording;
        Everyplay.SetMotionFactor(1);
        DontDestroyOnLoad(this.gameObject);
    }

	public void Setup(){
		isRunning = false;
    }

    public void Record()
    {
        isFinishSaved = false;
        hasRecordVideo = false;
        if (!Everyplay.IsRecording() && Everyplay.IsReadyForRecording())
        {
            Debug.Log("VideoRecorder: Start Record");
            Everyplay.StartRecording();
            isRunning = true;
        }
    }

    bool _lastDeleteState;
    public void StopRecord(bool deleteVideo)
    {
        if (!isRunning && !Everyplay.IsRecording())
            return;

        isFinishSaved = false;
        // Kept because the completion callback arrives later through RecordingStopped and carries
        // no argument saying whether to keep the video.
        _lastDeleteState = deleteVideo;
        Everyplay.StopRecording();

        Debug.Log("VideoRecorder: Stop Record");

        if (!deleteVideo)
        {
            // Only kept videos get the score metadata. hasRecordVideo is set now, while
            // isFinishSaved becomes true later in HandleSessionComplete.
            Everyplay.SetMetadata("score", GameValue.Score);
            hasRecordVideo = true;
        }

        isRunning = false;
    }

    public void PauseAndResumeRecord(bool isPause = false)
    {
        if (!isRunning && !Everyplay.IsRecording())
            return;

        if (isPause)
            Everyplay.PauseRecording();
        else
            Everyplay.ResumeRecording();
    }

    public void HandleSessionComplete()
    {
        if (!_lastDeleteState)
        {
            isFinishSaved = true;
            Debug.Log("VideoRecorder: Video is Recorded Succeed");
            if (GameManager.CurrentScene == GameScene.GAME_OVER_SOLO)
            {
                Debug.Log("VideoRecorder: HandleSessionComplete() -> videoRecordResult()");
                SingletonMono<GameOverManager>.Instance.videoRecordResult();
            }
            // Running count of kept recordings, starting from 0 when none has been saved.
            DataManager.SetInt(SaveTag.CountRecordVideo, DataManager.GetInt(SaveTag.CountRecordVideo, 0) + 1);
        }
    }

    private void ReadyForRecording(bool isReady)
    {
        // Resyncs the flag with Everyplay's actual state whenever readiness changes.
        isRunning = Everyplay.IsRecording();
    }
}
