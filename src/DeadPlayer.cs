/*
 * Added to the player when an enemy catches it. Every frame it keeps the main camera one unit in
 * front of the EnemyFacePoint-tagged object and facing it. Half a second after starting, it fades
 * to black and loads the GameOver scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeadPlayer : MonoBehaviour
{
    GameObject EnemyFacePoint;  // 敵の顔の位置
    Transform cam;                      // メインカメラ

    public float d=1f;

    private MyUtility.ScreenFadeManager fade;

    void Start()
    {
        // 敵の顔の位置とメインカメラを探す
        EnemyFacePoint = GameObject.FindGameObjectWithTag("EnemyFacePoint");
        cam = Camera.main.transform;
        fade = MyUtility.ScreenFadeManager.Instance;

        // The coroutine runs alongside Update, so the camera keeps facing the enemy through the
        // wait and the fade.
        StartCoroutine(FeadD());
    }
    System.Collections.IEnumerator FeadD()
    {
        yield return new WaitForSeconds(0.5f);

        fade.FadeOut(0.05f, Color.black, () =>
        {
            SceneManager.LoadScene("GameOver");
        });
    }


    void Update()
    {
        // 敵の顔の位置＋その進行方向に1進んだ位置にカメラを置く
        cam.transform.position = EnemyFacePoint.transform.position + EnemyFacePoint.transform.forward*1;
        // 敵の顔の方向を向く
        cam.LookAt(EnemyFacePoint.transform);
        // 注意：LookAtは対象に向かせるので
        // LookAtで対象の後ろにカメラ置くとめちゃ回る
    }
}
