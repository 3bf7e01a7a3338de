/*
 * Chases the Player-tagged object. Every frame it looks the player up again. When a navmesh
 * raycast to the player is unobstructed, it turns toward the player and sets the player's position
 * as the agent's destination. AttackAction fires the Attack animator trigger; ActionController
 * calls it by SendMessage when this enemy's trigger touches the player's sensor.
 */
using UnityEngine;

namespace FingerSnap
{
    public class EnemyController : MonoBehaviour
    {
        private GameObject player;
        private NavMeshAgent agent;
        public float speed;
        Animator anim;


        void Start()
        {
            player = GameObject.FindGameObjectWithTag("Player");
            agent = GetComponent<NavMeshAgent>();
            anim = GetComponent<Animator>();
        }

        void Update()
        {
            //対象オブジェクトが設定されていないなら処理なし
            player = GameObject.FindGameObjectWithTag("Player");
            if (player == null)
            {
                return;
            }
            //対象オブジェクトに向かって回転し、その方向に進みたい
            transform.rotation = Direction();

            if (Discovery(player.transform.position))
            {
                agent.SetDestination(player.transform.position);
            }
        }

        //目標位置が見えているかを判定するメソッド
        private bool Discovery(Vector3 position)
        {
            // NavMeshAgent.Raycast returns true when the straight line along the navmesh to the
            // target hits a boundary, so a hit means the player is hidden.
            NavMeshHit hit;
            //目標位置への線分が障害物とかぶっていないか調べる
            if (agent.Raycast(position, out hit))
            {
                //線分にぶつかったら、見えていないと判定する
                return false;
            }
            return true;
        }

        //方向転換の為の処理メソッド
        private Quaternion Direction()
        {
            //対象オブジェクトが設定されていないなら処理なし
            if (player == null)
            {
                return transform.rotation;
            }
            Vector3 toward = player.transform.position;

            // A hidden player leaves the rotation unchanged, so the enemy only turns toward a
            // player it can see.
            if (!Discovery(toward))
            {
                return transform.rotation;
            }
            //対象オブジェクトの座標の
            //y軸情報は操作をしないと上を向いてしまう
            toward.y = transform.position.y;
            //向いて居る方向　自分の位置 - 目標の位置
            Quaternion newRotation = Quaternion.LookRotation(toward - transform.position);
            // speed is the Slerp fraction: 0 keeps the current rotation, 1 faces the player at
            // once, and 0.1 closes a tenth of the remaining angle each frame.
            return Quaternion.Slerp(transform.rotation, newRotation, speed);
        }

        //判定
        float GetDistanceP()
        {
            Vector3 otherPos = player.transform.position;
            Vector3 myPos = transform.position;
            return Vector3.Distance(otherPos, myPos);
        }

        public void AttackAction()
        {
            anim.SetTrigger("Attack");
        }
    }
}
