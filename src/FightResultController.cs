/*
 * Runs the fight's on-screen messages and the end-of-fight sequence, reading and writing shared
 * state on GameController (the static m_score, m_hiscore and gameOver, and the instance's
 * levelType). UpdateDieing shows the cause of death, saves a new high score, picks the result text
 * through UpdateResult and sets playerdie. FixedUpdate then plays a short slow-motion, opens the
 * result canvas and starts expUp. expUp reports experience and any rank-up, then calls
 * gameController.BackMenu. Meanwhile randomTalk shows hints chosen by level type, and the public
 * IEnumerator methods show level and wave banners; callers must run these with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FightResultController : MonoBehaviour
{
	public SavePlayerDate save;
	public Canvas canvasResult;
	public Text levelUp;
	public Text expGet;
	public Slider m_warthbar;
	public Text fightResult;
	public Text fightResult1;
	public Text fightResult2;
	public Text talkTip;
	public Text levelBoard;
	public Image tipsMenu;
	public Image tipsMenu1;

	public GameController gameController;
	/// <summary>
	/// Set by UpdateDieing; while true, FixedUpdate drives Time.timeScale, and it clears the flag
	/// when the slow-motion ends.
	/// </summary>
	private bool playerdie;
	/// <summary>
	/// Fixed-step seconds added up while playerdie is true; nothing in this class resets it to
	/// zero.
	/// </summary>
	private float time;

	void Start ()
	{
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		m_warthbar = m_warthbar.gameObject.GetComponent<Slider>();
		fightResult.gameObject.SetActive(false);
		fightResult1.gameObject.SetActive(false);
		fightResult2.gameObject.SetActive(false);
		talkTip.gameObject.SetActive(false);
		levelBoard.gameObject.SetActive(false);
		tipsMenu.gameObject.SetActive(false);
		tipsMenu1.gameObject.SetActive(false);
		// The result canvas is both disabled and deactivated here, and FixedUpdate turns both back
		// on after the death slow-motion.
		canvasResult.enabled = false;
		canvasResult.gameObject.SetActive(false);
		
		m_warthbar.gameObject.SetActive(true);

		// Hints start with the fight and stop by themselves once the game is over.
		StartCoroutine(randomTalk());
	}

	/// <summary>
	/// Shows the result panel; with greate true it shows a headline plus the score gain over the
	/// stored high score, otherwise only the game-over line.
	/// </summary>
	public void UpdateResult(bool greate)//游戏结果
	{
		tipsMenu.gameObject.SetActive(true);
		if (greate)
		{
			fightResult.text = string.Format("创造纪录");
			// m_hiscore is not changed in this class, so with score 120 and hiscore 100 this shows
			// 20.
			fightResult1.text = string.Format("你的纪录提高了<color=yellow>{0}</color>分", GameController.m_score- GameController.m_hiscore);
			fightResult.gameObject.SetActive(true);
			fightResult1.gameObject.SetActive(true);
		}
		else
		{
			fightResult.text = string.Format("<color=red>游戏结束</color>");
			fightResult.gameObject.SetActive(true);
		}
	}

	public void UpdateDieing(int value)//死亡画面
	{
		// Values outside 1 to 5 keep whatever text fightResult2 already had, but it is still shown
		// below.
		switch (value){
		case 1:fightResult2.text = string.Format("<color=red>你被</color> <color=yellow>小行星</color> <color=red>撞毁</color>");break;
		case 2:fightResult2.text = string.Format("<color=red>你被</color> <color=yellow>彗星</color> <color=red>撞毁</color>");break;
		case 3:fightResult2.text = string.Format("<color=red>你被</color> <color=yellow>外星战舰</color> <color=red>撞毁</color>");break;
		case 4:fightResult2.text = string.Format("<color=red>你被</color> <color=yellow>炮弹</color> <color=red>击毁</color>");break;
		case 5:fightResult2.text = string.Format("<color=red>你被</color> <color=yellow>激光</color> <color=red>击毁</color>");break;
		};

		tipsMenu1.gameObject.SetActive(true);
		fightResult2.gameObject.SetActive(true);
		talkTip.gameObject.SetActive(false);
		m_warthbar.gameObject.SetActive(false);
		// Starts the slow-motion in FixedUpdate, which later opens the result canvas.
		playerdie = true;

		// A score equal to the high score is not a record, so nothing is saved and the game-over
		// text is used.
		if (GameController.m_hiscore < GameController.m_score)
		{
			PlayerPrefs.SetInt ("PlayerHiscore", GameController.m_score);
			UpdateResult(true);
		}
		else
		{
			UpdateResult(false);
		}

		gameController.pauseText.enabled = false;
		gameController.pauseText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Sets the banner text and the level type for the given stage, shows the banner for 3 seconds,
	/// then hides it; values outside 0 to 4 change neither.
	/// </summary>
	public IEnumerator UpdateLevelTips(int value)//每关开始提示
	{
		switch(value){
		case 0:fightResult1.text = string.Format("勇士，踏上征途");gameController.levelType_next=GameController.LEVEL_TYPE.EAZY;break;
		case 1:fightResult1.text = string.Format("勇士，干的不赖");gameController.levelType = GameController.LEVEL_TYPE.NORMAL;break;
		case 2:fightResult1.text = string.Format("勇士，干的漂亮");gameController.levelType = GameController.LEVEL_TYPE.MID;break;
		case 3:fightResult1.text = string.Format("勇士，小心激光");gameController.levelType = GameController.LEVEL_TYPE.HARD;break;
		case 4:fightResult1.text = string.Format("勇士，荣耀与你同在");gameController.levelType = GameController.LEVEL_TYPE.HELL;break;
		}
		fightResult1.gameObject.SetActive(true);
		yield return new WaitForSeconds(3.0f);
		fightResult1.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Index 1 shows the entering text at once; any other index waits first (1 s, or 2 s for HUNT)
	/// and then shows the leaving text.
	/// </summary>
	public IEnumerator LevelBoard(GameController.WAVE_TYPE type, int index)//关卡提示消息
	{
		switch(type){
		case GameController.WAVE_TYPE.RIOT:
			if (index == 1)
			{
				levelBoard.text = string.Format("<color=yellow>进入暴乱小行星带</color>");
			}
			else
			{
				yield return new WaitForSeconds(1.0f);
				levelBoard.text = string.Format("离开暴乱小行星带");
			}
			break;
		case GameController.WAVE_TYPE.DODGE:
			if (index == 1)
			{
				levelBoard.text = string.Format("<color=yellow>进入巨型小行星带</color>");
			}
			else
			{
				yield return new WaitForSeconds(1.0f);
				levelBoard.text = string.Format("离开巨型小行星带");
			}
			break;
		case GameController.WAVE_TYPE.HUNT:
			if (index == 1)
			{
				levelBoard.text = string.Format("<color=yellow>遭遇外星人编队</color>");
			}
			else
			{
				yield return new WaitForSeconds(2.0f);
				levelBoard.text = string.Format("击溃外星人编队");
			}
			break;
		}
		// Checked after the delay above, so a leaving banner is dropped if the game ended during
		// the wait.
		if (!GameController.gameOver)
		{
			levelBoard.gameObject.SetActive(true);
			yield return new WaitForSeconds(3.0f);
			levelBoard.gameObject.SetActive(false);
		}
	}
	
	IEnumerator randomTalk()//随机显示说话信息
	{
		yield return new WaitForSeconds(5.0f);
		// gameOver is read once per pass, so a pass that is already waiting finishes its 10
		// seconds before the loop exits.
		while(!GameController.gameOver)
		{
		// Integer Random.Range leaves out its upper bound, so this gives 1 to 4: a one-in-four
		// chance of a hint every 10 seconds.
		if (Random.Range(1,5) == 1)
		switch(gameController.levelType)
		{
		case GameController.LEVEL_TYPE.EAZY:
			// Upper bounds are excluded, so EAZY picks hints 0–4, NORMAL 3–7, MID 6–9, HARD 7–11
			// and HELL 9–12; other level types show nothing.
			StartCoroutine(talkTips(Random.Range(0, 5)));
			break;
		case GameController.LEVEL_TYPE.NORMAL:
			StartCoroutine(talkTips(Random.Range(3, 8)));
			break;
		case GameController.LEVEL_TYPE.MID:
			StartCoroutine(talkTips(Random.Range(6, 10)));
			break;
		case GameController.LEVEL_TYPE.HARD:
			StartCoroutine(talkTips(Random.Range(7, 12)));
			break;
		case GameController.LEVEL_TYPE.HELL:
			StartCoroutine(talkTips(Random.Range(9, 13)));
			break;
		}
		yield return new WaitForSeconds(10.0f);
		}
	}

	IEnumerator talkTips(int value)//显示提示信息
	{
		switch(value){
		case 0:talkTip.text = string.Format("勇士，大行星皮厚");break;
		case 1:talkTip.text = string.Format("勇士，小行星皮薄");break;
		case 2:talkTip.text = string.Format("勇士，扫荡入侵者");break;
		case 3:talkTip.text = string.Format("勇士，燃烧战意吧");break;
		case 4:talkTip.text = string.Format("勇士，战斗到高潮");break;
		case 5:talkTip.text = string.Format("勇士，干的不赖");break;
		case 6:talkTip.text = string.Format("勇士，安全第一");break;
		case 7:talkTip.text = string.Format("勇士，注意闪躲");break;
		case 8:talkTip.text = string.Format("勇士，干的漂亮");break;
		case 9:talkTip.text = string.Format("勇士，小心激光");break;
		case 10:talkTip.text = string.Format("勇士，小心流弹");break;
		case 11:talkTip.text = string.Format("勇士，眼观八方");break;
		case 12:talkTip.text = string.Format("勇士，荣耀与你同在");break;
		}
		talkTip.gameObject.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		talkTip.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the result texts and canvas; levelBoard, tipsMenu1, expGet and levelUp are left as
	/// they are.
	/// </summary>
	public void ResultReset()//结果清除
	{		
		fightResult.gameObject.SetActive(false);
		fightResult1.gameObject.SetActive(false);
		fightResult2.gameObject.SetActive(false);
		talkTip.gameObject.SetActive(false);
		tipsMenu.gameObject.SetActive(false);
		canvasResult.enabled = false;
		canvasResult.gameObject.SetActive(false);
	}

	void FixedUpdate()//死亡，慢动作
	{
		if (playerdie) 
		{
			time += Time.deltaTime;
			if (time < 0.5f)
			{
				// Time scale rises from 0.1 to 0.2 over the first half second; at time 0.25 it is
				// 0.15.
				Time.timeScale = Mathf.Lerp(0.1f, 0.2f, time / 0.5f);
			}
			else
			{
				// Runs once, since playerdie is cleared here; normal speed is restored before
				// expUp starts its timed waits.
				Time.timeScale = 1.0f;
				playerdie = false;
				fightResult2.gameObject.SetActive(false);
				talkTip.gameObject.SetActive(false);
				tipsMenu1.gameObject.SetActive(false);
				canvasResult.enabled = true;
				canvasResult.gameObject.SetActive(true);
				expGet.gameObject.SetActive(false);
				levelUp.gameObject.SetActive(false);
				StartCoroutine(expUp());
			}
		}
	}

	/// <summary>
	/// With a level type set and a rank-up, the waits add up to 4 seconds before returning to the
	/// menu.
	/// </summary>
	IEnumerator expUp()//升级提示
	{
		expGet.text = string.Format("获得<color=yellow>{0}</color>点经验", gameController.getExp());
		expGet.gameObject.SetActive(true);
		if (gameController.levelType!=GameController.LEVEL_TYPE.NONE)
		{
			fightResult1.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().Play();
		}
		// The rank text is only shown when save.levelUp() returns true.
		if (save.levelUp())
		{
			yield return new WaitForSeconds(1.5f);
			levelUp.text = string.Format("祝贺勇士晋升<color=yellow>{0}</color>", SavePlayerDate.PlayerData.fight_level);
			levelUp.gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().Play();
		}
		yield return new WaitForSeconds(1.5f);
		gameController.BackMenu();
	}

	public void drawWarth()//战意值刷新
	{	
		// Divides by 15, so rthyms_level 6 sets the slider value to 0.4.
		m_warthbar.value = gameController.rthyms_level / 15f;
	}
}
