/*
 * Stand-in for the FaceCoreUnityPlugin native face tracker (camera, tracker, render hooks and the
 * bot video player) that src/FaceCorePlugin.cs binds with [DllImport("FaceCoreUnityPlugin")].
 * No camera and no tracking: the tracker reports the pose last given to the exported setter
 * FaceCoreStandIn_SetPose (no face until then). Camera, textures and rendering keep state only.
 *
 * Conventions, as FaceCore.cs / FaceData.cs read them:
 * - GetLegacyHeadPose: translation in metres, rotation in radians (FaceData turns it into
 *   degrees): rx is pitch (negative = head up), ry is yaw (positive = the turn FaceCore calls
 *   LEFT), rz is roll. With no face tx is FACECORE_NO_FACE_MARK (FaceData skips the mesh).
 * - GetNativeFaceDetection: the face rectangle in frame pixels; with no face x is
 *   FACECORE_NO_FACE_MARK (FaceCore treats x above 1000 as no face).
 * - GetMorphedFaceHd: vert_count and uv_count count floats (3 and 2 a vertex), triangle_count
 *   counts indices. The mesh is a small grid, far inside the buffers the callers allocate.
 * - GetMouthOpenAmount / eyebrow calls: one value (FaceData passes a 1-element array).
 * Booleans are 4-byte ints and strings are char pointers, as default P/Invoke marshaling passes.
 */
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#include "facecore.h"

#define PI_F 3.14159265f

/* Camera preview size reported while the camera is open. */
#define CAMERA_WIDTH 640
#define CAMERA_HEIGHT 480

/* Face grid: columns x rows of vertices over a face 15 cm wide and 20 cm tall. */
#define GRID_COLS 9
#define GRID_ROWS 11
#define FACE_WIDTH 0.15f
#define FACE_HEIGHT 0.20f
/* Distance of the head from the camera, in metres. */
#define HEAD_DISTANCE 0.5f
/* Row height (from -1 at the chin to 1 at the forehead) of the mouth line. */
#define MOUTH_LINE -0.45f

typedef struct
{
    int has_face;
    float pitch_deg;
    float yaw_deg;
    float roll_deg;
    float mouth_open;
    float smile;
} Pose;

static Pose pose;

/* Library and camera state. */
static int initialized;
static char license_path[1024];
static int tracker_initialized;
static char tracker_models[1024];
static char tracker_visage_config[1024];
static char tracker_banuba[1024];
static int camera_open;
static int camera_position;
static int camera_mirrored;
static long frames_grabbed;
static long frames_tracked;

/* Texture and render state. */
static intptr_t bound_texture;
static intptr_t bound_local_rendered_texture;
static intptr_t bg_mask_texture;
static int background_separation_enabled;
static int draw_debug_enabled;
static intptr_t capture_texture;
static int capture_width;
static int capture_height;
static int capture_channels;
static long frames_uploaded;
static long captures_done;

/* Bot video state. */
static int bot_tracker_initialized;
static char bot_video_path[1024];
static int bot_video_open;
static int bot_video_width;
static int bot_video_height;
static long bot_frames_grabbed;
static intptr_t bot_bound_texture;

static float clamp01(float v)
{
    if (v < 0.0f)
    {
        return 0.0f;
    }
    if (v > 1.0f)
    {
        return 1.0f;
    }
    return v;
}

/* ---- stand-in control ---- */

void FaceCoreStandIn_SetPose(int has_face, float pitch_deg, float yaw_deg, float roll_deg,
    float mouth_open, float smile)
{
    pose.has_face = has_face != 0;
    pose.pitch_deg = pitch_deg;
    pose.yaw_deg = yaw_deg;
    pose.roll_deg = roll_deg;
    pose.mouth_open = clamp01(mouth_open);
    pose.smile = clamp01(smile);
}

/* Back to the state of a freshly started device: no face, camera closed, nothing bound. */
void FaceCoreStandIn_Reset(void)
{
    memset(&pose, 0, sizeof(pose));
    initialized = 0;
    license_path[0] = '\0';
    tracker_initialized = 0;
    tracker_models[0] = '\0';
    tracker_visage_config[0] = '\0';
    tracker_banuba[0] = '\0';
    camera_open = 0;
    camera_position = 0;
    camera_mirrored = 0;
    frames_grabbed = 0;
    frames_tracked = 0;
    bound_texture = 0;
    bound_local_rendered_texture = 0;
    bg_mask_texture = 0;
    background_separation_enabled = 0;
    draw_debug_enabled = 0;
    capture_texture = 0;
    capture_width = 0;
    capture_height = 0;
    capture_channels = 0;
    frames_uploaded = 0;
    captures_done = 0;
    bot_tracker_initialized = 0;
    bot_video_path[0] = '\0';
    bot_video_open = 0;
    bot_video_width = 0;
    bot_video_height = 0;
    bot_frames_grabbed = 0;
    bot_bound_texture = 0;
}

/* ---- render hooks ---- */

/* Event 1 uploads the camera frame into the bound texture, event 2 copies the captured render. */
static void on_render_event(int event_id)
{
    if (event_id == 1 && camera_open && bound_texture != 0)
    {
        frames_uploaded++;
    }
    else if (event_id == 2 && capture_texture != 0)
    {
        captures_done++;
    }
}

void *GetRenderEventFunc(void)
{
    return (void *)&on_render_event;
}

/* ---- library and camera ---- */

/* The Android environment does not exist here: nothing to prepare. */
void PrepareAndroidEnvironmentIfNeeded(void)
{
}

void InitVisageLicense(const char *path)
{
    copy_text(license_path, sizeof(license_path), path);
}

void Init(void)
{
    initialized = 1;
}

void Dealloc(void)
{
    camera_open = 0;
    tracker_initialized = 0;
    initialized = 0;
}

void OpenCamera(int cam_pos, int is_mirrored)
{
    camera_position = cam_pos;
    camera_mirrored = is_mirrored != 0;
    camera_open = 1;
}

void CloseCamera(void)
{
    camera_open = 0;
}

int GrabFrame(void)
{
    if (!camera_open)
    {
        return 0;
    }
    frames_grabbed++;
    return 1;
}

void InitTracker(const char *folder_contains_models, const char *visage_config, const char *banuba_folder)
{
    copy_text(tracker_models, sizeof(tracker_models), folder_contains_models);
    copy_text(tracker_visage_config, sizeof(tracker_visage_config), visage_config);
    copy_text(tracker_banuba, sizeof(tracker_banuba), banuba_folder);
    tracker_initialized = 1;
}

int UpdateTracker(void)
{
    if (!camera_open || !pose.has_face)
    {
        return 0;
    }
    frames_tracked++;
    return 1;
}

static void write_head_pose(int has_face, float *tx, float *ty, float *tz, float *rx, float *ry, float *rz)
{
    if (!has_face)
    {
        *tx = (float)FACECORE_NO_FACE_MARK;
        *ty = 0.0f;
        *tz = 0.0f;
        *rx = 0.0f;
        *ry = 0.0f;
        *rz = 0.0f;
        return;
    }
    *tx = 0.0f;
    *ty = 0.0f;
    *tz = HEAD_DISTANCE;
    *rx = pose.pitch_deg * PI_F / 180.0f;
    *ry = pose.yaw_deg * PI_F / 180.0f;
    *rz = pose.roll_deg * PI_F / 180.0f;
}

void GetLegacyHeadPose(float *tx, float *ty, float *tz, float *rx, float *ry, float *rz)
{
    write_head_pose(pose.has_face, tx, ty, tz, rx, ry, rz);
}

int GetFrameWidth(void)
{
    return camera_open ? CAMERA_WIDTH : 0;
}

int GetFrameHeight(void)
{
    return camera_open ? CAMERA_HEIGHT : 0;
}

/* The face rectangle in frame pixels: the head seen through a lens whose focal length is the
   frame width, shifted sideways and vertically by the head's turn. */
void GetNativeFaceDetection(int *x, int *y, int *w, int *h)
{
    int width = CAMERA_WIDTH;
    int height = CAMERA_HEIGHT;
    float focal = (float)width;
    float face_w;
    float face_h;
    float centre_x;
    float centre_y;

    if (!camera_open || !pose.has_face)
    {
        *x = FACECORE_NO_FACE_MARK;
        *y = FACECORE_NO_FACE_MARK;
        *w = 0;
        *h = 0;
        return;
    }
    face_w = focal * FACE_WIDTH / HEAD_DISTANCE;
    face_h = focal * FACE_HEIGHT / HEAD_DISTANCE;
    centre_x = width * 0.5f - sinf(pose.yaw_deg * PI_F / 180.0f) * face_w * 0.5f;
    centre_y = height * 0.5f + sinf(pose.pitch_deg * PI_F / 180.0f) * face_h * 0.5f;
    *x = (int)(centre_x - face_w * 0.5f);
    *y = (int)(centre_y - face_h * 0.5f);
    *w = (int)face_w;
    *h = (int)face_h;
}

void BindTexture(int tex_id)
{
    bound_texture = tex_id;
}

void BindTextureMetal(void *tex_id)
{
    bound_texture = (intptr_t)tex_id;
}

void CaptureRenderedLocalTexture(int tex_id, int tex_width, int tex_height, int channel_count)
{
    capture_texture = tex_id;
    capture_width = tex_width;
    capture_height = tex_height;
    capture_channels = channel_count;
}

void BindLocalRenderedTexture(int tex_id)
{
    bound_local_rendered_texture = tex_id;
}

void SetBackgroundSeperationFunctionEnabled(int enabled)
{
    background_separation_enabled = enabled != 0;
}

void BindBGMaskTextureMetal(void *tex_id)
{
    bg_mask_texture = (intptr_t)tex_id;
}

void EnableDrawDebugToCameraImageBuffer(int enabled)
{
    draw_debug_enabled = enabled != 0;
}

/* ---- face mesh and expression ---- */

/* A grid over the face in head coordinates: the cheeks curve back, the jaw drops with the mouth
   opening and the mouth corners rise and widen with the smile. */
static void write_face_mesh(int has_face, int *vert_count, float *vertices, int *triangle_count,
    int *triangles, int *uv_count, float *texture_coordinates)
{
    int row;
    int col;
    int v = 0;
    int t = 0;

    if (!has_face)
    {
        *vert_count = 0;
        *triangle_count = 0;
        *uv_count = 0;
        return;
    }
    for (row = 0; row < GRID_ROWS; row++)
    {
        float ny = -1.0f + 2.0f * row / (GRID_ROWS - 1);
        for (col = 0; col < GRID_COLS; col++)
        {
            float nx = -1.0f + 2.0f * col / (GRID_COLS - 1);
            float px = nx * FACE_WIDTH * 0.5f;
            float py = ny * FACE_HEIGHT * 0.5f;
            float pz = -0.04f * (1.0f - 0.5f * (nx * nx + ny * ny));
            float near_mouth = expf(-(ny - MOUTH_LINE) * (ny - MOUTH_LINE) / 0.02f);

            if (ny < MOUTH_LINE)
            {
                py -= pose.mouth_open * 0.025f * (1.0f - 0.5f * fabsf(nx));
            }
            py += pose.smile * 0.008f * near_mouth * fabsf(nx);
            px *= 1.0f + pose.smile * 0.05f * near_mouth;

            if (vertices != NULL)
            {
                vertices[3 * v] = px;
                vertices[3 * v + 1] = py;
                vertices[3 * v + 2] = pz;
            }
            if (texture_coordinates != NULL)
            {
                texture_coordinates[2 * v] = (float)col / (GRID_COLS - 1);
                texture_coordinates[2 * v + 1] = (float)row / (GRID_ROWS - 1);
            }
            v++;
        }
    }
    for (row = 0; row < GRID_ROWS - 1; row++)
    {
        for (col = 0; col < GRID_COLS - 1; col++)
        {
            int a = row * GRID_COLS + col;
            int b = a + 1;
            int c = a + GRID_COLS;
            int d = c + 1;

            if (triangles != NULL)
            {
                triangles[t] = a;
                triangles[t + 1] = c;
                triangles[t + 2] = b;
                triangles[t + 3] = b;
                triangles[t + 4] = c;
                triangles[t + 5] = d;
            }
            t += 6;
        }
    }
    *vert_count = vertices != NULL ? 3 * v : 0;
    *uv_count = texture_coordinates != NULL ? 2 * v : 0;
    *triangle_count = triangles != NULL ? t : 0;
}

void GetMorphedFaceHd(int *vert_count, float *vertices, int *triangle_count, int *triangles,
    int *uv_count, float *texture_coordinates)
{
    write_face_mesh(pose.has_face, vert_count, vertices, triangle_count, triangles, uv_count,
        texture_coordinates);
}

static void write_one_amount(int *count, float *amount, float value)
{
    if (!pose.has_face || amount == NULL)
    {
        *count = 0;
        return;
    }
    amount[0] = value;
    *count = 1;
}

void GetMouthOpenAmount(int *count, float *amount)
{
    write_one_amount(count, amount, pose.mouth_open);
}

/* The pose carries no eyebrow movement: a tracked face reports level brows. */
void GetLeftEyebrowsRaiseAmount(int *count, float *amount)
{
    write_one_amount(count, amount, 0.0f);
}

void GetRightEyebrowsRaiseAmount(int *count, float *amount)
{
    write_one_amount(count, amount, 0.0f);
}

/* ---- bot video ---- */

static uint32_t read_u32(const unsigned char *p)
{
    return ((uint32_t)p[0] << 24) | ((uint32_t)p[1] << 16) | ((uint32_t)p[2] << 8) | (uint32_t)p[3];
}

/* Looks through the boxes in [start, end) of an MP4 file for the first track header (moov/trak/
   tkhd) with a picture size. Returns 1 and the size when found. */
static int find_video_size(FILE *f, long start, long end, int *width, int *height)
{
    long pos = start;
    unsigned char head[8];

    while (pos + 8 <= end)
    {
        long size;
        long header = 8;

        if (fseek(f, pos, SEEK_SET) != 0 || fread(head, 1, 8, f) != 8)
        {
            return 0;
        }
        size = (long)read_u32(head);
        if (size == 1)
        {
            unsigned char big[8];
            if (fread(big, 1, 8, f) != 8)
            {
                return 0;
            }
            size = (long)(((uint64_t)read_u32(big) << 32) | read_u32(big + 4));
            header = 16;
        }
        else if (size == 0)
        {
            size = end - pos;
        }
        if (size < header || pos + size > end)
        {
            return 0;
        }
        if (memcmp(head + 4, "moov", 4) == 0 || memcmp(head + 4, "trak", 4) == 0)
        {
            if (find_video_size(f, pos + header, pos + size, width, height))
            {
                return 1;
            }
        }
        else if (memcmp(head + 4, "tkhd", 4) == 0)
        {
            unsigned char body[96];
            long body_size = size - header;
            long offset;

            if (body_size > (long)sizeof(body))
            {
                body_size = sizeof(body);
            }
            if (fread(body, 1, (size_t)body_size, f) == (size_t)body_size && body_size >= 4)
            {
                /* Version 0 and 1 headers differ in their time fields; the picture size is the
                   last two 16.16 fixed-point fields. */
                offset = body[0] == 1 ? 88 : 76;
                if (body_size >= offset + 8)
                {
                    int w = (int)(read_u32(body + offset) >> 16);
                    int h = (int)(read_u32(body + offset + 4) >> 16);
                    if (w > 0 && h > 0)
                    {
                        *width = w;
                        *height = h;
                        return 1;
                    }
                }
            }
        }
        pos += size;
    }
    return 0;
}

static int read_video_size(const char *video_path, int *width, int *height)
{
    FILE *f;
    long end;
    int found;

    if (video_path == NULL)
    {
        return 0;
    }
    f = fopen(video_path, "rb");
    if (f == NULL)
    {
        return 0;
    }
    if (fseek(f, 0, SEEK_END) != 0)
    {
        fclose(f);
        return 0;
    }
    end = ftell(f);
    found = end > 0 && find_video_size(f, 0, end, width, height);
    fclose(f);
    return found;
}

int BotCheckIfVideoAvailable(const char *video_path)
{
    int width;
    int height;
    return read_video_size(video_path, &width, &height);
}

int BotOpenVideo(const char *video_path)
{
    int width;
    int height;

    if (!read_video_size(video_path, &width, &height))
    {
        return 0;
    }
    copy_text(bot_video_path, sizeof(bot_video_path), video_path);
    bot_video_width = width;
    bot_video_height = height;
    bot_video_open = 1;
    bot_frames_grabbed = 0;
    return 1;
}

void BotCloseVideo(void)
{
    bot_video_open = 0;
    bot_video_width = 0;
    bot_video_height = 0;
}

void BotDealloc(void)
{
    BotCloseVideo();
    bot_tracker_initialized = 0;
    bot_bound_texture = 0;
}

void BotInitTracker(const char *folder_contains_models, const char *visage_config, const char *banuba_folder)
{
    copy_text(tracker_models, sizeof(tracker_models), folder_contains_models);
    copy_text(tracker_visage_config, sizeof(tracker_visage_config), visage_config);
    copy_text(tracker_banuba, sizeof(tracker_banuba), banuba_folder);
    bot_tracker_initialized = 1;
}

/* The video plays in a loop: there is always a next frame while it is open. */
int BotGrabVideoFrame(void)
{
    if (!bot_video_open)
    {
        return 0;
    }
    bot_frames_grabbed++;
    return 1;
}

/* Frames are not decoded, so no face is ever found in the video. */
int BotUpdateTracker(void)
{
    return 0;
}

void BotGetLegacyHeadPose(float *tx, float *ty, float *tz, float *rx, float *ry, float *rz)
{
    write_head_pose(0, tx, ty, tz, rx, ry, rz);
}

void BotGetMorphedFaceHd(int *vert_count, float *vertices, int *triangle_count, int *triangles,
    int *uv_count, float *texture_coordinates)
{
    write_face_mesh(0, vert_count, vertices, triangle_count, triangles, uv_count, texture_coordinates);
}

int BotGetFrameWidth(void)
{
    return bot_video_open ? bot_video_width : 0;
}

int BotGetFrameHeight(void)
{
    return bot_video_open ? bot_video_height : 0;
}

void BotBindTexture(int tex_id)
{
    bot_bound_texture = tex_id;
}

void BotBindTextureMetal(void *tex_id)
{
    bot_bound_texture = (intptr_t)tex_id;
}
