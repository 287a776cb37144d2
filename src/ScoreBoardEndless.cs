/*
 * Requests a score board from GameSparks for the given score and rebuilds the rows under this
 * object. On success every existing child is destroyed, and one copy of scorePanel is created per
 * returned entry, ranked from 1 in list order.
 */
using System.Collections;
using System.Collections.Generic;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using UnityEngine;

public class ScoreBoardEndless : SingletonMono<ScoreBoardEndless> {

    public GameObject scorePanel;

    // Use GS to Get data
    public void GetDataScore(int _score)
    {
        LogEventRequest_GetScoreBoardEndless rq = new LogEventRequest_GetScoreBoardEndless();
        rq.Set_score(_score);

        if (FaceDanceManager.isEndless)
        {
            // isEndless is set only in endless mode; otherwise the request leaves it unset.
            rq.Set_isEndless(1);
        }

        rq.Send((LogEventResponse res) =>
        {
            if (res.HasErrors == true)
            {
                // On error only the error JSON is logged, and the existing rows stay.
                Debug.LogError(res.Errors.JSON);
            }
            else
            {
                foreach (Transform child in gameObject.transform)
                {
                    Destroy(child.gameObject);
                }

                List<GSData> list = res.ScriptData.GetGSDataList("ScoreEndless");
                for (int i = 0; i < list.Count; i++)
                {
                    IDictionary<string, object> dataJson = (IDictionary<string, object>)GameSparks.Core.GSJson.From(list[i].JSON);
                    GameObject _scorePanel = Instantiate(scorePanel);
                    _scorePanel.SetActive(true);
                    _scorePanel.transform.SetParent(this.gameObject.transform);
                    _scorePanel.transform.localPosition = Vector3.zero;
                    _scorePanel.transform.localScale = Vector3.one;

                    // The same flag picks which field is shown as the score: scoreEndless in
                    // endless mode, scoreSingle otherwise.
                    if (FaceDanceManager.isEndless)
                    {
                        _scorePanel.GetComponent<ScorePanel>().Active(i + 1, dataJson["id"].ToString(), dataJson["displayName"].ToString(), dataJson["scoreEndless"].ToString());
                    }
                    else
                    {
                        _scorePanel.GetComponent<ScorePanel>().Active(i + 1, dataJson["id"].ToString(), dataJson["displayName"].ToString(), dataJson["scoreSingle"].ToString());
                    }
                }
            }
        });
    }
}
