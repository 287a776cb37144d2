/*
 * Start stores a fixed timestamp under SON_DOONG and reads it back. CheckDays parses it with
 * invariant culture and hides sonDoong once at least one whole day has passed, showing it
 * otherwise.
 */
using System.Globalization;
using UnityEngine;
using System;

public class CheckDaysSonDoong : MonoBehaviour {

    public GameObject sonDoong;

	// Use this for initialization
	void Start () {
        DataManager.SetString(SaveTag.SON_DOONG, "10/23/2017 0:0:0");

        CheckDays();
    }

    void CheckDays()
    {
        string value = DataManager.GetString(SaveTag.SON_DOONG, string.Empty);
        if (value != string.Empty)
        {
            DateTime now = DateTime.Parse(value, CultureInfo.InvariantCulture);
            TimeSpan sp = DateTime.Now - now;
            // The cast truncates: 0.9 days gives 0 and keeps it shown, while 1.2 gives 1 and hides
            // it.
            int day = (int)sp.TotalDays;
            if (day > 0)
            {
                Debug.Log("het !!!");
                sonDoong.SetActive(false);
            }
            else
            {
                Debug.Log("con !!!");
                sonDoong.SetActive(true);
            }
        }
    }
}
