/*
 * Loads the scene "Start" in the background while a random tip counts its percentage up by one per
 * frame, and lets the scene activate only at 100. Update also pushes this object backward at a
 * ramping speed and wraps its z within tileSizeZ.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingController : MonoBehaviour {
    const float UpadateTime = 2;
    AsyncOperation mAsyn;
    public Text mTip = null;
    string[] mTips = { "表现出色节奏就会加快", "拦截行星失败强度降低", "节奏高潮时燃烧战意", "分数积累也会加速节奏", "观察行星运动规律", "星辰大海，安全第一", "遇到巨型行星勿恋战", "外星人激光蓄能可打断" };

    public float scrollSpeed;
    public float tileSizeZ;
    public float blustSpeed;
    private Vector3 startPosition;
    private float m_timer = 0.0f;

    void Start()
    {
        startPosition = Vector3.zero;
        StartCoroutine(LoadSceneAsync("Start"));
    }

    IEnumerator LoadSceneAsync(string levelName)
    {
        int currentProgress = 0;
        int targetProgress = 0;
        // The int overload of Random.Range excludes the upper bound, so index is 0 to 7, one per
        // tip.
        int index = Random.Range(0, 8);
        mAsyn = Application.LoadLevelAsync(levelName); //读取下一场景
        mAsyn.allowSceneActivation = false;//不允许自动切换场景
        // With activation held back, Unity's progress stops at 0.9, so a higher test would never
        // end this loop.
        while (mAsyn.progress < 0.9f)
        {
            targetProgress = (int)(mAsyn.progress * 100);
            while (currentProgress < targetProgress)
            {                    
                ++currentProgress;
                mTip.text=mTips[index]+ "  (" + currentProgress + "%)"; //根据进度信息实时更新text显示
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }
        targetProgress = 100;
        while (currentProgress < targetProgress)
        {
            ++currentProgress;
            mTip.text =mTips[index]+ "  (" + currentProgress + "%)"; //根据进度信息实时更新text显示
            yield return new WaitForEndOfFrame();
        }
        mAsyn.allowSceneActivation = true; //进度显示完成，自动切换场景
    }

    void ScrollSpeedLerp()
    {
        if (m_timer < 1.0f)
        {
            m_timer += Time.deltaTime;
            // Speed goes from 1x to 50x scrollSpeed over the first second, then from 50x to 200x
            // over the next two; at m_timer 2 it is 125x.
            blustSpeed = Mathf.Lerp(scrollSpeed, scrollSpeed * 50, m_timer / 1.0f);
        }
        else if (m_timer < 3.0f)
        {
            m_timer += Time.deltaTime;
            blustSpeed = Mathf.Lerp(scrollSpeed * 50, scrollSpeed*200, (m_timer - 1.0f )/ 2.0f);
        }
        else
        {
            blustSpeed = scrollSpeed * 200;
        }
    }

    void Update()
    {
        ScrollSpeedLerp();
        GetComponent<Rigidbody>().velocity = transform.forward * -1f * blustSpeed;
        // Repeat wraps z into [0, tileSizeZ), so the object jumps back one tile and scrolls
        // endlessly, with x and y held at zero.
        startPosition.z = Mathf.Repeat(transform.position.z, tileSizeZ);
        transform.position = startPosition;
    }
}
