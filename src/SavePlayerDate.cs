/*
 * Loads the pilot's saved record from PlayerPrefs into static PlayerData fields and this
 * component's honor counts, draws it on the record screen, and writes progress back. lastTime
 * stamps the current time and counts a fight, and levelUp adds the last fight's experience, works
 * out the rank and the progress inside it, and saves them. DrawRecord reads straight from
 * PlayerPrefs rather than PlayerData, so it shows values only once they are saved. The four honor
 * tip handlers fill one shared popup for a single medal, and Update hides it on a click.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Reflection;

[Obfuscation(Exclude = true)]
public class SavePlayerDate : MonoBehaviour
{
    private Transform m_expObj;    
    public enum Fight_Level // 机师等级
    {
        /// <summary>
        /// Ranks are stored as ints under "level" and "level_next"; a missing key reads back as 0,
        /// the first rank, not NONE.
        /// </summary>
        NONE=-1, 三级飞行员=0,二级飞行员=1,一级飞行员=2,特级飞行员=3,王牌飞行员=4,太空清道夫=5
    }

    public enum Honor_Type
    {
        /// <summary>
        /// Titles are shown by formatting these values with {0}, so renaming a member changes the
        /// text on screen.
        /// </summary>
        NONE = -1, 铁十字勋章 = 0, 百夫长勋章 = 1, 钻石骑士勋章 = 2, 钻石双剑骑士勋章 = 3
    }

    /// <summary>
    /// Every field is static, so there is one shared record that outlives scene loads while the app
    /// runs.
    /// </summary>
    public struct PlayerData
    {
        public static Fight_Level fight_level;
        public static Fight_Level fight_level_next;
        /// <summary>
        /// Experience span of the current rank, used as the denominator of the progress bar.
        /// </summary>
        public static int fight_level_exp;
        public static int fight_exp_total;
        /// <summary>
        /// Experience earned inside the current rank, used as the numerator of the progress bar.
        /// </summary>
        public static int fight_exp_up;
        public static int fight_times;
        public static string fight_firstTime;
        public static string fight_lastTime;
    }

    public Slider m_expbar;
    public Text fight_Hiscore;
    public Text fightLevelText;
    public Text firstFightText;
    public Text lastFightText;
    public Text fightTimes;
    public Text fightExpText;

    /// <summary>
    /// fight_honor and fight_honor_gray need four entries each, indexed 0 to 3 in the order silver,
    /// gold, diamond, swords.
    /// </summary>
    public Text[] fight_honor;
    public Image[] fight_honor_gray;

    /// <summary>
    /// num is shown as the medal count; isActive makes DrawRecord hide the medal's grey cover.
    /// </summary>
    public struct HONOR // 勋章结构体
    {
        public bool isActive;
        public int num;      
    }
    public HONOR fight_honor_silver;
    public HONOR fight_honor_gold;
    public HONOR fight_honor_diamond;
    public HONOR fight_honor_diamondSwords;

    public Image[] honorIcon;

    public Text honorTitle;
    public Text honorTips;
    public Text honorNum;
    public GameObject honorMenu;

    /// <summary>
    /// ishonorTips is raised and cleared inside each tip handler, so Update sees it false between
    /// calls.
    /// </summary>
    bool ishonorTips = false;
    bool isquitTips = false;

    /// <summary>
    /// Holds the last result of levelUp.
    /// </summary>
    public bool islevelup;

    public void lastTime()
    {
         // Fields are not zero-padded, so 9:05:03 is written as 9:5:3.
         PlayerData.fight_lastTime = System.DateTime.Now.Year.ToString() + "." + System.DateTime.Now.Month + "." + System.DateTime.Now.Day + "  "
            + System.DateTime.Now.Hour + ":" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;                      

        PlayerPrefs.SetString("lastTime", PlayerData.fight_lastTime);
        // The post-increment compares the old count, so only the first recorded fight copies the
        // stamp into firstTime; the new count is saved after.
        if (PlayerData.fight_times++==0)
        {
            PlayerData.fight_firstTime = PlayerData.fight_lastTime;
            PlayerPrefs.SetString("firstTime", PlayerData.fight_firstTime);
        }

        PlayerPrefs.SetInt("times", PlayerData.fight_times);
    }


   



    public void DrawRecord() // 写入数据
    {
        // Both values are ints, so they are cast to float before dividing; 750 of 1500 fills the
        // bar to 0.5.
        m_expbar.value = (float)PlayerPrefs.GetInt("exp_up")/(float)PlayerPrefs.GetInt("level_exp");
        fightTimes.text = string.Format("战斗次数:  <color=yellow>{0}</color>",PlayerPrefs.GetInt("times"));
        fight_Hiscore.text = string.Format("战斗纪录:  <color=yellow>{0}</color>", PlayerPrefs.GetInt("PlayerHiscore"));
        firstFightText.text = string.Format("首次出征:  <color=yellow>{0}</color>", PlayerPrefs.GetString("firstTime"));
        lastFightText.text = string.Format("上次出征:  <color=yellow>{0}</color>", PlayerPrefs.GetString("lastTime"));
        // Casting the stored int back to Fight_Level prints the member's name as the rank text.
        fightLevelText.text = string.Format("机师等级:   <color=yellow>{0}</color>", (Fight_Level)PlayerPrefs.GetInt("level"));
        fightExpText.text = string.Format("<color=yellow>({0}/{1})</color>", PlayerPrefs.GetInt("exp_up"), PlayerPrefs.GetInt("level_exp"));
        // Each count is always written, and the grey cover is hidden only when that medal is
        // active.
        fight_honor[0].text = "×" + fight_honor_silver.num;

        if(fight_honor_silver.isActive) // 底色删去
        {
            fight_honor_gray[0].gameObject.SetActive(false);
        }
        fight_honor[1].text = "×" + fight_honor_gold.num;
        if (fight_honor_gold.isActive)
        {
            fight_honor_gray[1].gameObject.SetActive(false);
        }
        fight_honor[2].text = "×"+ fight_honor_diamond.num;
        if (fight_honor_diamond.isActive)
        {
            fight_honor_gray[2].gameObject.SetActive(false);
        }
        fight_honor[3].text = "×"+ fight_honor_diamondSwords.num;
        if (fight_honor_diamondSwords.isActive)
        {
            fight_honor_gray[3].gameObject.SetActive(false);
        }
    }
	// Use this for initialization
	void Start () {
        // The field must already be assigned in the inspector, because its gameObject is read to
        // fetch the Slider.
        m_expbar = m_expbar.gameObject.GetComponent<Slider>(); // 处理进度条
        // Keys that were never saved read as 0, so a first run starts at the lowest rank with no
        // experience and no fights.
        PlayerData.fight_level = (Fight_Level)PlayerPrefs.GetInt("level"); // 玩家文件数据
        PlayerData.fight_level_next = (Fight_Level)PlayerPrefs.GetInt("level_next");
        PlayerData.fight_level_exp = PlayerPrefs.GetInt("level_exp");
        PlayerData.fight_exp_total = PlayerPrefs.GetInt("exp_total");
        PlayerData.fight_times = PlayerPrefs.GetInt("times");
        PlayerData.fight_firstTime = PlayerPrefs.GetString("firstTime");
        PlayerData.fight_lastTime = PlayerPrefs.GetString("lastTime");
        PlayerData.fight_exp_up = PlayerPrefs.GetInt("exp_up");

        fight_honor_silver.num = PlayerPrefs.GetInt("silver_num");
        // Flags are stored as ints, and only exactly 1 counts as active.
        fight_honor_silver.isActive = PlayerPrefs.GetInt("issilver")==1?true:false;

        fight_honor_gold.num = PlayerPrefs.GetInt("gold_num");
        fight_honor_gold.isActive = PlayerPrefs.GetInt("isgold") == 1 ? true : false;

        fight_honor_diamond.num = PlayerPrefs.GetInt("diamond_num");
        fight_honor_diamond.isActive = PlayerPrefs.GetInt("isdiamond") == 1 ? true : false;

        fight_honor_diamondSwords.num = PlayerPrefs.GetInt("swords_num");
        fight_honor_diamondSwords.isActive = PlayerPrefs.GetInt("isswords") == 1 ? true : false;
    }

    void Update() {
        // GetMouseButtonDown is true only on the frame of a press, so a click anywhere closes the
        // honor popup.
        if (Input.GetMouseButtonDown(0))
        {
            isquitTips = true;
        }
        else
        {
            isquitTips = false;
        }

        if(isquitTips&&!ishonorTips)
        {
            honorMenu.SetActive(false);
        }
    }
    
    /// <summary>
    /// Adds GameController.fight_exp to the total and to the in-rank counter, then picks the band
    /// of the new total. The band edges are running sums of the spans: 1500, 1500+6000=7500,
    /// +20000=27500, +75000=102500, +250000=352500. Returns true only when the stored rank changes
    /// into one of the upper bands.
    /// </summary>
    public bool levelUp() // 升级判定
    {
        islevelup = false;

        PlayerData.fight_exp_total += GameController.fight_exp;
        PlayerData.fight_exp_up += GameController.fight_exp;
       
        if (PlayerData.fight_exp_total < 1500)
        {
            PlayerData.fight_level_next = Fight_Level.三级飞行员; 
            PlayerData.fight_level_exp =1500;
            // Below the first edge the in-rank counter is just the total, so 900 in total shows as
            // 900 of 1500.
            PlayerData.fight_exp_up = PlayerData.fight_exp_total;
            if(PlayerData.fight_level==Fight_Level.NONE)
            {
                PlayerData.fight_level = Fight_Level.三级飞行员;
            }
        }
        else if(PlayerData.fight_exp_total < 7500)
        {
            PlayerData.fight_level_next = Fight_Level.二级飞行员; 
            PlayerData.fight_level_exp = 6000;
            // On entering a band the counter is reset to the part of the total above the band's
            // lower edge: 1200 plus 800 gained gives 2000, so exp_up becomes 500 of 6000 and a
            // level-up is reported; inside the same band the earlier addition simply accumulates.
            if (PlayerData.fight_level !=Fight_Level.二级飞行员)
            {
                PlayerData.fight_exp_up = PlayerData.fight_exp_total - 1500;
                PlayerData.fight_level = Fight_Level.二级飞行员;
                islevelup = true;
            }  
        }
        else if (PlayerData.fight_exp_total < 27500)
        {
            PlayerData.fight_level_next = Fight_Level.一级飞行员; 
            PlayerData.fight_level_exp = 20000;
            if (PlayerData.fight_level != Fight_Level.一级飞行员)
            {
                PlayerData.fight_exp_up = PlayerData.fight_exp_total - 7500;
                PlayerData.fight_level = Fight_Level.一级飞行员;
                islevelup = true;
            }
        }
        else if (PlayerData.fight_exp_total < 102500)
        {
            PlayerData.fight_level_next = Fight_Level.特级飞行员;
            PlayerData.fight_level_exp = 75000;
            if (PlayerData.fight_level != Fight_Level.特级飞行员)
            {
                PlayerData.fight_exp_up = PlayerData.fight_exp_total - 27500;
                PlayerData.fight_level = Fight_Level.特级飞行员;
                islevelup = true;
            }
        }
        else if (PlayerData.fight_exp_total < 352500)
        {
            PlayerData.fight_level_next = Fight_Level.王牌飞行员; 
            PlayerData.fight_level_exp = 250000;
            if (PlayerData.fight_level != Fight_Level.王牌飞行员)
            {
                PlayerData.fight_exp_up = PlayerData.fight_exp_total - 102500;
                PlayerData.fight_level = Fight_Level.王牌飞行员;
                islevelup = true;
            }
        }
        else
        {
            // Past 352500 the span stays 1000000 and exp_up keeps growing with no higher rank.
            PlayerData.fight_level_next = Fight_Level.太空清道夫; 
            PlayerData.fight_level_exp = 1000000;
            if (PlayerData.fight_level != Fight_Level.太空清道夫)
            {
                PlayerData.fight_exp_up = PlayerData.fight_exp_total - 352500;
                PlayerData.fight_level = Fight_Level.太空清道夫;
                islevelup = true;
            }
        }

        // Everything is written to PlayerPrefs before returning, so a later DrawRecord reads the
        // new values; level and level_next hold the same rank here.
        PlayerPrefs.SetInt("exp_total", PlayerData.fight_exp_total);
        PlayerPrefs.SetInt("exp_up", PlayerData.fight_exp_up);

        PlayerPrefs.SetInt("level_exp", PlayerData.fight_level_exp);
        PlayerPrefs.SetInt("level",(int)PlayerData.fight_level);
        PlayerPrefs.SetInt("level_next", (int)PlayerData.fight_level_next);

        return islevelup;
    }

    /// <summary>
    /// Fills the shared popup for the first medal: the texts are hidden, only icon 0 of the four is
    /// shown, the texts are refilled and then shown again.
    /// </summary>
    public void honor01_Tips() // 图标提示文字
    {
        ishonorTips = true;
        honorMenu.SetActive(true);
        honorTips.gameObject.SetActive(false);
        honorTitle.gameObject.SetActive(false);
        honorNum.gameObject.SetActive(false);

        // honorIcon must hold at least four entries.
        for (int k = 0; k < 4; k++) // 根据ico索引进行高亮
        {
            if (k == 0)
            {
                honorIcon[k].gameObject.SetActive(true);
            }
            else
            {
                honorIcon[k].gameObject.SetActive(false);
            }
        }

        // The score range is fixed text here and is not read from any threshold in this class.
        honorTips.text = string.Format("分数达到<color=yellow>15000~40000</color>之间");
        honorNum.text = string.Format("<color=yellow>获得数量:  </color>{0}",fight_honor_silver.num);
        honorTitle.text = string.Format("{0}",Honor_Type.铁十字勋章);

        honorTips.gameObject.SetActive(true);
        honorTitle.gameObject.SetActive(true);
        honorNum.gameObject.SetActive(true);
        ishonorTips = false;
    }

    /// <summary>
    /// Same steps as honor01_Tips for icon 1, with the gold count and title.
    /// </summary>
    public void honor02_Tips()
    {
        ishonorTips = true;
        honorMenu.SetActive(true);
        honorTips.gameObject.SetActive(false);
        honorTitle.gameObject.SetActive(false);
        honorNum.gameObject.SetActive(false);

        for (int k = 0; k < 4; k++)
        {
            if (k == 1)
            {
                honorIcon[k].gameObject.SetActive(true);
            }
            else
            {
                honorIcon[k].gameObject.SetActive(false);
            }
        }

        honorTips.text = string.Format("分数达到<color=yellow>40000~80000</color>之间");
        honorNum.text = string.Format("<color=yellow>获得数量:  </color>{0}", fight_honor_gold.num);
        honorTitle.text = string.Format("{0}", Honor_Type.百夫长勋章);

        honorTips.gameObject.SetActive(true);
        honorTitle.gameObject.SetActive(true);
        honorNum.gameObject.SetActive(true);
        ishonorTips = false;
    }

    /// <summary>
    /// Same steps as honor01_Tips for icon 2, with the diamond count and title.
    /// </summary>
    public void honor03_Tips()
    {
        ishonorTips = true;
        honorMenu.SetActive(true);
        honorTips.gameObject.SetActive(false);
        honorTitle.gameObject.SetActive(false);
        honorNum.gameObject.SetActive(false);

        for (int k = 0; k < 4; k++)
        {
            if (k == 2)
            {
                honorIcon[k].gameObject.SetActive(true);
            }
            else
            {
                honorIcon[k].gameObject.SetActive(false);
            }
        }

        honorTips.text = string.Format("分数达到<color=yellow>80000~160000</color>之间");
        honorNum.text = string.Format("<color=yellow>获得数量:  </color>{0}", fight_honor_diamond.num);
        honorTitle.text = string.Format("{0}", Honor_Type.钻石骑士勋章);

        honorTips.gameObject.SetActive(true);
        honorTitle.gameObject.SetActive(true);
        honorNum.gameObject.SetActive(true);
        ishonorTips = false;
    }

    /// <summary>
    /// Same steps as honor01_Tips for icon 3, with the swords count and title.
    /// </summary>
    public void honor04_Tips()
    {
        ishonorTips = true;
        honorMenu.SetActive(true);
        honorTips.gameObject.SetActive(false);
        honorTitle.gameObject.SetActive(false);
        honorNum.gameObject.SetActive(false);

        for (int k = 0; k < 4; k++)
        {
            if (k == 3)
            {
                honorIcon[k].gameObject.SetActive(true);
            }
            else
            {
                honorIcon[k].gameObject.SetActive(false);
            }
        }

        honorTips.text = string.Format("分数达到<color=yellow>160000</color>以上");
        honorNum.text = string.Format("<color=yellow>获得数量:  </color>{0}", fight_honor_diamondSwords.num);
        honorTitle.text = string.Format("{0}", Honor_Type.钻石双剑骑士勋章);

        honorTips.gameObject.SetActive(true);
        honorTitle.gameObject.SetActive(true);
        honorNum.gameObject.SetActive(true);

        ishonorTips = false;
    }
}
