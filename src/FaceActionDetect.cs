/*
 * Turns one frame of face-tracking data (head rotation, action-unit weights, face points fp and
 * eye values e) into a list of FaceActionType values for detectCallback. Pitch and yaw thresholds
 * give head direction, and yaw and roll set a local Type that picks which mouth action is
 * reported. The gap fp[1] - fp[3] selects sad, smile or open mouth. The previous rotation is kept
 * so IsCrazy can flag fast head movement between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 表情動作偵測
/// </summary>
public class FaceActionDetect : MonoBehaviour
{
    /// <summary>
    /// 偵測 Callback
    /// </summary>
    public Action<List<FaceActionType>> detectCallback;

    /// <summary>
    /// 上張旋轉
    /// </summary>
    private Vector3 oldRotation;

    /// <summary>
    /// 是否旋轉太快
    /// </summary>
    private bool isCrazy = true;

    /// <summary>
    /// 是否旋轉太快
    /// </summary>
    public bool IsCrazy
    {
        get
        {
            // Recomputed on each DetectActionAndCallback call as |dx|+|dy|+|dz| > 10 against the
            // previous rotation, e.g. (0,-180,0) to (4,-176,3) gives 11, so true.
            return isCrazy;
        }
    }
    /// <summary>
    /// 表情狀態
    /// </summary>
    public enum Type
    {
        None,
        FaceDown,
        FaceUp,
        FaceViewLeft,
        FaceViewRight,
        FaceLeft,
        FaceRight,
        CloseLeftEye,
        CloseRightEye,
        OpenMouth,
        Sad,
        Smile,
        SmileLeft,
        SmileRight,
    }
    /// <summary>
    /// 偵測動作並紀錄
    /// </summary>
    /// <param name="rotation"></param>
    /// <param name="actioUnits"></param>
    /// <param name="fp"></param>
    /// <param name="e"></param>
    public void DetectActionAndCallback(Vector3 rotation, float[] actioUnits, float[] fp, float[] e)
    {

        //上次旋轉的值
        float ff = Mathf.Abs(rotation.x - oldRotation.x) + Mathf.Abs(rotation.y - oldRotation.y) + Mathf.Abs(rotation.z - oldRotation.z);
        //更新紀錄
        oldRotation = rotation;
        //根據上次旋轉的值判斷是否轉蛋過快，表情根本不會變行
        isCrazy = ff > 10 ? true : false;


        //異常
        int faceNone = 0;
        List<FaceActionType> actionList = new List<FaceActionType>();
        Type type = Type.None;


        //大嘴長度差
        float mouthGap = fp[1] - fp[3];
        // Pitch of 5 or more counts as looking down and -11 or less as looking up; values in
        // between add nothing.
        if (rotation.x >= 5)
        {
            actionList.Add(FaceActionType.FACE_DOWN);
        }
        else if (rotation.x <= -11)
        {
            actionList.Add(FaceActionType.FACE_UP);
        }

        // Yaw is centred near -180: above -165 adds FACE_RIGHT with FaceViewLeft, and below -195
        // adds FACE_LEFT with FaceViewRight.
        if (rotation.y > -165)
        {
            actionList.Add(FaceActionType.FACE_RIGHT); type = Type.FaceViewLeft;
        }
        else if (rotation.y < -195)
        {
            actionList.Add(FaceActionType.FACE_LEFT); type = Type.FaceViewRight;
        }

        // Roll is tested after yaw, so a tilt past -7.5 or 6.5 overwrites the yaw Type and turns
        // an open mouth into a tilt action.
        if (rotation.z < -7.5f)
            type = Type.FaceRight;
        else if (rotation.z > 6.5f)
            type = Type.FaceLeft;

        //悲傷
        if (mouthGap < 0.015f && actioUnits[7] < 0.1f)
        {
            // Gap bands: below 0.015 with action unit 7 under 0.1 is sad, 0.025 to 0.0425
            // exclusive is smile, and above 0.0425 is open mouth. A gap of 0.02 adds no mouth
            // action.
            actionList.Add(FaceActionType.FACE_SAD);
        }
        // 微笑
        else if (mouthGap > 0.025f && mouthGap < 0.0425f)
        {
            actionList.Add(FaceActionType.FACE_SMILE_1);
        }
        // 開口
        else if (mouthGap > 0.0425f)
        {
            if (type == Type.FaceViewLeft)
            {
                actionList.Add(FaceActionType.MOUTH_LEFT);
            }
            else if (type == Type.FaceViewRight)
            {
                actionList.Add(FaceActionType.MOUTH_RIGHT);
            }
            else if (type == Type.FaceLeft)
            {
                actionList.Add(FaceActionType.MOUTH_LEFT_TILT);
            }
            else if (type == Type.FaceRight)
            {
                actionList.Add(FaceActionType.MOUTH_RIGHT_TILT);
            }
            else actionList.Add(FaceActionType.OPEN_MOUTH);

            // Eyes are only tested while the mouth is open; e[1] maps to the left eye and e[0] to
            // the right.
            if (e[1] < 1)
            {
                actionList.Add(FaceActionType.CLOSE_EYE_LEFT);
            }
            if (e[0] < 1)
            {
                actionList.Add(FaceActionType.CLOSE_EYE_RIGHT);
            }
        }

        // Counts near-zero values among the first 23 action units, so actioUnits needs at least 23
        // entries. A count of 23 skips the prohibited-expression check.
        for (int i = 0; i < 23; i++)
        {
            if (actioUnits[i] <= 0.0001f)
            {
                faceNone++;
            }
        }

        // Puts later entries first, e.g. [FACE_DOWN, OPEN_MOUTH] becomes [OPEN_MOUTH, FACE_DOWN].
        actionList.Reverse();

        // Matching head turns in Mission_3 (left/right) or Mission_4/5 (up/down) are delivered at
        // once and skip the prohibited-expression check.
        if (MissionManager.Instance.EnumMissionStage == EnumMission.Mission_3)
        {
            if (actionList.Contains(FaceActionType.FACE_LEFT) || actionList.Contains(FaceActionType.FACE_RIGHT))
            {
                detectCallback(actionList);
                return;
            }
        }
        if (MissionManager.Instance.EnumMissionStage == EnumMission.Mission_4 || MissionManager.Instance.EnumMissionStage == EnumMission.Mission_5)
        {
            if (actionList.Contains(FaceActionType.FACE_DOWN) || actionList.Contains(FaceActionType.FACE_UP))
            {
                detectCallback(actionList);
                return;
            }
        }

        if (faceNone < 23)
        {
            SingletonMono<FaceDanceManager>.Instance.CheckProhibitedEmo(fp, e);
        }

        if (detectCallback != null)
            detectCallback(actionList);
    }
}
