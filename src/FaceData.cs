/*
 * Holds one face's head pose, mesh and mouth-open value, refreshed from a native tracker.
 * LocalTracker, RemoteTracker and BotTracker each fill the pose and flat buffers from their own
 * source. UpdateMeshData then unpacks the flat arrays into vertices, uvs and triangles, and
 * UpdateActionUnitsValue reads the mouth amount.
 */
using UnityEngine;
using UnityEngine.Assertions;

// Passive class that handle data from remote image
public class FaceData
{
    public Vector3 translation = Vector3.zero;
    public Vector3 rotation = Vector3.zero;
    public float[] actionUnits = new float[3];
    
    public Vector3[] vertices;
    public Vector2[] uvs;
    public int[] triangles;
    
    private const int MAX_VERTICES = 10000;
    private const int MAX_TRIANGLES = 20000;

    private const float scale_factor = 1.0f;

    /// <summary>
    /// These are element counts in the flat arrays (3 floats per vertex, 2 per uv), and they stay
    /// -1 until the first tracker read.
    /// </summary>
    private int flat_vertices_count = -1;
    private int flat_uvs_count = -1;
    private int triangles_count = -1;
    /// <summary>
    /// Fixed-capacity buffers that the native calls fill in place.
    /// </summary>
    private float[] flat_vertices = new float[3 * MAX_VERTICES];
    private float[] flat_uvs = new float[2 * MAX_VERTICES];
    private int[] flat_triangles = new int[1 * MAX_TRIANGLES];

    private void UpdateMeshData()
    {
        // vector3
        translation = translation / scale_factor;
        // Converts radians to degrees; for example, π/2 becomes 90.
        rotation = rotation * 180f / Mathf.PI;

        // When translation.x is above 1000, the mesh arrays are left as they were.
        if (translation.x > 1000f)
            return;

        //update vertices
        int vertex_count = flat_vertices_count / 3;
        int uv_count = flat_uvs_count / 2;
        // && binds before ||, so the arrays are reallocated when vertices is null, or when the
        // count changed and is positive. For example, 1500 floats give 500 vertices; a count of 0
        // keeps the old arrays.
        if (vertices == null || vertices.Length != vertex_count && vertex_count > 0)
        {
            Debug.Log("Face Mesh Changed: v:" + flat_vertices_count + " t:" + triangles_count + " u:" + flat_uvs_count);
            vertices = new Vector3[vertex_count];
            uvs = new Vector2[uv_count];
            triangles = new int[triangles_count];
        }
        //update vertices
        for (int i = 0, v=0; i < flat_vertices_count; i += 3, v++)
        {
            vertices[v].x = flat_vertices[i] / scale_factor;
            vertices[v].y = flat_vertices[i + 1] / scale_factor;
            vertices[v].z = flat_vertices[i + 2] / scale_factor;   
        }

        for (int i = 0; i < triangles_count; i ++)
        {
            triangles[i] = flat_triangles[i];
        }

        for (int i = 0, v=0; i < flat_uvs_count; i += 2, v++)
        {
            uvs[v].x = flat_uvs[i];
            uvs[v].y = flat_uvs[i + 1];
        }
    }

    public void LocalTracker() {
        FaceCorePlugin.GetLegacyHeadPose( out translation.x, out translation.y, out translation.z, out rotation.x, out rotation.y, out rotation.z);
        FaceCorePlugin.GetMorphedFaceHd(out flat_vertices_count, flat_vertices, out triangles_count, flat_triangles,out flat_uvs_count, flat_uvs);
        UpdateMeshData ();
        UpdateActionUnitsValue ();
    }

    public void RemoteTracker() {
        TwilioNative.TwilioGetLegacyHeadPose (out translation.x, out translation.y, out translation.z, out rotation.x, out rotation.y, out rotation.z);
        TwilioNative.TwilioGetMorphedFaceHd (out flat_vertices_count, flat_vertices, out triangles_count, flat_triangles, out flat_uvs_count, flat_uvs);
        UpdateMeshData ();
        UpdateActionUnitsValue ();
    }


    public void BotTracker()
    {
        FaceCorePlugin.BotGetLegacyHeadPose(out translation.x, out translation.y, out translation.z, out rotation.x, out rotation.y, out rotation.z);
        FaceCorePlugin.BotGetMorphedFaceHd(out flat_vertices_count, flat_vertices, out triangles_count, flat_triangles, out flat_uvs_count, flat_uvs);
        UpdateMeshData();
        UpdateActionUnitsValue();
    }

    private void UpdateActionUnitsValue () {

        int num_AUs = 1;
        float[] AUs_value = new float[1];
        // Reads a single value from FaceCorePlugin; every tracker path reads the mouth amount this
        // way.
        FaceCorePlugin.GetMouthOpenAmount (out num_AUs, AUs_value);

        actionUnits [0] = AUs_value [0];
    }

    public string DebugString()
    {
        // Left-aligns each translation component in a 14-character column.
        return string.Format("{0, -14} | {1, -14} | {2, -14}", translation.x, translation.y, translation.z);
    }
}
