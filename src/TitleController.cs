/*
 * Runs the title screen's intro and then its menu. Start hides the menu and zeroes the fade
 * image's alpha, and after one second WaitAndEnable sets groundType to STAR. Update then steps
 * frame by frame through STAR, ENEMY, EARTH and TITLE. Each phase changes the shared alphaRate and
 * swaps which grounds entry sits at position. TITLE ends in NONE and starts WaitForStart, which
 * shows the menu buttons; overTitle skips straight to that end state. The button handlers open the
 * record canvas, load scenes or quit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TitleController : MonoBehaviour {
	public SavePlayerDate save;
	/// <summary>
	/// Slot for the ground that is showing; swapped-out grounds are parked at positionEnd, 999
	/// units further along z.
	/// </summary>
	private Vector3 position = new Vector3 (0, 1, 0);
	private Vector3 positionEnd = new Vector3 (0, 1, 999);

	public enum GROUND_TYPE
	{ NONE, STAR, ENEMY,EARTH,TITLE,NUM}
	public Button quitText;
	public Button startText;
	public Text titleText;
	public Text authorText;
	public Image fadeIn;
	public GameObject[] grounds;
	public Text[] Messages;
	public Canvas CanvasRecordTitle;
	public Button exitText;
	public Button playText;
	public Button recordText;
	private AsyncOperation mAsyn;
	public Canvas loadTip;
	public Canvas Menu;
	public Text mTip;
	/// <summary>
	/// Eleven tips, matching Random.Range(0, 11), whose integer upper bound is exclusive, so index
	/// runs 0 to 10.
	/// </summary>
	private string[] mTips = { "勇士，消灭入侵者", "勇士，保持安全距离", "勇士，注意闪躲", "勇士，眼观八方", "勇士，小心流弹", "勇士，不要怼大块头", "勇士，小心激光", "勇士，小心彗星", "勇士，享受战斗吧", "勇士，生命在于运动", "勇士，荣耀与你同在", };
	/// <summary>
	/// One alpha shared by every fade, so each phase starts from wherever the last one stopped.
	/// </summary>
	private float alphaRate = 0f;
	public Color textureColor;
	public Color messageColor;
	public GROUND_TYPE groundType = GROUND_TYPE.NONE;
	public Button isquitRecord;
	/// <summary>
	/// Set by overTitle so Update stops driving the intro.
	/// </summary>
	private bool ispressOver = false;

	// Use this for initialization
	void Start ()
	{
		CanvasRecordTitle.enabled = false;
		startText.gameObject.SetActive (false);
		quitText.gameObject.SetActive (false);
		titleText.gameObject.SetActive (false);
		authorText.gameObject.SetActive (false);
		recordText.gameObject.SetActive (false);
		Messages [1].gameObject.SetActive (false);
		Messages [2].gameObject.SetActive (false);
		quitText.enabled = false;
		startText.enabled = false;
		recordText.enabled = false;
		textureColor = fadeIn.color;
		messageColor = Messages [0].color;
		textureColor.a = alphaRate;
		fadeIn.color = textureColor;
		Messages [0].color = messageColor;
		StartCoroutine (WaitAndEnable (1));
	}

	private IEnumerator LoadSceneAsync (string levelName)
	{
		int currentProgress = 0;
		int targetProgress = 0;
		// One tip is chosen per load and kept for the whole progress display.
		int index = Random.Range (0, 11);
		mAsyn = Application.LoadLevelAsync (levelName);
		// With activation held back, Unity's progress stops at 0.9, so the loop below can end
		// while the scene waits.
		mAsyn.allowSceneActivation = false;
		while (mAsyn.progress < 0.9f) {
			targetProgress = (int)(mAsyn.progress * 100);
			mTip.gameObject.SetActive (true);
			// The shown percent climbs at most one point per frame toward the real progress, so it
			// counts up smoothly instead of jumping.
			while (currentProgress < targetProgress) {
				currentProgress++;
				mTip.text = mTips [index] + "  (" + currentProgress + "%)";
				yield return new WaitForEndOfFrame ();
			}
			yield return new WaitForEndOfFrame ();
		}
		
   
		// Once loading reaches 0.9 the counter is run on to 100 before the scene is allowed to
		// activate.
		targetProgress = 100;
		while (currentProgress < targetProgress) {
			currentProgress++;
			mTip.text = mTips [index] + "  (" + currentProgress + "%)";
			yield return new WaitForEndOfFrame ();	
		}

		mAsyn.allowSceneActivation = true;
	}

	public void PressStart ()
	{
		// Turns off the other buttons so they cannot be pressed during the fade.
		quitText.enabled = false;
		recordText.enabled = false;
		StartCoroutine (load ());
	}

	private IEnumerator load ()
	{
		// The intro and overTitle hide the fade image, so it is shown again for the fade.
		fadeIn.gameObject.SetActive (true);
		// Each frame adds 0.05. Starting from 0, the fade reaches 0.9 after about 18 frames, and
		// then the Load scene opens.
		while (alphaRate < 0.9) {
			alphaRate += 0.05f;
			textureColor.a = alphaRate;
			fadeIn.color = textureColor;
			yield return new WaitForEndOfFrame ();
		}

		Application.LoadLevel ("Load");
	}

	public void PressQuit ()
	{
		startText.enabled = false;
		recordText.enabled = false;
		Application.Quit ();
	}

	public void PressRecord ()
	{
		CanvasRecordTitle.enabled = true;
		CanvasRecordTitle.gameObject.SetActive (true);
		quitText.gameObject.SetActive (false);
		save.DrawRecord ();
		startText.gameObject.SetActive (false);
		titleText.gameObject.SetActive (false);
		authorText.gameObject.SetActive (false);
		recordText.gameObject.SetActive (false);
	}

	public void PressPlay ()
	{
		exitText.enabled = false;		
		Application.LoadLevel ("Start");
	}

	public void PressExit ()
	{
		playText.enabled = false;	
		Application.Quit ();
	}

	public void quitRecord ()
	{
		CanvasRecordTitle.enabled = false;
		CanvasRecordTitle.gameObject.SetActive (false);
		quitText.gameObject.SetActive (true);
		titleText.gameObject.SetActive (true);
		authorText.gameObject.SetActive (true);
		recordText.gameObject.SetActive (true);
		startText.gameObject.SetActive (true);
	}

	IEnumerator WaitAndEnable (float time)	
	{
		// groundType stays NONE until then, and Update has no case for NONE, so nothing fades
		// during this delay.
		yield return new WaitForSeconds (time);
		groundType = GROUND_TYPE.STAR;
	}
	private IEnumerator WaitForStart(){
		fadeIn.gameObject.SetActive (false);
		Messages [2].gameObject.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		startText.gameObject.SetActive (true);
		quitText.gameObject.SetActive (true);
		titleText.gameObject.SetActive (true);
		authorText.gameObject.SetActive (true);
		recordText.gameObject.SetActive (true);
		quitText.enabled = true;
		startText.enabled = true;
		recordText.enabled = true;
	}
	// Update is called once per frame
	void Update ()
	{
		if (!ispressOver) {
			switch (groundType) {

			case GROUND_TYPE.STAR:
				// Adds 0.01 per frame, so 0 to 0.9 takes about 90 frames while Messages[0] fades
				// out inversely.
				if (alphaRate < 0.9) {
					alphaRate += 0.01f;
					textureColor.a = alphaRate;
					messageColor.a = 1f - alphaRate;
					fadeIn.color = textureColor;
					Messages [0].color = messageColor;
				} else {
					grounds [1].transform.position = position;
					grounds [0].transform.position = positionEnd;
					Messages [0].gameObject.SetActive (false);
					Messages [1].gameObject.SetActive (true);
					messageColor = Messages [1].color;
					// Messages[1] starts invisible so the ENEMY phase can fade it in as alphaRate
					// falls.
					messageColor.a = 0f;
					Messages [1].color = messageColor;
					groundType = GROUND_TYPE.ENEMY;
				}
				break;
			case GROUND_TYPE.ENEMY:
				// Takes 0.002 per frame, so 0.9 to 0.7 takes about 100 frames, and Messages[1]
				// rises to about 0.3 alpha.
				if (alphaRate > 0.7) {
					alphaRate -= 0.002f;
					textureColor.a = alphaRate;
					messageColor.a = 1f - alphaRate;
					fadeIn.color = textureColor;
					Messages [1].color = messageColor;
				} else {
					groundType = GROUND_TYPE.EARTH;
				}
				break;
			case GROUND_TYPE.EARTH:
				// Adds 0.005 per frame up to 1, which fades Messages[1] back out.
				if (alphaRate < 1) {
					alphaRate += 0.005f;
					textureColor.a = alphaRate;
					messageColor.a = 1f - alphaRate;
					fadeIn.color = textureColor;
					Messages [1].color = messageColor;
				} else {
					Messages [1].gameObject.SetActive (false);
					Messages [2].gameObject.SetActive (true);
					messageColor = Messages [2].color;
					// Messages[2] takes the current alpha of about 1, so it fades out together
					// with the image in TITLE.
					messageColor.a = alphaRate;
					Messages [2].color = messageColor;
					grounds [2].transform.position = position;
					grounds [1].transform.position = positionEnd;
					groundType = GROUND_TYPE.TITLE;
				}
				break;
			case GROUND_TYPE.TITLE:
				if (alphaRate > 0) {
					alphaRate -= 0.01f;
					textureColor.a = alphaRate;
					messageColor.a = alphaRate;
					fadeIn.color = textureColor;
					Messages [2].color = messageColor;
				} else {
					// Moving to NONE stops this case from starting WaitForStart again on later
					// frames.
					groundType = GROUND_TYPE.NONE;
					StartCoroutine (WaitForStart ());
				}
				break;
			}
		}
	}

	public void overTitle(){
		ispressOver = true;
		// The skip leaves things as a finished intro would: alpha 0, grounds[2] at position, and
		// the messages and fade image hidden.
		alphaRate = 0;
		textureColor.a = alphaRate;
		messageColor.a = alphaRate;
		grounds [2].transform.position = position;
		grounds [1].transform.position = positionEnd;
		grounds [0].transform.position = positionEnd;
		Messages [0].gameObject.SetActive (false);
		Messages [1].gameObject.SetActive (false);
		Messages [2].gameObject.SetActive (false);
		fadeIn.gameObject.SetActive (false);
		startText.gameObject.SetActive (true);
		quitText.gameObject.SetActive (true);
		titleText.gameObject.SetActive (true);
		authorText.gameObject.SetActive (true);
		recordText.gameObject.SetActive (true);
		quitText.enabled = true;
		startText.enabled = true;
		recordText.enabled = true;
	}
}
