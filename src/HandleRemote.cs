/*
 * Shows the remote participant's face effects, placing each effect object at the Twilio-tracked
 * pose shifted sideways by RemoteDistance and updating it every frame. AddItem loads a prefab from
 * Resources by id, wraps it in a new FaceEffectObj and keeps it only if something was attached.
 * ClearItem destroys all of them. SetupRemotePlane gives the two cameras their own render
 * textures, which are shown in two RawImages.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandleRemote : MonoBehaviour
{
    const string prefabPath = "Filter/Prefabs/";

    public RawImage planeTex;
    public RawImage planeMesh;
    public Camera cameraPlane;
    public Camera cameraMesh;

    public int RemoteDistance;

    public List<FaceEffectObj> faceEffects;

    void OnEnable()
    {
        SetupRemotePlane();
    }

    void Update()
    {
        foreach (var faceEffect in faceEffects)
        {
            // Every effect gets the same pose each frame, so all of them move together with the
            // remote face.
            faceEffect.UpdateTransform(0, TwilioController.Instance.Translation + new Vector3(RemoteDistance, 0, 0), TwilioController.Instance.Rotation);
        }
    }

    public void AddItem(int id, FaceEffect type)
    {
        // The name uses the current count, so names run obj0, obj1 and so on as items are added
        // and start again after ClearItem.
        GameObject newObj=new GameObject("obj"+faceEffects.Count);
        FaceEffectObj effectObj = newObj.AddComponent<FaceEffectObj>();
        effectObj.Init(TwilioController.Instance.Translation + new Vector3(RemoteDistance, 0, 0), TwilioController.Instance.Rotation);
        switch (type)
        {
            case FaceEffect.Item:
                Transform prefab = Resources.Load<Transform>(prefabPath + id);
                if (prefab != null)
                {
                    Transform newItem = Instantiate(prefab);
                    effectObj.AddItem(newItem);
                    effectObj.CurrentEffect = FaceEffect.Item;
                }
                else
                {
                    Debug.LogWarning("Not found prefab " + id);
                }
                break;
            case FaceEffect.Mesh:
                VisageFaceMesh meshPrefab= Resources.Load<VisageFaceMesh>(prefabPath + id);
                if (meshPrefab != null)
                {
                    VisageFaceMesh newMesh = Instantiate(meshPrefab);
                    newMesh.Init();
                    effectObj.AddMesh(newMesh);
                    effectObj.CurrentEffect = FaceEffect.Item;
                }
                else
                {
                    Debug.LogWarning("Not found prefab " + id);
                }
                break;
        }
        // Only an object that ended up with at least one child is parented here and tracked in
        // faceEffects; any other is destroyed.
        if (newObj.transform.childCount > 0)
        {
            newObj.transform.SetParent(this.transform);
            newObj.transform.localPosition = Vector3.zero;
            newObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            faceEffects.Add(effectObj);
        }
        else
        {
            Destroy(newObj);
        }
    }

    public void ClearItem()
    {
        // Destroys child objects and empties faceEffects.
        foreach (Transform item in transform)
        {
            Destroy(item.gameObject);
        }
        faceEffects.Clear();
    }

    public void SetupRemotePlane()
    {
        planeTex.gameObject.SetActive(true);
        planeMesh.gameObject.SetActive(true);

        // Each texture is a third of the canvas size in each dimension, using integer division;
        // for example, a 1080 by 1920 canvas gives 360 by 640.
        int width = (int)CanvasResize.Width / 3;
        int height = (int)CanvasResize.Height / 3;

        // Create new RenderTexture and use it as target texture for the Camera.
        RenderTexture localTexture = new RenderTexture(width, height, 24);
        cameraPlane.targetTexture = localTexture;

        planeTex.texture = localTexture;
        // SetNativeSize then sizes the RawImage to the pixel size of that texture.
        planeTex.SetNativeSize();

        // Create new RenderTexture and use it as target texture for the Camera.
        RenderTexture localTexture1 = new RenderTexture(width, height, 24);
        cameraMesh.targetTexture = localTexture1;

        planeMesh.texture = localTexture1;
        planeMesh.SetNativeSize();
    }
}
