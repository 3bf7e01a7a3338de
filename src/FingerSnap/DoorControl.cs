/*
 * A door that rotates itself around a serialized axis. DoorAction plays a sound and sets the state
 * to Move unless the door is locked. While the state is Move, oldState (the last resting state)
 * decides the direction. From Close the door opens until yDegree reaches maxDegree; from Open it
 * closes until yDegree reaches 0. When the turn ends, the new resting state is stored in both
 * fields. Outside code can also set State directly, as KeyAndDoorManager does to unlock a door.
 */
using UnityEngine;
using MyUtility;

public enum DoorState
{
    //開いている
    Open,
    //閉まっている
    Close,
    //アニメーション中
    Move,
    //ロック
    Lock
}
public enum DoorType
{
    Normal,
    Put
}
namespace FingerSnap
{
    public class DoorControl : MonoBehaviour
    {
        /*
         * 公開変数宣言&　初期化
         */
        [SerializeField]
        DoorType type;
        //ドアの状態
        [SerializeField]
        DoorState currentState = DoorState.Close;
        /// <summary>
        /// The last resting state, Close or Open; it picks the turn direction while currentState is
        /// Move.
        /// </summary>
        DoorState oldState;
        //回転軸
        [SerializeField]
        Vector3 axis;
        //回転角
        [SerializeField, Range(0, 150)]
        float maxDegree = 120;
        /// <summary>
        /// Unsigned degrees turned so far from the closed pose, compared against maxDegree and 0.
        /// </summary>
        float yDegree;
        //回転速度
        [SerializeField]
        float speed = 60;

        private AudioManager audioManager;


        /*
         * 初期化
         * 毎フレーム処理
         */

        void Start()
        {
            audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
            oldState = DoorState.Close;
            yDegree = 0;
        }
        void Update()
        {
            //オブジェクト自身の回転を実行
            // Turns speed times deltaTime degrees per frame around the normalized axis; a zero
            // axis gives no turn.
            transform.Rotate(Vector3.Normalize(axis) * Rotation());
        }




        //回転を管理するメソッド
        public void DoorAction()
        {
            if (currentState == DoorState.Lock)
            {
                audioManager.PlaySe(SEType.Door_Lock);
                return;
            }
            // PlaySE runs before the state becomes Move, so its Close or Open check sees the
            // resting state. A press while the door is already moving skips the sound but still
            // sets Move.
            PlaySE();
            currentState = DoorState.Move;
        }
        private float Rotation()
        {
            if (CheckMoveState(DoorState.Close))
            {
                return OpenMove();
            }
            else if (CheckMoveState(DoorState.Open))
            {
                return CloseMove();
            }
            // Zero whenever the door is not moving, so Update turns nothing.
            return 0;
        }

        //現在の状態が目的の状態に移動中か判定
        private bool CheckMoveState(DoorState state)
        {
            if (currentState != DoorState.Move)
            {
                return false;
            }
            if (oldState != state)
            {
                return false;
            }
            return true;
        }
        //ドアを開ける処理
        private float OpenMove()
        {
            //回転量が最大値未満なら
            if (yDegree < maxDegree)
            {
                //本来の回転量を増加して、正の回転量を返す
                yDegree += (Mathf.Abs(speed) * Time.deltaTime);
                // Speed 60 at a deltaTime of 0.02 adds 1.2 degrees a frame, so 120 is reached
                // after 100 frames; the last step can pass maxDegree slightly.
                return speed * Time.deltaTime;
            }
            //回転量が最大になったら状態を変更して、０を返す
            currentState = oldState = DoorState.Open;
            return 0f;
        }
        //ドアを閉める処理
        private float CloseMove()
        {
            //回転量が０になるまで
            if (yDegree > 0)
            {
                yDegree -= Mathf.Abs(speed) * Time.deltaTime;
                // Negating the step turns the door back the same way it opened.
                return -speed * Time.deltaTime;
            }
            currentState = oldState = DoorState.Close;
            return 0;
        }

        //--プロパティーメソッド--
        //状態変数のgetter
        public DoorState State
        {
            get
            {
                return currentState;
            }
            set
            {
                // Writing Close here unlocks a locked door without moving it.
                currentState = value;
            }
        }




        //音の再生
        void PlaySE()
        {
            //ドアの開け閉めの音を再生
            if (currentState == DoorState.Close ||
                currentState == DoorState.Open)
            {
                // Indexed by DoorType's order: Normal picks Door and Put picks Door_Wood.
                SEType[] audio = { SEType.Door, SEType.Door_Wood };
                audioManager.PlaySe(audio[(int)type]);
            }
        }
    }
}
