/*
 * Waits until FaceCore reports it is initialized, turns it on with 0, waits half a second, then
 * moves to the home scene.
 */
using System.Collections;
using UnityEngine;

public class InitFaceCoreView : BaseView {

	protected override void OnInit () {
		this.StartCoroutine (this.IE_WaitFaceCoreInit ());
	}

	private IEnumerator IE_WaitFaceCoreInit () {
		yield return new WaitUntil (() => SingletonComponent<FaceCore>.Instance.IsInitialized);
		SingletonComponent<FaceCore>.Instance.TurnOnFaceCore (0f);
		yield return new WaitForSeconds (0.5f);
		Controller.Instance.GotoHomeScene ();
	}
}
