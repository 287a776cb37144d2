using System.Collections.Generic;
using Firebase.RemoteConfig;
using UnityEngine;

/// <summary>
/// The filter screen's A/B test, picked by the remote config value "filter_ab_case" (0, the
/// default, runs no test). Case 4 points at the first filter row and blocks other taps; case 5
/// only blocks other taps. Picking a filter ends the test.
/// </summary>
public class FireBaseRemoteConfig : MonoBehaviour
{
    private const string KEY_FILTER_AB_CASE = "filter_ab_case";

    public static FireBaseRemoteConfig instant;

    public GameObject locktapPanel_obj;
    public GameObject pointer_obj;

    private void Awake()
    {
        instant = this;
        FirebaseRemoteConfig.SetDefaults(new Dictionary<string, object> { { KEY_FILTER_AB_CASE, 0 } });
    }

    private void OnDestroy()
    {
        if (instant == this)
        {
            instant = null;
        }
    }

    private long TestCase
    {
        get { return FirebaseRemoteConfig.GetValue(KEY_FILTER_AB_CASE).LongValue; }
    }

    public void CallTestCase4(Vector3 position)
    {
        if (TestCase == 4)
        {
            pointer_obj.transform.position = position;
            pointer_obj.SetActive(true);
            locktapPanel_obj.SetActive(true);
        }
    }

    public void CallTestCase5()
    {
        if (TestCase == 5)
        {
            locktapPanel_obj.SetActive(true);
        }
    }

    public void HidePanelFilterAB()
    {
        pointer_obj.SetActive(false);
        locktapPanel_obj.SetActive(false);
    }
}
