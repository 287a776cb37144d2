/*
 * Runs a nose-and-ball game driven by the player's mouth: each fresh mouth opening either serves
 * the ball or swings the nose to the other side. The ball's flight is kept in the animator integer
 * fly_state, where 0 is waiting, 1–3 is left to right and 4–6 is right to left. Trigger callbacks
 * from BallCollisionEvent bounce the ball back and add a point when the nose side matches the
 * flight. While play goes on, a coroutine fires random hazards, and touching the end trigger shows
 * the score screen, saving a new best score through StorageManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FacePrankController : BaseView
{
	/// <summary>
	/// A contact bounces the ball only when this matches the flight: SwingingToLeft returns a ball
	/// flying right to left, and SwingingToRight returns one flying left to right.
	/// </summary>
	enum NoseState
	{
		SwingingToLeft,
		SwingingToRight
	}
	enum GameState
	{
		Preparing,
		Playing,
		Ended
	}
	enum MouthState
	{
		Closed,
		Opening,
		Opened,
		Closing
	}
	/// <summary>
	/// Names for the fly_state values, used here only to print them in logs: Preparing is 0, the
	/// left-to-right levels are 1–3 and the right-to-left levels are 4–6.
	/// </summary>
	enum BallState
	{
		Preparing,
		LeftToRight_lv1,
		LeftToRight_lv2,
		LeftToRight_lv3,
		RightToLeft_lv1,
		RightToLeft_lv2,
		RightToLeft_lv3,
	}
	string ballFlyStateKey = "fly_state";
	public Sprite[] characterSprites;
	public Material faceButtMat;

	[Header("Game Play UI")]
	public GameObject GameplayUIObject;
	public Text currentScoreText;
	public Text tutorialText;
	public Button maskSelectionBtn;
	public Button[] maskChoiceBtn;

	[Header("End Game UI")]
	public GameObject GameoverUIObject;
	public Image characterImage;
	public Text yourScoreText;
	public Text bestScoreText;

	[Header("References")]
	public Animator ballAnimator;
	public Animator faceCamAnimator;
	public Animator faceTexAnimator;
	public SkinnedMeshRenderer faceTexRenderer;
	public BallCollisionEvent ballCollision;
	public GameObject[] hazards;

	public GameObject tutorialVideo;

	public GameObject tutorialHideMask;
	[Header("Sounds")]
	public AudioSource ballBounceLeftSound;
	public AudioSource ballBounceRightSound;
	public AudioSource endGameSound;

	// Status
	MouthState mouthState, lastActiveMouthState;
	GameState gameState;
	NoseState noseState = NoseState.SwingingToRight;
	/// <summary>
	/// Handle to the hazard loop that a serve starts, kept so EndGame can stop it.
	/// </summary>
	Coroutine coHazard;

	// Data
	int currentScore;
	bool showMaskSelection = false;
	/// <summary>
	/// True while the ball sits in the nose trigger after a bounce was handled, so enter and stay
	/// events within one contact bounce it at most once; exit clears it.
	/// </summary>
	bool collided;

    readonly string enableMaskKey = "hideMaskKey";
    readonly string tutorialDoneKey = "tutorialDoneKey";
    readonly string tutorialHideMaskDoneKey = "tutorialHideMaskDoneKey";
	readonly string bestScoreKey = "NoseDanceBestScore";


	#region Best score
	/// <summary>
	/// Each get and set goes straight to StorageManager under bestScoreKey, and a missing entry
	/// reads as 0.
	/// </summary>
	int bestScore
	{
		get
		{
			return StorageManager.LoadInt(bestScoreKey, 0);
		}
		set
		{
			StorageManager.Save(bestScoreKey, value);
		}
	}
	#endregion

	protected override void OnActive()
	{
		base.OnActive();



		// bind events
		maskSelectionBtn.onClick.AddListener(ShowHideMask);
		for (int i = 0; i < maskChoiceBtn.Length; i++)
		{
			// Copies the loop index so each listener keeps its own button number instead of the
			// shared loop variable.
			var index = i;
			maskChoiceBtn[i].onClick.AddListener(delegate { maskButtonClicked(index); });
		}

		// setup face care
		SingletonComponent<FaceCore>.Instance.TurnOnFaceCore(0);
		SingletonComponent<FaceCore>.Instance.ClearFilter();
		SingletonComponent<FaceCore>.Instance.PlayGame();


		VideoLocalManager.Instance.StartVideo(GameType.NoseDance);
	}

	protected override void OnDeactive()
	{
		base.OnDeactive();

		// unbind
		maskSelectionBtn.onClick.RemoveAllListeners();
		for (int i = 0; i < maskChoiceBtn.Length; i++)
		{
			maskChoiceBtn[i].onClick.RemoveAllListeners();
		}

		// clear face care
		SingletonComponent<FaceCore>.Instance.TurnOffFaceCore();
		SingletonComponent<FaceCore>.Instance.StopGame();

		VideoLocalManager.Instance.StopVideo();
	}
	/// <summary>
	/// Restores the saved mask visibility, which defaults to shown, then skips the tutorial only
	/// once ButtonGotIt has saved tutorialDoneKey.
	/// </summary>
	protected override void OnInit()
	{
		base.OnInit();

		Debug.Log("NoseDanceChallenge: v1.0");
		gameState = GameState.Preparing;

		endGameSound.enabled = false;

		faceTexRenderer.enabled = StorageManager.LoadBool(enableMaskKey, true);
		if (StorageManager.LoadBool(tutorialDoneKey, false))
		{
			StartTheGame();
		}
		else
		{
			ShowTutorial();
		}

	}

	/// <summary>
	/// Puts the ball back to fly_state 0 so the next mouth opening serves, adds the ball listeners
	/// and picks a random mask; each call to SetupBallEvents adds another set of listeners.
	/// </summary>
	void StartTheGame()
	{
		GameplayUIObject.SetActive(true);
		GameoverUIObject.SetActive(false);
		tutorialVideo.SetActive(false);
        tutorialHideMask.SetActive(false);
		
		currentScoreText.text = currentScore.ToString();
		ballAnimator.SetInteger(ballFlyStateKey, 0);
		ballAnimator.SetTrigger("prepare_the_ball");

		SetupBallEvents();

		var faceIndex = UnityEngine.Random.Range(0, characterSprites.Length);
		SetFaceMask(faceIndex);
	}

	/// <summary>
	/// Sets both the end-screen picture and the shared face material's texture, so index must fall
	/// within characterSprites.
	/// </summary>
	void SetFaceMask(int index)
	{
		characterImage.sprite = characterSprites[index];
		faceButtMat.SetTexture("_MainTex", characterSprites[index].texture);
	}

	/// <summary>
	/// Opening the menu moves button k (counting from 1) down by 150·k units from where it is now,
	/// so the third button moves 450; closing sends every button to the toggle button's Y. Both
	/// take 0.125 s.
	/// </summary>
	void ShowHideMask()
	{
		showMaskSelection = !showMaskSelection;
		if (showMaskSelection)
		{
			var _distanceBetweenY = -150f;
			var _duration = 0.125f;
			for (int index = 1; index <= maskChoiceBtn.Length; index++)
			{
				var child = maskChoiceBtn[index - 1].GetComponent<RectTransform>();
				child.DOAnchorPosY(_distanceBetweenY * index, _duration).SetRelative(true);
			}
		}
		else
		{
			var _buttonToggle = maskSelectionBtn.GetComponent<RectTransform>();
			var _duration = 0.125f;
			for (int index = 0; index < maskChoiceBtn.Length; index++)
			{
				var child = maskChoiceBtn[index].GetComponent<RectTransform>();
				child.DOAnchorPosY(_buttonToggle.anchoredPosition.y, _duration);
			}
		}
	}

	/// <summary>
	/// Applies the chosen mask, then toggles the menu, which closes it when it was open.
	/// </summary>
	void maskButtonClicked(int index)
	{
		SetFaceMask(index);
		ShowHideMask();
	}

	void ShowTutorial()
	{
		GameplayUIObject.SetActive(false);
		GameoverUIObject.SetActive(false);
		tutorialVideo.SetActive(true);
	}

	/// <summary>
	/// Enter and stay both handle nose contacts, so a contact that is already under way when play
	/// starts still bounces the ball. Setting Ended before the delayed EndGame keeps later stay
	/// events from starting a second one.
	/// </summary>
	void SetupBallEvents()
	{
		ballCollision.onTriggerEnter.AddListener(delegate (Collider collidedObj) {
			Debug.Log("onTriggerEnter " + collidedObj.tag);
			if (gameState == GameState.Playing)
			{				
				if(collidedObj.CompareTag("NoseDanceNose"))
				{
					if(!collided)
					{
						HandleBallTrigger();
						collided = true;
					}
				}
				else if(collidedObj.CompareTag("NoseDanceEndGameTrigger"))
				{
					Debug.Log("Game has Ended");
					gameState = GameState.Ended;
					StartCoroutine(EndGameAfter(0.5f));
				}
			}
		});

		ballCollision.onTriggerStay.AddListener(delegate (Collider collidedObj) {			
			if (gameState == GameState.Playing)
			{				
				if(collidedObj.CompareTag("NoseDanceNose"))
				{
					if(!collided)
					{
						HandleBallTrigger();
						collided = true;
					}
				}
				else if(collidedObj.CompareTag("NoseDanceEndGameTrigger"))
				{
					Debug.Log("Game has Ended");
					gameState = GameState.Ended;
					StartCoroutine(EndGameAfter(0.5f));
				}
			}
		});

		// On leaving the nose, a contact that was never handled still gets one bounce attempt, and
		// then collided resets so the next contact counts.
		ballCollision.onTriggerExit.AddListener(delegate (Collider collidedObj)
			{
				if (gameState == GameState.Playing)
				{
					if(collidedObj.CompareTag("NoseDanceNose"))				
					{
						if(!collided)
						{
							HandleBallTrigger();
						}
						collided = false;
					}
				}
			});
	}

	/// <summary>
	/// fly_state 0 is the waiting ball, so it counts as neither direction.
	/// </summary>
	bool IsBallMovingFromLeftToRight()
	{
		return ballAnimator.GetInteger(ballFlyStateKey) <= 3 && ballAnimator.GetInteger(ballFlyStateKey) > 0;
	}

	bool IsBallMovingFromRightToLeft()
	{
		return ballAnimator.GetInteger(ballFlyStateKey) >= 4;
	}

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so this picks 1, 2 or 3; a serve passes
	/// isServing and scores nothing.
	/// </summary>
	void BounceBallFromLeftToRight(bool isServing = false)
	{
		if (gameState == GameState.Playing)
		{
			ballBounceLeftSound.enabled = true;
			ballBounceRightSound.enabled = false;
			ballAnimator.SetInteger(ballFlyStateKey, UnityEngine.Random.Range(1, 4));
			if ( !isServing )
			{
				currentScore++;
				currentScoreText.text = currentScore.ToString();
			}
		}
	}

	/// <summary>
	/// Picks 4, 5 or 6 and adds a point; the bounce sound is chosen by enabling one AudioSource and
	/// disabling the other.
	/// </summary>
	void BounceBallFromRightToLeft()
	{
		if (gameState == GameState.Playing)
		{
			ballBounceLeftSound.enabled = false;
			ballBounceRightSound.enabled = true;
			ballAnimator.SetInteger(ballFlyStateKey, UnityEngine.Random.Range(4, 7));
			currentScore++;
			currentScoreText.text = currentScore.ToString();
		}
	}

	/// <summary>
	/// A contact that fits neither nose-and-flight pairing changes nothing here, but the caller
	/// still sets collided.
	/// </summary>
	void HandleBallTrigger()
	{
		Debug.Log("HandleBallTrigger " + noseState +" - "+ (BallState)ballAnimator.GetInteger(ballFlyStateKey));
		// handle ball bounce
		if (noseState == NoseState.SwingingToLeft && IsBallMovingFromRightToLeft())
		{
			BounceBallFromLeftToRight();
		}
		else if (noseState == NoseState.SwingingToRight && IsBallMovingFromLeftToRight())
		{
			BounceBallFromRightToLeft();
		}

		currentScoreText.text = currentScore.ToString();
	}

	/// <summary>
	/// Treats a first action unit value above 0.475 as an open mouth.
	/// </summary>
	bool IsMouthOpenDetected()
	{
		return SingletonComponent<FaceCore>.Instance.faceData.actionUnits[0] > 0.475f;
	}

	/// <summary>
	/// Debounces the mouth: going from Closed through Opening to Opened needs two detected frames,
	/// and one missed frame sends Opening to Closing. lastActiveMouthState holds only settled
	/// Closed or Opened, so HandleOpenMouth runs in the single frame that reaches Opened while the
	/// last settled state is Closed. The next frame records Opened, which stops repeats.
	/// </summary>
	void Update()
	{
		switch (mouthState)
		{
			case MouthState.Closed:
				lastActiveMouthState = MouthState.Closed;
				if (IsMouthOpenDetected())
				{
					mouthState = MouthState.Opening;
				}
				break;

			case MouthState.Opening:
				if (IsMouthOpenDetected())
				{
					mouthState = MouthState.Opened;
				}
				else
				{
					mouthState = MouthState.Closing;
				}
				break;

			case MouthState.Opened:
				lastActiveMouthState = MouthState.Opened;
				if (IsMouthOpenDetected())
				{
				}
				else
				{
					mouthState = MouthState.Closing;
				}
				break;

			case MouthState.Closing:
				if (IsMouthOpenDetected())
				{
					mouthState = MouthState.Opening;
				}
				else
				{
					mouthState = MouthState.Closed;
				}
				break;
		}
		if (lastActiveMouthState == MouthState.Closed)
		{
			if(mouthState == MouthState.Opened)
			{
				HandleOpenMouth();
			}
		}
	}

	/// <summary>
	/// Ignored while either tutorial panel is showing, so tutorial mouth movements neither serve
	/// nor swing.
	/// </summary>
	public void HandleOpenMouth()
	{
		if( tutorialVideo.activeSelf || tutorialHideMask.activeSelf )
			return;
		Debug.Log("HandleOpenMouth "+ (BallState)ballAnimator.GetInteger(ballFlyStateKey) );
		if (ballAnimator.GetInteger(ballFlyStateKey) == 0)
		{
			ServeTheBall();
		}
		else
		{
			SwingTheNose();
		}
	}

	/// <summary>
	/// gameState must become Playing before the bounce call, because the bounce does nothing
	/// otherwise; hazards start one second after the serve.
	/// </summary>
	public void ServeTheBall()
	{
		Debug.Log("ServeTheBall");
		currentScore = 0;
		collided = false;
		tutorialText.gameObject.SetActive(false);
		gameState = GameState.Playing;
		noseState = NoseState.SwingingToLeft;
		BounceBallFromLeftToRight(true);
		coHazard = StartCoroutine( ScheduleHazardAfter(1f));
	}
	IEnumerator ServeTheBallAfter(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		ServeTheBall();
	}

	/// <summary>
	/// Each hazard needs an Animator with a show trigger and an AudioSource; an empty array logs an
	/// error and plays nothing.
	/// </summary>
	void PlayRandomHazard()
	{
		if(hazards.Length == 0)
		{
			Debug.LogError("FacePrankController: Hazards not Setup Yet!" );
			return;
		}
		var chosenIndex = UnityEngine.Random.Range(0 , hazards.Length );
		hazards[chosenIndex].GetComponent<Animator>().SetTrigger("show");
		hazards[chosenIndex].GetComponent<AudioSource>().Play();
		Debug.Log("Play Hazard ["+ chosenIndex + "]");
	}

	IEnumerator PlayRandomHazardAfter( float seconds )
	{
		yield return new WaitForSeconds(seconds);
		PlayRandomHazard();
	}
	/// <summary>
	/// After the first delay, each round waits 5 to 18 seconds and then plays one hazard; gameState
	/// is checked only between rounds.
	/// </summary>
	IEnumerator ScheduleHazardAfter( float seconds )
	{
		yield return new WaitForSeconds(seconds);
		while(gameState == GameState.Playing)
		{			
			var waitTime = UnityEngine.Random.Range( 5f , 18f );
			yield return StartCoroutine( PlayRandomHazardAfter( waitTime ));
		}
	}

	/// <summary>
	/// Saves the score as the new best only when it beats the stored one, so 12 replaces 9 but 9
	/// leaves 12 in place.
	/// </summary>
	void EndGame()
	{
		if(coHazard != null)
		{
			StopCoroutine(coHazard);
		}

		endGameSound.enabled = true;

		yourScoreText.text = currentScore.ToString();
		if (currentScore > bestScore)
        {
			bestScore = currentScore;
		}
		bestScoreText.text = bestScore.ToString();

		GameplayUIObject.SetActive(false);
		GameoverUIObject.SetActive(true);
		
		VideoLocalManager.Instance.StopVideo();
	}
	IEnumerator EndGameAfter( float seconds )
	{
		yield return new WaitForSeconds(seconds);
		EndGame();
	}

	/// <summary>
	/// Fires the same trigger on the camera and texture animators so that they swing together, then
	/// flips noseState for the next bounce check.
	/// </summary>
	public void SwingTheNose()
	{
		Debug.Log("Swing the Nose");
		if (noseState == NoseState.SwingingToRight)
		{
			faceCamAnimator.SetTrigger("swing_left");
			faceTexAnimator.SetTrigger("swing_left");
			noseState = NoseState.SwingingToLeft;
		}
		else if (noseState == NoseState.SwingingToLeft)
		{
			faceCamAnimator.SetTrigger("swing_right");
			faceTexAnimator.SetTrigger("swing_right");
			noseState = NoseState.SwingingToRight;
		}
	}

	/// <summary>
	/// Saving tutorialDoneKey makes later OnInit calls start the game directly.
	/// </summary>
	public void ButtonGotIt()
	{
		tutorialVideo.SetActive(false);

        StorageManager.Save(tutorialDoneKey, true);
		StartTheGame();
	}

    public void ButtonGotItHideMask()
    {
		tutorialHideMask.SetActive(false);

        StorageManager.Save(tutorialHideMaskDoneKey, true);
    }
	/// <summary>
	/// Shows the hide-mask tutorial until ButtonGotItHideMask saves its flag, then flips the mask
	/// and stores the new visibility for OnInit.
	/// </summary>
	public void ToggleMaskButton()
	{
		if( ! StorageManager.LoadBool(tutorialHideMaskDoneKey, false) )
            tutorialHideMask.SetActive(true);
		faceTexRenderer.enabled = !faceTexRenderer.enabled;

        StorageManager.Save(enableMaskKey, faceTexRenderer.enabled);
	}

	/// <summary>
	/// Restarts by reloading the NoseDance scene instead of resetting fields in place.
	/// </summary>
	public void PlayAgainbutton()
	{
		SceneLoader.LoadInstantly("NoseDance");
	}
	public void WatchRecordButton()
	{
		VideoLocalManager.Instance.CallShowPopup();
	}
	public void ExitButton()
	{
		Controller.Instance.GotoHomeScene();
	}
}
