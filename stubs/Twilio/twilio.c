/*
 * Stand-in for the Twilio video plugin's native side (libTwilioUnityPlugin), bound by
 * src/TwilioNative.cs: the face tracker run on the remote peer's video stream, and the local
 * voice switch. There is no network stream: the remote peer mirrors the player, so its tracker
 * reports the pose the face tracker stand-in (libFaceCoreUnityPlugin) holds, once
 * TwilioInitTracker has run. The voice switch's state is kept, as the plugin keeps its audio track's.
 * Booleans are 4-byte ints and strings are char pointers, as default P/Invoke marshaling passes.
 */
#include <string.h>

#include "../FaceCore/facecore.h"

static int tracker_initialized;
static int tracker_debug;
static char tracker_models[1024];
static char tracker_visage_config[1024];
static char tracker_banuba[1024];

/* A published local audio track starts enabled. */
static int voice_enabled = 1;

void TwilioInitTracker(const char *folder_contains_models, const char *visage_config,
    const char *banuba_folder, int enable_debug)
{
    copy_text(tracker_models, sizeof(tracker_models), folder_contains_models);
    copy_text(tracker_visage_config, sizeof(tracker_visage_config), visage_config);
    copy_text(tracker_banuba, sizeof(tracker_banuba), banuba_folder);
    tracker_debug = enable_debug != 0;
    tracker_initialized = 1;
}

void TwilioGetLegacyHeadPose(float *tx, float *ty, float *tz, float *rx, float *ry, float *rz)
{
    if (!tracker_initialized)
    {
        *tx = (float)FACECORE_NO_FACE_MARK;
        *ty = 0.0f;
        *tz = 0.0f;
        *rx = 0.0f;
        *ry = 0.0f;
        *rz = 0.0f;
        return;
    }
    GetLegacyHeadPose(tx, ty, tz, rx, ry, rz);
}

void TwilioGetMorphedFaceHd(int *vert_count, float *vertices, int *triangle_count, int *triangles,
    int *uv_count, float *texture_coordinates)
{
    if (!tracker_initialized)
    {
        *vert_count = 0;
        *triangle_count = 0;
        *uv_count = 0;
        return;
    }
    GetMorphedFaceHd(vert_count, vertices, triangle_count, triangles, uv_count, texture_coordinates);
}

void TwilioSetVoiceEnabled(int enabled)
{
    voice_enabled = enabled != 0;
}

/* ---- stand-in control ---- */

/* Back to the state of a freshly started device. */
void TwilioStandIn_Reset(void)
{
    tracker_initialized = 0;
    tracker_debug = 0;
    tracker_models[0] = '\0';
    tracker_visage_config[0] = '\0';
    tracker_banuba[0] = '\0';
    voice_enabled = 1;
}
