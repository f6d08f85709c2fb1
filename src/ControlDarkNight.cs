/*
 * Fades this sprite's alpha over frames towards 1 for dark or 0 for clear. The static entry point
 * reaches the first instance that started, and an optional callback runs when a fade ends.
 */
using UnityEngine;
using System.Collections;

public class ControlDarkNight : MonoBehaviour
{
    [SerializeField]
    float speedColor;
    static ControlDarkNight instan;
    SpriteRenderer srThis;
    Color colorThis;
    Coroutine corDarkNight;
    [SerializeField]
    bool isStartNight = true;
    
    public static void DarkNightStatic(bool _isDark, System.Action _callBack = null)
    {
        if (instan)
        {
            instan.DarkNight(_isDark, _callBack);
        }
    }

    void Start()
    {
        if (instan == null)
        {
            instan = this;
        }
        SetUp();
		if(isStartNight)
        DarkNight(false);
    }
    void SetUp()
    {
        srThis = GetComponent<SpriteRenderer>();
        colorThis = srThis.color;
    }
    public void DarkNight(bool _isDark, System.Action _callBack = null)
    {
        // A new request stops the running fade, and that fade's callback then never runs.
        if (corDarkNight != null)
        {
            StopCoroutine(corDarkNight);
        }
        if (_isDark)
        {
            corDarkNight = StartCoroutine(DarkNightIE(1, _callBack));
        }
        else
        {
            corDarkNight = StartCoroutine(DarkNightIE(0, _callBack));
        }
    }

    IEnumerator DarkNightIE(float _cTarget, System.Action _callBack)
    {
        if (srThis == null)
        {
            SetUp();
        }
        float cCurrent = srThis.color.a;
        // MoveTowards lands exactly on the target, so this equality test does end the loop.
        // speedColor is a step per frame: 0.02 from alpha 1 takes 50 frames.
        while (cCurrent != _cTarget)
        {
            cCurrent = Mathf.MoveTowards(cCurrent, _cTarget, speedColor);
            colorThis.a = cCurrent;
            srThis.color = colorThis;
            yield return null;
        }
        if (_callBack != null)
        {
            _callBack();
        }
    }

}
