/*
 * Drives the player's finger-snap action and reacts to the player's sensor triggers. Snap presses
 * are ignored until the sonar trigger text item reports it has been obtained. After that, a press
 * sets a lock and plays the arm animation, and 0.7 s later plays the snap sound and runs either
 * the tuning fork branch or the sonar branch; each branch releases the lock 2.5 s later. The
 * public Sensor methods pass collider events to per-tag handlers: Step and Enemy end the game,
 * Door and Key react to the Action button, and Glass starts a fall.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace FingerSnap
{
    public class ActionController : MonoBehaviour
    {
        private MyUtility.ScreenFadeManager fade;
        private MyUtility.AudioManager audioManager;

        private TuningForkManager tuningForkManager;
        private MaterialChange allSonarSet;

        private Sonar sonar;
        private ArmController arm;

        /// <summary>
        /// True from a snap press until its delayed branch finishes; while it is set, Actions
        /// refuses new snaps, so only one snap sequence runs at a time.
        /// </summary>
        private bool isDelay;
        private bool isSonar;
        private bool isTuningFork;
        /// <summary>
        /// Only updated once the key is held and no delay is running, so IsSnap keeps its last
        /// value in other frames.
        /// </summary>
        private bool isSnap;

        [SerializeField] private Text doortext;
        /// <summary>
        /// Once true, this is never cleared here.
        /// </summary>
        [SerializeField] private bool isGetKey = false;
        [SerializeField] private TextItem sonarTrrigetText;


        //----------初期設定----------
        void Start()
        {
            //フォーク入手状態管理
            tuningForkManager = GetComponent<TuningForkManager>();
            //シェーダーマテリアル管理
            allSonarSet = GetComponentInChildren<MaterialChange>();
            //ソナー管理
            sonar = GetComponentInChildren<Sonar>();
            //アーム管理
            arm = GetComponentInChildren<ArmController>();
            //フェード
            fade = MyUtility.ScreenFadeManager.Instance;

            audioManager = GameObject.FindGameObjectWithTag("AudioManager")
                .GetComponent<MyUtility.AudioManager>();
            isDelay = false;
            isSonar = false;
            isTuningFork = false;
        }


        //----------毎フレーム----------
        void Update()
        {
            Actions();
        }


        /*
         * 所有アクション
         * 定核センサーによる判定
         * 反響と非反響があるソナー
         */
        private void Actions()
        {
            //キーを所持していないならreturn
            if (!isGetKey)
            {
                // The frame the key flag latches still returns, so the first snap can be taken on
                // the next frame.
                if (sonarTrrigetText.IsGet())
                {
                    isGetKey = true;
                }
                return;
            }
            //遅延中アクション受付しない
            if (isDelay)
            {
                return;
            }
            //アクションボタン押された
            if (!(isSnap = Input.GetButtonDown("Snap")))
            {
                // isSnap was assigned in the condition above, so it is false on every frame this
                // check is reached without a press.
                return;
            }
            //アクションを実行する
            SelectAction();
        }



        /*
         * アクションを実行するメソッド
         */

        //アクションを実行する
        private void SelectAction()
        {
            // The lock is set before the animation starts, so presses during the 0.7 s wait are
            // refused. Both branches clear it after a further 2.5 s, about 3.2 s per snap in
            // total.
            isDelay = true;
            //アクションアニメーション起動
            arm.SnapAction();

            StartCoroutine(DelayMethod(0.7f, () =>
            {
                //se呼び出し(フィンガースナップ)
                audioManager.PlaySe(MyUtility.SEType.Snap);
                // isTuningFork is read when the wait ends, not at the press, so a SetIsTuning call
                // during the 0.7 s changes which branch runs.
                if (isTuningFork)
                {
                    TuningForkAction();
                    // Returning here keeps the sonar branch from also running after the tuning
                    // fork branch.
                    return;
                }
                SonarAction();
            }));
        }
        //音叉を使用するアクション（ここ以下にセンサー起動以外は書かない）
        private void TuningForkAction()
        {
            //音伝道時間経過後に処理
            StartCoroutine(DelayMethod(2.5f, () =>
            {
                isDelay = false;
            }));
        }
        public void SetIsTuning(bool flg)
        {
            isTuningFork = flg;
        }
        //ソナーを使用するアクション
        private void SonarAction()
        {
            //MaterialChange()を呼び出して見た目を変更する
            MaterialChange(true);
            //se呼び出し(ソナー波)
            audioManager.PlaySe(MyUtility.SEType.Sensor);
            // IsSonar reports true for the 2.5 s of the wave; the white flash from MaterialChange
            // is still in progress when it is set.
            isSonar = true;

            //音伝道時間経過後に処理
            StartCoroutine(DelayMethod(2.5f, () =>
            {
                // The end of the wave goes through MaterialChange again, so the swap and flash
                // happen twice per sonar snap.
                isSonar = false;
                MaterialChange(false);
                isDelay = false;
            }));
        }
        //アクションによって見た目を加工する
        private void MaterialChange(bool isWave)
        {
            // A 0.05 s fade to white hides the swap. The material change, the wave flag and the
            // tuning fork message all happen under full white, and then a 0.2 s fade brings the
            // view back.
            fade.FadeOut(0.05f, Color.white, () =>
            {
                // Change takes no argument, so start and end of the wave are told apart only
                // through SetIsWave.
                allSonarSet.Change();//マテリアル変更
                fade.FadeIn(0.2f, Color.white, null);
                sonar.SetIsWave(isWave);

                // SendMessage targets components on this same GameObject and, with default
                // options, expects a receiver.
                SendMessage("ChangeTuningFork");
            });
        }
        //遅延を発生させるComponent
        private IEnumerator DelayMethod(float waitTime, Action action)
        {
            yield return new WaitForSeconds(waitTime);
            // The action runs only after the wait; if this component's coroutines are stopped
            // first, it is skipped and isDelay stays set.
            action();
        }


        /*
         * センサーに何かが衝突したメソッド
         */

        public void SensorOnTriggerEnter(Collider collider)
        {
            // Each handler returns early for other tags, so a collider only acts in the handler
            // for its own tag.
            OnTriggerEnterStep(collider);
            OnTriggerEnterEnemy(collider);
        }
        public void SensorOnTriggerStay(Collider collider)
        {
            // Stay handlers run every frame while the collider overlaps, which is why the Door and
            // Key handlers poll GetButtonDown here.
            OnTriggerStayDoor(collider);
            OnTriggerStayGlass(collider);
            OnTriggerStayKey(collider);
        }
        public void SensorOnTriggerExit(Collider collider)
        {
            OnTriggerExitDoor(collider);
        }




        //isTriggerをオンにしているオブジェクトのタグがステップの場合分岐
        void OnTriggerEnterStep(Collider collider)
        {
            //当たり判定に当たっているものがStepタグでないなら
            if (!collider.CompareTag("Step"))
            {
                return;
            }
            // Removing the controller stops player movement and look during the 2 s black fade
            // before GameOver loads.
            Destroy(GetComponent<FirstPersonController>());
            fade.FadeOut(2f, Color.black, () =>
            {
                SceneManager.LoadScene("GameOver");
            });
        }

        void OnTriggerStayGlass(Collider collider)
        {
            if (!collider.CompareTag("Glass"))
            {
                return;
            }
            //親オブジェクトをグラスコントロールで制御する
            Transform fallGlassPlane = collider.transform.parent;
            // The GlassControl lives on the parent of the tagged collider, not on the collider
            // itself.
            GlassControl glassEvent = fallGlassPlane.GetComponent<GlassControl>();
            glassEvent.FallStart();
        }

        //WM_EnemyのisTriggerをオンにしているオブジェクトのタグがEnemyの場合に分岐
        private void OnTriggerEnterEnemy(Collider collider)
        {
            //Enemyタグ以外であれば反応しない
            if (!collider.CompareTag("Enemy"))
            {
                return;
            }
            //アニメーションを変える
            collider.SendMessage("AttackAction");

            // The BGM stops and the attack sound plays as control passes to DeadPlayer, which
            // takes the camera and loads GameOver.
            audioManager.StopBgm();
            audioManager.PlaySe(MyUtility.SEType.Attack);

            Destroy(GetComponent<FirstPersonController>());
            // DeadPlayer is added to this same object once its movement controller has been
            // removed.
            gameObject.AddComponent<DeadPlayer>();
        }

        //Wall_PageDoor
        private void OnTriggerStayDoor(Collider collider)
        {
            if (!collider.CompareTag("Door"))
            {
                return;
            }
            DoorControl door = collider.GetComponent<DoorControl>();

            // The locked-door text stays shown while the player is inside a locked door's trigger
            // and is hidden by OnTriggerExitDoor.
            if (door.State == DoorState.Lock)
            {
                doortext.enabled = true;
            }

            if (!Input.GetButtonDown("Action"))
            {
                return;
            }
            // On a locked door this only plays the lock sound; otherwise it starts the door
            // moving.
            door.DoorAction();
        }
        private void OnTriggerExitDoor(Collider collider)
        {
            if (!collider.CompareTag("Door"))
            {
                return;
            }
            if (!doortext.enabled)
            {
                return;
            }
            doortext.enabled = false;
        }

        void OnTriggerStayKey(Collider collider)
        {
            if (!collider.CompareTag("Key"))
            {
                return;
            }
            if (!Input.GetButtonDown("Action"))
            {
                return;
            }
            Key key = collider.GetComponent<Key>();
            // KeyAndDoorManager watches for Hold to unlock the door paired with this key.
            key.State = KeyState.Hold;
        }
        /*
         *getter
         */
        //ソナーアクション中か？
        public bool IsSonar
        {
            get { return isSonar; }
        }
        //アクションしたか
        public bool IsSnap
        {
            get { return isSnap; }
        }
    }
}
