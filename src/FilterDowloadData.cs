/*
 * A singleton holding state for downloading filter sets: done and failure flags, a target count
 * and a running count, delay timings, the remote set list location, local paths and the parsed set
 * records.
 */
using DG.Tweening;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FilterDowloadData : SingletonMono<FilterDowloadData>
{
	public bool isDoneAll = false;
	public bool isDownloadFailed = false;
	public int TotalFiltersToDownload = 0;
	public int countDowload = 0;
	private float timeDelayDowload = 0f;

	private string urlSetFilter = "https://files.example/filters/Set_Filter.json";

	public string PATH_SET_FILTER;
	public string PATH_ICON_SET_FILTER;
	private float numberTimeDelay = 0.5f;

	public List<ConfigFilterRecord> listSetFilter = new List<ConfigFilterRecord> ();
}
