/*
 * Stand-in for the FaceCoreUnityPlugin native face tracker: the entry points the Twilio
 * stand-in (stubs/Twilio/twilio.c) reads to report the remote peer's face, and the text copy
 * both stand-ins use for the strings they are given.
 * Booleans are 4-byte ints, as default P/Invoke marshaling passes them.
 */
#ifndef FACECORE_STANDIN_H
#define FACECORE_STANDIN_H

#include <stddef.h>
#include <string.h>

/* Marks "no face" in GetLegacyHeadPose's tx and GetNativeFaceDetection's x: FaceData and
   FaceCore treat values above 1000 as no tracked face. */
#define FACECORE_NO_FACE_MARK 10000

void GetLegacyHeadPose(float *tx, float *ty, float *tz, float *rx, float *ry, float *rz);

void GetMorphedFaceHd(int *vert_count, float *vertices, int *triangle_count, int *triangles,
    int *uv_count, float *texture_coordinates);

/* Copies src into the buffer dst of the given size, cut to fit; NULL gives "". */
static inline void copy_text(char *dst, size_t size, const char *src)
{
    if (src == NULL)
    {
        dst[0] = '\0';
        return;
    }
    strncpy(dst, src, size - 1);
    dst[size - 1] = '\0';
}

#endif
