/*
 * Runs URL downloads through Unity's WWW class with a cap on how many run at once, parking extra
 * tasks in a first-in first-out queue. The completion callback built for each task either restarts
 * that same task for a retry, or removes it from the running list, starts at most one queued task
 * and then calls the caller's action. Each task polls its download every half second and ends on
 * completion, error or timeout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class DownloadService : SingletonPersistent<DownloadService>
{
	/// <summary>
	/// Checked only when a task is enqueued or finishes, so lowering it at runtime does not stop
	/// downloads already running.
	/// </summary>
	public int NumberOfConcurrentDownloads = 5;
	Queue<DownloadTask> downloadQueue = new Queue<DownloadTask>();
	List<DownloadTask> downloadingTask = new List<DownloadTask>();

	public void EnqueueDownloadTask(string url, Action<DownloadTask> onCompleteAction, float timeOut, float nbRetry) {
		Debug.Log("Download Manager: Enqueue " + url);
		Debug.Log("Download Manager: " + downloadingTask.Count + " running / " + downloadQueue.Count + " waiting");
		
		// The closure captures this call's onCompleteAction and nbRetry, so each task keeps its
		// own retry limit and callback.
		DownloadTask newTask = new DownloadTask(url, delegate(DownloadTask theTask) {
			if (theTask.status == DownloadTask.Status.Succeeded) {
				downloadingTask.Remove(theTask);
				if (downloadQueue.Count > 0 && downloadingTask.Count < NumberOfConcurrentDownloads) {
					DownloadTask nextTask = downloadQueue.Dequeue();
					StartCoroutine(nextTask.BeginDownload());
					downloadingTask.Add(nextTask);
				}
				onCompleteAction(theTask);
				Debug.Log("Download Manager: " + downloadingTask.Count + " running / " + downloadQueue.Count + " waiting");
			} else {
                // nbTry counts attempts including the first; with nbRetry 2, failures at nbTry 1
                // and 2 retry and the third gives FailedContinuously. A retrying task keeps its
                // running slot.
                if (theTask.nbTry < nbRetry + 1)
                {
					StartCoroutine(theTask.BeginDownload());
					Debug.Log("Download Manager: " + "URL Failed - Retrying " + theTask.url);
				} else {
					theTask.status = DownloadTask.Status.FailedContinuously;
					downloadingTask.Remove(theTask);
					if (downloadQueue.Count > 0 && downloadingTask.Count < NumberOfConcurrentDownloads) {
						DownloadTask nextTask = downloadQueue.Dequeue();
						StartCoroutine(nextTask.BeginDownload());
						downloadingTask.Add(nextTask);
					}
					onCompleteAction(theTask);
					Debug.Log("Download Manager: " + "URL Failed Continuously " + theTask.url);
				}
			}
		}, timeOut);
		
		if (downloadingTask.Count < NumberOfConcurrentDownloads) {
			downloadingTask.Add(newTask);
			StartCoroutine(newTask.BeginDownload());
			Debug.Log("Download Manager: " + downloadingTask.Count + " running / " + downloadQueue.Count + " waiting");
		} else {
			downloadQueue.Enqueue(newTask);
			Debug.Log("Download Manager: " + downloadingTask.Count + " running / " + downloadQueue.Count + " waiting");
		}
	}
	
	public class DownloadTask {
		public enum Status : int {
			Pending, Succeeded, TimeOut, Failed, FailedContinuously
		}
		
		public string url;
		public Action<DownloadTask> completeAction;
		public WWW downloader;
		public Status status;
		public int nbTry;
		public float timeOut = 10f;
		
		private Stopwatch stopWatch = new Stopwatch ();
		
		public DownloadTask(string url, Action<DownloadTask> onCompleteAction, float timeOut) {
			this.url = url;
			this.completeAction = onCompleteAction;
			this.timeOut = timeOut;
		}
		
		/// <summary>
		/// Each call counts one attempt and restarts the stopwatch, so the timeout applies per
		/// attempt.
		/// </summary>
		public IEnumerator BeginDownload() {
			nbTry++;
			downloader = new WWW(url);
			Debug.Log("DownloadTask: Begin Download URL " + this.url);
			stopWatch.Reset();
			stopWatch.Start();
			while (!downloader.isDone) {
				yield return new WaitForSeconds(0.5f);
                // Checked only after each half-second wait, so with timeOut 10 a stalled attempt
                // ends after about 10 to 10.5 seconds.
                if (stopWatch.ElapsedMilliseconds > timeOut * 1000)
                {
                    Debug.Log("DownloadTask: Timeout");
					this.status = Status.TimeOut;
					downloader.Dispose();
					downloader = null;
                    stopWatch.Stop ();
					this.completeAction(this);
					yield break;
				}
			}
			stopWatch.Stop ();
			// On success the downloader is kept so the callback can read the result; otherwise it
			// is disposed and cleared first.
			if (downloader != null && string.IsNullOrEmpty(downloader.error)) {
				Debug.Log("DownloadTask: Succeeded");
				this.status = Status.Succeeded;
				this.completeAction(this);
			} else {
				Debug.Log("DownloadTask: Failed");
				this.status = Status.Failed;
				downloader.Dispose();
				downloader = null;
				this.completeAction(this);
			}
		}
	}
}
