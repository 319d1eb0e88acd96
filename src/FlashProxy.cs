/*
 * Fades an Image's alpha in a straight line from startAlpha to zero over flashTime seconds after
 * Flash is called, then hides the object. Update recomputes the alpha from elapsed time each
 * frame, and SetAlpha writes it into the Image color.
 */
using UnityEngine;
using UnityEngine.UI;
public class FlashProxy : MonoBehaviour
{
    float curTime = 0f;        //当前动画播放的时间
    Image imgFlash;
    float curAlpha;
    public float startAlpha = 0.7f;
    float flashTime = 0.3f;     //图片闪烁的时间

    private void Awake()
    {
        imgFlash = this.gameObject.GetComponent<Image>();
    }

    void Update()
    {
        // curAlpha starts at 0, so the object hides itself on its first Update unless Flash has
        // run.
        if (curAlpha <= 0)
        {
            this.gameObject.SetActive(false);
            return;
        }
        curTime += Time.deltaTime;
        // With the defaults at curTime 0.15: (0.3 - 0.15) / 0.3 * 0.7 = 0.35.
        curAlpha = ((flashTime - curTime) / flashTime) * startAlpha;
        curAlpha = Mathf.Max(0, curAlpha);
        SetAlpha();
    }

    //开始
    public void Flash()
    {
        this.gameObject.SetActive(true);
         curAlpha = startAlpha;
        SetAlpha();
        curTime = 0;
    }

    //设置图片颜色的alpha值
    private void SetAlpha()
    {
        var tempColor = imgFlash.color;
        tempColor.a = curAlpha;
        imgFlash.color = tempColor;
    }

}
