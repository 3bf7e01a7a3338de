using UnityEngine;

namespace FingerSnap
{
    /// <summary>
    /// The sonar wave: its sphere grows from the player while the wave lasts.
    /// </summary>
    public class Sonar : MonoBehaviour
    {
        //広がる速さ
        [SerializeField]
        float speed = 10f;

        private bool isWave;

        void Update()
        {
            if (!isWave)
            {
                return;
            }
            transform.localScale = transform.localScale + new Vector3(1, 1, 1) * speed * Time.deltaTime;
        }

        /// <summary>
        /// true starts the wave; false ends it and shrinks the sphere back to nothing.
        /// </summary>
        public void SetIsWave(bool flg)
        {
            isWave = flg;
            if (!isWave)
            {
                transform.localScale = Vector3.zero;
            }
        }
    }
}
