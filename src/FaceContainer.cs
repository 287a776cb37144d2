/*
 * Plays back a recorded beat chart as moving face sprites. Start fills a pool of inactive sprites
 * and subscribes to their fade-out. InitPresetData loads beat times, types and lanes from
 * Resources text files. StartBeat then runs a coroutine that waits for each timestamp and launches
 * the next pooled sprite into queueFace. Player input goes through CheckAction, which removes the
 * first matching face near the head of the queue. A face that fades out unpicked drops the queue
 * head and raises OnMissBeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FaceContainer : MonoBehaviour
{
    /// <summary>
    /// CheckAction looks only at this many faces from the front of the queue.
    /// </summary>
    const int ITEM_CHECK = 3;
    public GameObject sample;
    public SpriteCache cache;
    [SerializeField] AnimationCurve curve;
    public List<FaceSprite> poolFace;

    /// <summary>
    /// Faces in launch order; the oldest is at index 0.
    /// </summary>
    public List<FaceSprite> queueFace;

    /// <summary>
    /// Chart data by beat number; beatType and beatPos are read with the same index, so their files
    /// need at least as many lines as the beat file.
    /// </summary>
    List<float> beatTiming = new List<float>();

    List<int> beatPos = new List<int>();

    List<int> beatType = new List<int>();

    float _bottom;

    float _top;


    /// <summary>
    /// Speed moves from startSpeed to endSpeed as chart time goes from 0 to gameTime, shaped by
    /// curve.
    /// </summary>
    [SerializeField] float startSpeed = 3.5f;
    [SerializeField] float endSpeed = 7f;
    [SerializeField] float gameTime = 60f;

    public delegate void MissBeat();
    public event MissBeat OnMissBeat;

    void Start()
    {
        // Pool of POOL_OBJECT sprites, reused in turn by GeneratePresetBeat.
        for (int i = 0; i < Constant.POOL_OBJECT; i++)
        {
            GameObject go = GameObject.Instantiate(sample, this.transform, true);
            FaceSprite sprite = go.GetComponent<FaceSprite>();
            sprite.cache = cache;

            sprite.transform.localScale = new Vector3(Constant.FACE_SPRITE_SCALE, Constant.FACE_SPRITE_SCALE);
            sprite.OnFaceFadeOut += FaceFadeOut;


            sprite.gameObject.SetActive(false);

            poolFace.Add(sprite);
        }
    }
    public void InitPresetData(string musicName, int type, int pos)
    {
        // Resources paths are relative to a Resources folder, without extension; Resources.Load
        // returns null for a missing asset, so reading .text would then throw.
        string pathBeat = "MusicData/Beat/" + musicName;
        string pathType = "MusicData/Type/" + type.ToString();
        string pathPos = "MusicData/Position/" + pos.ToString();

        TextAsset Beatdata = Resources.Load<TextAsset>(pathBeat);
        TextAsset Typedata = Resources.Load<TextAsset>(pathType);
        TextAsset Posdata = Resources.Load<TextAsset>(pathPos);
        // A trailing newline leaves an empty last item, skipped below; a trailing '\r' is accepted
        // as whitespace by the parse.
        string[] contentBeat = Beatdata.text.Split(new char[] { '\n' });
        beatTiming.Clear();
        for (int i = 0; i < contentBeat.Length; i++)
        {
            if (contentBeat[i] == string.Empty) continue;
            // Invariant culture reads '.' as the decimal separator whatever the device locale.
            beatTiming.Add(float.Parse(contentBeat[i], System.Globalization.CultureInfo.InvariantCulture));
        }
        string[] contentType = Typedata.text.Split(new char[] { '\n' });
        beatType.Clear();
        for (int i = 0; i < contentType.Length; i++)
        {
            if (contentType[i] == string.Empty) continue;
            int t = int.Parse(contentType[i]);


            beatType.Add(t);
        }
        string[] contentPos = Posdata.text.Split(new char[] { '\n' });
        beatPos.Clear();
        for (int i = 0; i < contentPos.Length; i++)
        {
            if (contentPos[i] == string.Empty) continue;
            beatPos.Add(int.Parse(contentPos[i]));
        }

    }

    IEnumerator GeneratePresetBeat()
    {
        float totalTime = 0;
        int idxSprite = 0;
        int idxPool = 0;
        while (idxSprite < beatTiming.Count)
        {
            // Waits are gaps between timestamps; for example times 1.2 and 2.0 wait 1.2 then 0.8
            // seconds.
            float wait = beatTiming[idxSprite] - totalTime;

            // Speed is taken before the wait, so each face uses the previous timestamp: the beat
            // at 2.0 gets the speed for 1.2.
            float speed = Mathf.Lerp(this.startSpeed, this.endSpeed, curve.Evaluate(totalTime / this.gameTime));
            yield return new WaitForSeconds(wait);
            totalTime += wait;

            // During the crazy phase the face is skipped, but both indices still advance, keeping
            // later beats on time.
            if (!FacedanceView.isCrazy)
            {
                FaceSprite sprite = poolFace[idxPool];
                sprite.gameObject.SetActive(true);

                sprite.SetType((FaceAction)beatType[idxSprite]);
                // The beat number becomes the face's index, which EatFace(int) and CheckAction
                // use.
                sprite.SetFacePosition(idxSprite, beatPos[idxSprite]);
                sprite.SetSpeed(speed);
                sprite.StartMoving();
                queueFace.Add(sprite);
            }
            idxSprite++;
            idxPool++;
            // Wraps the pool round-robin, so sprite k is reused every POOL_OBJECT beats.
            if (idxPool >= poolFace.Count) idxPool = 0;
        }
    }
    public void HideFaceInCrazyTime()
    {
        // Picks up every queued face and empties the queue.
        foreach (FaceSprite sprite in queueFace)
        {
            sprite.PickupFace();
        }
        queueFace.Clear();
    }
    public void StartBeat()
    {
        StartCoroutine(GeneratePresetBeat());
    }
    public void HideAll()
    {
        // Stops GeneratePresetBeat before resetting sprites so none is launched afterwards.
        StopAllCoroutines();
        foreach (FaceSprite sprite in poolFace)
        {
            sprite.ResetState();
        }
        foreach (FaceSprite sprite in queueFace)
        {
            sprite.ResetState();
        }
        this.queueFace.Clear();
    }
    public void ClearAll()
    {
        foreach (FaceSprite sprite in poolFace)
        {
            // Unsubscribing before clearing stops old sprites from calling back into this
            // container.
            sprite.OnFaceFadeOut -= FaceFadeOut;
        }
        poolFace.Clear();
        beatTiming.Clear();
        beatType.Clear();
        beatPos.Clear();
        queueFace.Clear();
    }
    /// <summary>
    /// Raised by a pooled sprite's fade-out; it removes the oldest queued face.
    /// </summary>
    private void FaceFadeOut()
    {
        if (queueFace.Count > 0)
        {
            queueFace.RemoveAt(0);
        }

        if (OnMissBeat != null)
        {
            OnMissBeat();
        }
    }

    public void EatFace(int index)
    {
        FaceSprite sp = queueFace.Find(x => x.index == index);
        EatFace(sp);
    }
    public void EatFace(FaceSprite face)
    {
        queueFace.Remove(face);
        face.PickupFace();
    }
    public bool CheckAction(FaceAction type, out int idx, out float pos)
    {
        // Checks at most ITEM_CHECK faces: with five queued, only the first three.
        int checkCount = queueFace.Count > ITEM_CHECK ? ITEM_CHECK : queueFace.Count;
        for (int i = 0; i < checkCount; i++)
        {
            FaceSprite item = queueFace[i];
            if (!item.isCheckable) continue;
            FaceAction ac = item.type;
            // SMILE is matched as OPEN_MOUTH, so an OPEN_MOUTH action matches either face.
            if (ac == FaceAction.SMILE)
            {
                ac = FaceAction.OPEN_MOUTH;
            }
            // Queue order makes the oldest matching face win.
            if (ac == type)
            {

                idx = item.index;
                // Position is read before EatFace removes the face.
                pos = item.transform.localPosition.y;
                EatFace(item);

                return true;
            }
        }
        // Out parameters must be set on every path; −1 and 0 signal no match.
        pos = 0;
        idx = -1;
        return false;
    }
}
