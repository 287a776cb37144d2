// Stand-in control for the face tracker device (libFaceCoreUnityPlugin, stubs/FaceCore/facecore.c):
// sets what the camera sees, for the host's `face <pose...>` command and the tests.
//
// Pose words (case-insensitive, separated by spaces; words on different axes combine, a later
// word on the same axis wins):
//   none   no face in front of the camera (the state at start). Only on its own.
//   front  a face looking straight at the camera, mouth closed.
//   up     head tilted up:      pitch -30 degrees.
//   down   head tilted down:    pitch +20 degrees.
//   left   head turned left:    yaw +30 degrees.
//   right  head turned right:   yaw -30 degrees.
//   mouth  mouth wide open:     mouth-open amount 0.8.
//   smile  laughing smile, lips apart: smile 1 and mouth-open amount 0.6.
// Any pose word other than none puts a face in view, e.g. "left mouth" or "up smile".
// FaceCore reads these as: yaw > 15 LEFT, yaw < -15 RIGHT; pitch < -20 UP, pitch > 5 DOWN (wins
// over yaw); mouth-open > 0.475 OPEN_MOUTH (wins over both); otherwise no action.
using System;
using System.Runtime.InteropServices;

namespace FaceCoreStandIn
{
    public static class FaceTrackerStandIn
    {
        public const float UpPitch = -30f;
        public const float DownPitch = 20f;
        public const float LeftYaw = 30f;
        public const float RightYaw = -30f;
        public const float MouthOpen = 0.8f;
        public const float SmileMouthOpen = 0.6f;

        public const string Vocabulary = "none, front, up, down, left, right, mouth, smile";

        [DllImport("FaceCoreUnityPlugin")]
        private static extern void FaceCoreStandIn_SetPose(bool hasFace, float pitchDeg, float yawDeg, float rollDeg,
            float mouthOpen, float smile);

        [DllImport("FaceCoreUnityPlugin")]
        private static extern void FaceCoreStandIn_Reset();

        /// <summary>
        /// Sets what the camera sees from pose words (see the vocabulary above). Throws
        /// ArgumentException for an empty pose or an unknown word, leaving the pose as it was.
        /// </summary>
        public static void SetPose(string words)
        {
            string[] parts = (words ?? string.Empty).Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                throw new ArgumentException("Empty face pose; use: " + Vocabulary);
            }

            bool none = false;
            float pitch = 0f;
            float yaw = 0f;
            float mouth = 0f;
            float smile = 0f;
            foreach (string part in parts)
            {
                switch (part.ToLowerInvariant())
                {
                    case "none":
                        none = true;
                        break;
                    case "front":
                        pitch = 0f;
                        yaw = 0f;
                        mouth = 0f;
                        smile = 0f;
                        break;
                    case "up":
                        pitch = UpPitch;
                        break;
                    case "down":
                        pitch = DownPitch;
                        break;
                    case "left":
                        yaw = LeftYaw;
                        break;
                    case "right":
                        yaw = RightYaw;
                        break;
                    case "mouth":
                        mouth = MouthOpen;
                        smile = 0f;
                        break;
                    case "smile":
                        mouth = SmileMouthOpen;
                        smile = 1f;
                        break;
                    default:
                        throw new ArgumentException("Unknown face pose word '" + part + "'; use: " + Vocabulary);
                }
            }
            if (none && parts.Length > 1)
            {
                throw new ArgumentException("'none' stands alone: no face has no pose");
            }

            if (none)
            {
                FaceCoreStandIn_SetPose(false, 0f, 0f, 0f, 0f, 0f);
            }
            else
            {
                FaceCoreStandIn_SetPose(true, pitch, yaw, 0f, mouth, smile);
            }
        }

        /// <summary>
        /// Back to a freshly started device: no face, camera closed, tracker not initialised.
        /// </summary>
        public static void Reset()
        {
            FaceCoreStandIn_Reset();
        }
    }
}
