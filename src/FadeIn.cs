/*
 * Start hides the graphic at alpha 0. While isFade is on, each Update raises alpha by
 * deltaTime/time from its current value, so time 1 at 60 frames a second takes 60 frames, then
 * clamps at 1 and sets isFinish. SetIsFade turns the fade on or pauses it, and GetIsFinish reports
 * the end.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades this object's UI graphic in, from clear to opaque, once isFade is set.
/// </summary>
public class FadeIn : MonoBehaviour
{
    [SerializeField] bool isFade;
    [SerializeField] float time = 1f;

    private Graphic graphic;
    private bool isFinish;

    void Start()
    {
        graphic = GetComponent<Graphic>();
        SetAlpha(0);
    }

    void Update()
    {
        if (!isFade || isFinish)
        {
            return;
        }
        float alpha = graphic.color.a + Time.deltaTime / time;
        if (alpha >= 1)
        {
            alpha = 1;
            isFinish = true;
        }
        SetAlpha(alpha);
    }

    void SetAlpha(float alpha)
    {
        Color c = graphic.color;
        c.a = alpha;
        graphic.color = c;
    }

    public void SetIsFade(bool flg)
    {
        isFade = flg;
    }

    public bool GetIsFinish()
    {
        return isFinish;
    }
}
