/*
 * Draws a player's turn countdown as a fill that grows vertically from empty to full. A line and
 * bubble particles ride its top edge, and several glow animators run alongside it. animateTurn
 * sets the fill's starting scale from the elapsed fraction and tweens it to full over the
 * remaining time. Each frame, Update counts elapsed time, moves the line and particles with the
 * fill, switches the fill colour past three quarters and, for the main player, starts the alert
 * sound. Reaching full scale calls killAnim, which stops the tween, empties the fill and hides the
 * effects. Start hides everything, so nothing shows until animateTurn runs.
 */
using UnityEngine;
using DG.Tweening;

public class TurnTimer : MonoBehaviour {

	// Components
	[SerializeField] private GameObject topAnimLine;
	[SerializeField] private GameObject colorFill;
	[SerializeField] private GameObject glowLine;
	[SerializeField] private GameObject glowStar;
	[SerializeField] private GameObject glowAnim;
	[SerializeField] private GameObject glowWaveAnim;
	[SerializeField] private GameObject bubbleParticles;
	[SerializeField] private GameObject maskImg;
	[SerializeField] private Animator colorFillAnimator;
	[SerializeField] private Animator glowLineAnimator;
	[SerializeField] private Animator playerProfileGlow;
	[SerializeField] private Animator glowWaveAnimAnimator;
	[SerializeField] private Animator glowStarAnimators;
	[SerializeField] private Animator bubbleParticlesAnimator;

	/// <summary>
	/// Set to 153 in initialize. initialize and killAnim lower the particles by this amount, and
	/// Update places them relative to it.
	/// </summary>
	private float bubbleParticlesHeight = 0f;
	private float heightOffset;
	/// <summary>
	/// Unscaled fill height, read from the RectTransform in animateTurn and used by Update to
	/// locate the fill's top edge.
	/// </summary>
	private float colorFillHeight;
	/// <summary>
	/// Seconds since animateTurn. animateTurn and killAnim reset it, and every frame without
	/// animation also resets it.
	/// </summary>
	private float timeDone = 0f;
	
	private bool alertSoundStarted = false;

	private bool isAnimating = false;
	private bool isMainPlayer = false;
	#region Monobehaviour methods
	[SerializeField] private float width = 117f;
	[SerializeField] private float height = 153f;
	[SerializeField] private Vector3 position = new Vector3 (10f, 5f, 0f);
	private readonly string CLASSNAME = "TurnTimer";

	private void Start () {
		initialize ();
	}
	
	private void initialize()
	{
		// headsUp may call this .. so adding a null check

		// controlling the timer height to 0
		if (colorFill != null && colorFill.transform != null) {
			Vector3 newScale = new Vector3 (colorFill.transform.localScale.x, 0, colorFill.transform.localScale.z);
			colorFill.transform.localScale = newScale;
		}
		// Lowers the particles by 153 units from where they were placed.
		bubbleParticlesHeight = 153f;
		bubbleParticles.transform.localPosition = new Vector3 ((bubbleParticles.transform.localPosition.x)
			, bubbleParticles.transform.localPosition.y - bubbleParticlesHeight, bubbleParticles.transform.localPosition.z);
		
		maskImg.SetActive (false);
		colorFill.SetActive(false);
		topAnimLine.SetActive (false);

		glowAnim.SetActive(false);
		glowWaveAnim.SetActive(false);
		
		bubbleParticles.SetActive(false);
	}
	
	/// <summary>
	/// Every seat except the local player's is shrunk to 90% and nudged 7 right and 8 up. Calling
	/// this twice for the same seat applies the nudge twice.
	/// </summary>
	public void setScale(int seatId)
	{
		if(seatId != GamePlayConstants.MY_SEAT_POS)
		{

			gameObject.transform.localScale = new Vector3(0.9f , 0.9f, 1);
			float xpos = gameObject.transform.localPosition.x +7;
			float ypos = gameObject.transform.localPosition.y +8f;
			float zpos = gameObject.transform.localPosition.z;
			gameObject.transform.localPosition = new Vector3(xpos,ypos,zpos);
		}
	}

	public float getTimeDone()
	{
		return timeDone;
	}

	void Update () {
		if (isAnimating) {
			timeDone += Time.deltaTime;
						
			 // Top edge = fill y + height × current y scale − 5, clamped at 0. For example, fill y
			 // 0, height 150 and scale 0.5 give 70.
			 float heightToMove = colorFill.transform.localPosition.y + (colorFillHeight - heightOffset) * colorFill.transform.localScale.y - 5;
             if (heightToMove < 0)
                heightToMove = 0;

       	 	topAnimLine.transform.localPosition = new Vector3 (topAnimLine.transform.localPosition.x, heightToMove, topAnimLine.transform.localPosition.z);
						// Keeps the particles 93 units (153 − 60) below the line.
						bubbleParticles.transform.localPosition = new Vector3 (bubbleParticles.transform.localPosition.x, 
			                           topAnimLine.transform.localPosition.y - bubbleParticlesHeight + 60
			                           , bubbleParticles.transform.localPosition.z);

			// Above 75% full, blueRed is triggered on every such frame. The alert starts once per
			// turn, and only for the main player, guarded by alertSoundStarted.
			if(colorFill.transform.localScale.y > 0.75) {
						if (colorFillAnimator.gameObject.activeSelf) colorFillAnimator.SetTrigger ("blueRed");
			
			if (!alertSoundStarted && isMainPlayer) {
					playAlertSound(true);
				}
				
			}
			
			// Full scale means time is up: the effects are cleared and the alert is stopped.
			if ( colorFill.transform.localScale.y >= 1f) {
				killAnim();
				playAlertSound (false);
			}


		
			} else {
				timeDone = 0;
			}
	}

	/// <summary>
	/// Channel 1 is used for both play and stop. The flag records the request even when no
	/// AudioPlayer exists.
	/// </summary>
	public void playAlertSound(bool playSound) {
		if (AudioPlayer.instance != null) {
			if (playSound) {
					AudioPlayer.instance.playSound (AudioPlayer.instance.TIMER_ALERT,1);
			} else {
				AudioPlayer.instance.stopSound (1);
			}
		}
		
		alertSoundStarted = playSound;
	}

	public void animateTurn(float timeLeft, float totalTime=0f, bool isMainPlayer=false)
	{
		this.isMainPlayer = isMainPlayer;
		alertSoundStarted = false;

		timeDone = 0;
		// A totalTime under 1, including the default 0, is taken as equal to timeLeft, so the fill
		// starts empty.
		if (totalTime < 1) {
            totalTime = timeLeft;
        }
        isAnimating = true;
        if (maskImg != null)
        {
            maskImg.SetActive(true);
        }
       
        if (colorFill != null)
        {

            // Elapsed fraction. For example, 20 total and 15 left give 0.25. NaN from 0/0, or any
            // value outside 0..1, starts the fill at 0.
            float nextScaleY = (totalTime - timeLeft) / totalTime;
            if (float.IsNaN (nextScaleY) || nextScaleY < 0 || nextScaleY > 1) {
                    nextScaleY = 0;
            }
            // A zero-duration tween sets the starting scale. The tween below then fills to 1 over
            // timeLeft seconds, and Update calls killAnim when it gets there.
            colorFill.transform.DOScaleY(nextScaleY, 0f);
            colorFill.SetActive(true);

        		RectTransform rt = (RectTransform)colorFill.transform;
	            colorFillHeight = rt.rect.height;

	            colorFill.transform.DOScaleY(1f, timeLeft);
            
        }

        if (bubbleParticles != null) {
        		bubbleParticles.SetActive (true);
        }

        if (bubbleParticlesAnimator != null) {
        		bubbleParticlesAnimator.SetTrigger("startAnim");
        }
		
		// These animators are triggered only when active in the hierarchy, except
		// glowStarAnimators, which is triggered regardless.
		if (colorFillAnimator.gameObject.activeInHierarchy) colorFillAnimator.SetTrigger ("blueGreen");
		
        if (topAnimLine != null) {
        	topAnimLine.SetActive (true);
        }

		if (glowLineAnimator.gameObject.activeInHierarchy) glowLineAnimator.SetTrigger ("startAnim");
		glowStarAnimators.SetTrigger ("startAnim");
		
		 if (glowAnim != null) { 
			 glowAnim.SetActive (true);
		 }


		 if (playerProfileGlow.gameObject.activeInHierarchy) playerProfileGlow.SetTrigger("startAnim");


        if (glowWaveAnim != null) { 
			 glowWaveAnim.SetActive (true);
		 }
		  
		 if (glowWaveAnimAnimator.gameObject.activeInHierarchy) glowWaveAnimAnimator.SetTrigger("startAnim");
	}
	
	public void killAnim() 
	{
		// While this object is inactive, nothing is reset, so the flags and visuals keep their
		// state.
		if (!this.gameObject.activeSelf) {
			return;
		}
		isMainPlayer = false;
		timeDone = 0;
		isAnimating = false;

        if (colorFill != null)
        {
        		// The running fill tween ends with the turn, so it cannot scale the next turn's fill.
        		DOTween.Kill(colorFill.transform);
        		Vector3 newScale  = new Vector3(colorFill.transform.localScale.x
                , 0
                , colorFill.transform.localScale.z);
            colorFill.transform.localScale = newScale;
            colorFill.SetActive(false);
        }
		
		if (colorFillAnimator.gameObject.activeInHierarchy) colorFillAnimator.SetTrigger("stopAnim");
		if (bubbleParticlesAnimator != null) {
				if (bubbleParticlesAnimator.gameObject.activeSelf) bubbleParticlesAnimator.SetTrigger("stopAnim");
		}

        if (bubbleParticles != null) {
						// Lowers the particles 153 units from wherever Update last left them.
						bubbleParticles.transform.localPosition = new Vector3 (bubbleParticles.transform.localPosition.x, 
																		bubbleParticles.transform.localPosition.y - bubbleParticlesHeight
			                           , bubbleParticles.transform.localPosition.z);
            bubbleParticles.SetActive (false);
		}

		if (glowLineAnimator.gameObject.activeInHierarchy) glowLineAnimator.SetTrigger("stopAnim");

		if (glowStarAnimators.gameObject.activeInHierarchy) glowStarAnimators.SetTrigger("stopAnim");
		
		if (playerProfileGlow.gameObject.activeInHierarchy) playerProfileGlow.SetTrigger("stopAnim");

		if (glowAnim != null) { 
			 glowAnim.SetActive (false);
		 }

		 if (glowWaveAnim != null) { 
			 glowWaveAnim.SetActive (false);
		 }
		  
		if (topAnimLine != null) {
            		// Returns the line to y 0, the empty-fill position, before hiding it.
            		topAnimLine.transform.localPosition = new Vector3 (topAnimLine.transform.localPosition.x, 0f, topAnimLine.transform.localPosition.z);
            		topAnimLine.SetActive (false);
        		}
	}

	private void showLog(string msg)
	{
	}
	#endregion
}
