/*
 * Plays a scripted wake-up sequence for the opening event as a state machine driven from Update.
 * Each step animates this object and then sets the state to its own name, which selects the next
 * step. The first step swings the object on a unit circle around eventPivot while it pitches.
 * Later steps level the pitch and turn the yaw right, back, left and back, with small random
 * jitter. The last step eases toward eventPivot2, then activates the player and the set object,
 * after which the pivots and this object are destroyed.
 */
using UnityEngine;

namespace FingerSnap
{
    public class FirstEvent : MonoBehaviour
    {
        [SerializeField]
        GameObject eventPivot = default;
        /// <summary >
        /// 最終的な位置を決めるピポット
        /// </summary >
        [SerializeField]
        GameObject eventPivot2 = default;

        /// <summary>
        /// オフセット
        /// </summary>
        [SerializeField]
        Vector3 offSet = Vector3.zero;
        [SerializeField]
        float rotateSpeed = 1f;


        [SerializeField]
        GameObject player = default;
        [SerializeField]
        GameObject set = default;

        private float radius;//回転半径

        /// <summary>
        /// Position on the circle around eventPivot in degrees, stepping from 180 down to 90.
        /// </summary>
        private float angle;

        //現在の状態
        private FirstEventState state = FirstEventState.Sleep;
        enum FirstEventState
        {
            /// <summary>
            /// 初期位置
            /// </summary> 
            Sleep,
            /// <summary>
            /// 座る
            /// </summary>
            SitUp,

            /// <summary>
            /// 前を少し見る
            /// </summary>
            LookUp,

            /// <summary >
            /// 右を見る
            /// </summary >
            Rigth_F,

            /// <summary >
            /// 前を見る
            /// </summary >
            Rigth_B,

            /// <summary >
            /// 左を見る
            /// </summary >
            Left_F,

            /// <summary >
            /// 前を向いて少し立ち上がる
            /// </summary >
            Left_B,

            /// <summary >
            /// チョットだけ立ち上がる
            /// </summary >
            FrontUp
        };
        // Use this for initialization
        void Start()
        {
            GameObject.FindGameObjectWithTag("AudioManager").GetComponent<MyUtility.AudioManager>()
                .PlayBgm(MyUtility.BGMType.Event);
            state = FirstEventState.Sleep;

            radius = (this.transform.position.x - eventPivot.transform.position.x);
            // 180 puts the first frame on the negative x side of the pivot, since cos is -1 there.
            angle = 180;
        }

        private void Update()
        {
            // Each state names the step just finished, and its case runs the next step; for
            // example, Sleep runs SitUp and SitUp runs LookUp.
            switch (state)
            {
                case FirstEventState.Sleep:
                    SitUp();
                    break;
                //case 1は　座った状態から体を伸ばす
                case FirstEventState.SitUp:
                    LookUp();
                    break;
                case FirstEventState.LookUp:
                    Rigth();
                    break;
                case FirstEventState.Rigth_F:
                    Rigth_B();
                    break;
                case FirstEventState.Rigth_B:
                    Left();
                    break;
                case FirstEventState.Left_F:
                    Left_B();
                    break;
                case FirstEventState.Left_B:
                    FrontUp();
                    break;
                case FirstEventState.FrontUp:
                    // The player and set were activated on the frame that entered FrontUp, so the
                    // pivots can be removed here.
                    Destroy(eventPivot);
                    Destroy(eventPivot2);
                    Destroy(this.gameObject);
                    break;
            }
        }

        /// <summary>
        /// 座った位置が決まるまで
        /// </summary>
        void SitUp()
        {
            Vector3 p = eventPivot.transform.position;
            // Angle 135 gives rad 2.356 and places the object at pivot plus (-0.707, 0.707): a
            // unit circle in the XY plane, with z kept.
            float rad = Mathf.PI * angle / 180;
            float qx = p.x + Mathf.Cos(rad) * 1f;
            float qy = p.y + Mathf.Sin(rad) * 1f;
            // Pitch and orbit both advance by rotateSpeed degrees a second, so the body tilts in
            // step with its travel round the circle.
            this.transform.Rotate(rotateSpeed * Time.deltaTime, 0, 0);
            Vector3 newP = new Vector3(qx, qy, this.transform.position.z);

            this.transform.position = newP;
            angle -= rotateSpeed * Time.deltaTime;

            // At rotateSpeed 1, the 90-degree sweep from 180 down to 90 takes 90 seconds.
            if (angle <= 90)
            {
                state = FirstEventState.SitUp;
                return;
            }

        }

        void LookUp()
        {
            // DeltaAngle returns the signed shortest difference from the current pitch to 0. A
            // pitch of 30 gives -30, so the object turns back at 50 degrees a second until it is
            // within 0.1.
            float lookTemp = Mathf.DeltaAngle(this.transform.eulerAngles.x, 0);
            if (lookTemp < -0.1f)
            {
                this.transform.Rotate(new Vector3(-50 * Time.deltaTime, 0));
                return;
            }
            state = FirstEventState.LookUp;
        }
        void Rigth()
        {
            // The step keeps turning toward positive yaw while the signed difference to 160 is
            // above -0.1; a yaw of 90 gives 70.
            float rigthTemp = Mathf.DeltaAngle(this.transform.eulerAngles.y, 160);
            if (rigthTemp > -0.1f)
            {
                // The integer Random.Range excludes its maximum, so the extra turn is 0 to 0.4
                // degrees a frame and the pitch jitter is -0.02 to 0.01.
                float extraDegree = Random.Range(0, 5) * 0.1f;
                float l_f_rand = Random.Range(-2, 2) * 0.01f;
                this.transform.Rotate(new Vector3(l_f_rand, 50 * Time.deltaTime + extraDegree));
                return;
            }
            state = FirstEventState.Rigth_F;
        }
        void Rigth_B()
        {
            // The step turns toward negative yaw while the yaw is more than 0.1 past 90.
            float rigthTemp_B = Mathf.DeltaAngle(this.transform.eulerAngles.y, 90);
            if (rigthTemp_B < -0.1f)
            {
            
                float extraDegree = Random.Range(0, 5) * 0.1f;
           
                this.transform.Rotate(new Vector3(0, -(50 * Time.deltaTime + extraDegree)));
                return;
            }
            state = FirstEventState.Rigth_B;
        }

        void Left()
        {
            // The step ends once the signed difference to 200 turns negative. When turning down
            // from 90, this happens as the yaw passes 20, where the difference wraps from 180 to
            // -180.
            float leftTemp = Mathf.DeltaAngle(this.transform.eulerAngles.y, 200);
            if (leftTemp > -0.1f)
            {
      
                float extraDegree = Random.Range(0, 5) * 0.1f;
                float l_f_rand = Random.Range(-2, 2) * 0.01f;
                this.transform.Rotate(new Vector3(l_f_rand, -(50 * Time.deltaTime + extraDegree)));
                return;
            }
            state = FirstEventState.Left_F;
        }
        void Left_B()
        {
            // The step turns toward positive yaw until the yaw passes 90 by more than 0.1.
            float leftTemp_B = Mathf.DeltaAngle(this.transform.eulerAngles.y, 90);
            if (leftTemp_B > -0.1f)
            {
                
                float extraDegree = Random.Range(0, 5) * 0.1f;
                this.transform.Rotate(new Vector3(0, 50 * Time.deltaTime + extraDegree));
                return;
            }
            state = FirstEventState.Left_B;
        }

        void FrontUp()
        {
            // Each frame covers 2% of the remaining distance, so a gap of 5 units becomes 4.9; the
            // pace depends on the frame rate.
            this.transform.position = Vector3.Lerp(this.transform.position, eventPivot2.transform.position, 0.02f);
            float dis = Vector3.Distance(this.transform.position, eventPivot2.transform.position);
            if (dis < 1)
            {
                //体の高さを下げる
                Vector3 pos = eventPivot2.transform.position;
                // Within 1 unit, this moves the target itself each frame, so the remaining
                // distance changes under the Lerp.
                pos.y = 4.15f;
                eventPivot2.transform.position = pos;
            }
            if (dis < 0.1f)
            {
                // Activation happens only once the object is within 0.1 of the target, and it ends
                // the sequence.
                player.SetActive(true);
                set.SetActive(true);
                state = FirstEventState.FrontUp;
            }
        }
    }
}
