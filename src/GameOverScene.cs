using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverScene : MonoBehaviour
{
    private FadeIn mfadein;
    public FadeIn yfadein;//yesmanのフェード

    private bool isFadeStarted;
    private bool isTitleFadeStarted;

    private MyUtility.ScreenFadeManager fade;
    // Use this for initialization
    void Start()
    {
        mfadein = GetComponent<FadeIn>();
        fade = MyUtility.ScreenFadeManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        // The title coroutine starts once, after this object's own fade finishes.
        if (mfadein.GetIsFinish() &&!isTitleFadeStarted)
        {
            StartCoroutine(FadeInStart());
            isTitleFadeStarted = true;
        }
        if (!yfadein.GetIsFinish())
        {
            return;
        }

        // This object's fade starts only once, after the other fade has finished.
        if (isFadeStarted)
        {
            return;
        }
        mfadein.SetIsFade(true);
        isFadeStarted = true;
    }
    IEnumerator FadeInStart()
    {
        yield return new WaitForSeconds(2f);//2秒待つ

        // A 2 s wait plus a 3 s fade, so the title loads about 5 s after the fade finishes.
        fade.FadeOut(3f, Color.black, () =>
        {
            SceneManager.LoadScene("Title");
        });
    }
}
