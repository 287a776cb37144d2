using UnityEngine;

/**
 *  @brief      Class use to clone face data from SDK to other face mesh renderer
 */
public class FaceMeshClone : MonoBehaviour {

	[System.Serializable]
	public class Clonner {
		public bool ShouldCloneTriangles;
		public bool ShouldCloneUVs;
		public SkinnedMeshRenderer mesh;
	}
	public Clonner[] clonners;

	void Update() {
		if (SingletonComponent<FaceCore>.Instance != null) {
			if (!SingletonComponent<FaceCore>.Instance.isHasFaceDetect || !SingletonComponent<FaceCore>.Instance.isTurnOnFaceCore) {
				// Parks the object far away. It stays there while the core is off or no face
				// is detected; otherwise the block below sets the position.
				gameObject.transform.position = new Vector3(10000f, 0, 0);
			}
			else if (SingletonComponent<FaceCore>.Instance.isTurnOnFaceCore){
				for (int i = 0; i < clonners.Length; i++)
				{
					SkinnedMeshRenderer mesh = clonners[i].mesh;
					// Edits sharedMesh, so every renderer using that mesh changes. Triangles and
					// UVs are replaced only when flagged; otherwise the mesh keeps its own.
					mesh.sharedMesh.vertices = SingletonComponent<FaceCore>.Instance.faceData.vertices;

					if (clonners[i].ShouldCloneTriangles) {
						mesh.sharedMesh.triangles = SingletonComponent<FaceCore>.Instance.faceData.triangles;
					}

					if (clonners[i].ShouldCloneUVs) {
						mesh.sharedMesh.uv = SingletonComponent<FaceCore>.Instance.faceData.uvs;
					}
				}
				gameObject.transform.position = SingletonComponent<FaceCore>.Instance.faceData.translation;
				gameObject.transform.rotation = Quaternion.Euler(SingletonComponent<FaceCore>.Instance.faceData.rotation);
			}
		}
	}
}
