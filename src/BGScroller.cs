/*
 * Scrolls a background whose speed ramps up during boost phases. Update moves the body along its
 * forward axis at blustSpeed and wraps z into one tile so the background loops. isBlust compares
 * the static GameController.m_score with a rising threshold, starts a boost and calls isblustTip,
 * which makes Update raise the board object to its stop height. Only on arrival does Update set
 * blustOK, which lets ScrollSpeedLerp change blustSpeed. When blust_score reaches blustEnd, the
 * boost ends and ScrollSpeedLerp runs m_timer back down before clearing the flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGScroller : MonoBehaviour {
    GameObject blustBoard;
    public GUIText blustTip;
    public float scrollSpeed;
    public float tileSizeZ;
    public float startPos = 0.01f;
    public float blustSpeed;
    float stopPosY = 0.7f;
    Vector3 startPosition;
    public int blustTimes;
    public int blust_score;
    public bool isblustOn;
    int blustEnd;
    public float m_timer;
    public bool blustOK;
    public static bool isCrazy = false;
    bool isblustBoard;
    public bool CrazyEnd;
    public bool isblustOut;
    bool scoreBlust;
    float newPosition;
    float targetPos;

    // Use this for initialization
	void Start () {
        blustBoard = GameObject.FindGameObjectWithTag("StaffRole");
        // The board's scene height becomes stopPosY before the board is moved down, so Update
        // later raises it back to where it was placed.
        stopPosY = blustBoard.transform.position.y;
        blustBoard.transform.position = new Vector3(0, startPos, 0);
        startPosition = transform.position;
        blustSpeed = scrollSpeed;
        blust_score = 0;
        // blustEnd starts at 5000 so that a blust_score below that passes the first check; isBlust
        // then replaces it with the clamped value.
        blustEnd = 5000;
        blustTimes = 0;
        m_timer = 0;
        isblustOn = false;
	}

    public void isblustTip()
    {
        if (isCrazy)
        {
            blustTip.text = "燃烧战意，加速！";
            blustTip.gameObject.SetActive(true);
        }
        else if (isblustOn && !isCrazy)
        {
            blustTip.text = "趁热打铁，加速！";
            blustTip.gameObject.SetActive(true);
        }
        // This is set in every case, even when neither branch shows the tip, so the board still
        // rises and blustOK still turns on.
        isblustBoard = true;
    }


    public void isBlust()
    {
        // The threshold grows by 30000 per finished boost: 10000 at blustTimes 0, 40000 at 1 and
        // 70000 at 2. Crazy mode blocks a new boost.
        if(GameController.m_score > 10000+30000*blustTimes && blust_score < blustEnd &&!isCrazy)
        {
            isblustOn = true;
            // Boost length in blust_score is 4000 at blustTimes 0 and 6000 at 1, and it stays at
            // 10000 from 3 on.
            blustEnd = Mathf.Clamp(4000+2000*blustTimes, 4000, 10000);
            startPosition = transform.position;
            if (!isblustBoard && !blustOK)
            {
                isblustTip();
            }  
        }

        // Ending sets isblustOut, so ScrollSpeedLerp winds the speed down from wherever m_timer
        // stands.
        if(blust_score >= blustEnd)
        {
            blust_score = 0;
            blustTimes += 1;
            isblustOn = false;
            isblustOut = true;
        }
    }

    void ScrollSpeedLerp()
    {
        if(isCrazy && !GameController.gameOver)
        {
            // scoreBlust means a boost already reached 100x, so crazy mode goes from 100x to 150x.
            // m_timer is not reset here, so the ramp runs only while it is below 1; otherwise the
            // speed is set straight to 150x.
            if (scoreBlust)
            {
                if (m_timer < 1)
                {
                    m_timer += Time.deltaTime;
                    blustSpeed = Mathf.Lerp(scrollSpeed * 100, scrollSpeed * 150, m_timer / 1);
                }
                else
                {
                    blustSpeed = scrollSpeed * 150;
                    CrazyEnd = true;
                }
            }
            else
            {
                if (m_timer < 2)
                {
                    m_timer += Time.deltaTime;
                    blustSpeed = Mathf.Lerp(scrollSpeed, scrollSpeed * 50, m_timer / 2);
                }
                else if (m_timer < 3)
                {
                    m_timer += Time.deltaTime;
                    // Example: m_timer 2.5 gives (2.5 - 2) / 1 = 0.5, halfway from 50x to 150x,
                    // which is 100x.
                    blustSpeed = Mathf.Lerp(scrollSpeed * 50, scrollSpeed * 150, (m_timer - 2) / 1);
                }
                else
                {
                    blustSpeed = scrollSpeed * 150;
                    CrazyEnd = true;
                }
            }   
        }
        else if(isblustOn && !GameController.gameOver)
        {
            if(m_timer < 2)
            {
                m_timer += Time.deltaTime;
                blustSpeed = Mathf.Lerp(scrollSpeed, scrollSpeed * 50, m_timer / 2);
            }else if (m_timer < 3)
            {
                m_timer += Time.deltaTime;
                blustSpeed = Mathf.Lerp(scrollSpeed * 50, scrollSpeed * 100, (m_timer - 2) / 1);
            }
            else
            {
                blustSpeed = scrollSpeed * 100;
                // The speed holds at 100x once m_timer is 3 or more; scoreBlust lets a later crazy
                // phase start from 100x.
                scoreBlust = true;
            }
        }else if(isblustOut)
        {
            // This runs the ramp backwards: m_timer 2.5 gives 75x, and 1 gives lerp(1, 50, 0.5) =
            // 25.5x. When the game is over, it falls straight to the reset branch.
            if (m_timer > 2 && !GameController.gameOver)
            {
                m_timer -= Time.deltaTime;
                blustSpeed = Mathf.Lerp(scrollSpeed * 50, scrollSpeed * 100, (m_timer - 2) / 1);
            }
            else if (m_timer > 0 && !GameController.gameOver)
            {
                m_timer -= Time.deltaTime;
                blustSpeed = Mathf.Lerp(scrollSpeed, scrollSpeed * 50, m_timer / 2);
            } 
            else
            {
                // The reset clears blustOK, so Update stops calling ScrollSpeedLerp until the
                // board rises again.
                isblustOut = false;
                CrazyEnd = false;
                m_timer = 0;
                blustSpeed = scrollSpeed;
                blustOK = false;
                scoreBlust = false;
            }
        }else
        {
            blustSpeed = scrollSpeed;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (blustOK)
        {
            ScrollSpeedLerp();
        }
        // Velocity is reapplied every frame, so a change to blustSpeed takes effect at once.
        GetComponent<Rigidbody>().velocity = transform.forward * blustSpeed;

        startPosition = transform.position;
        // Mathf.Repeat folds z into 0 to tileSizeZ. For example, 31.5 with tileSizeZ 30 becomes
        // 1.5, snapping the background back by one tile.
        startPosition.z = Mathf.Repeat(transform.position.z, tileSizeZ);
        transform.position = startPosition;
        
        if (isblustBoard)
        {
            Vector3 temp = blustBoard.transform.position;
            if(temp.y < stopPosY)
            {
                // The board rises at the base scrollSpeed in units per second, not at blustSpeed.
                temp.y += (scrollSpeed * Time.deltaTime);
                blustBoard.transform.position = new Vector3(temp.x, temp.y, 0);
            }else            
            {
                isblustBoard = false;
                blustTip.gameObject.SetActive(false);
                blustBoard.transform.position = new Vector3(0, startPos, 0);
                // Arrival is what enables the speed ramp, starting with the next frame's Update.
                blustOK = true;
            }
        }
    }
}
