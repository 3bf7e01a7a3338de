using UnityEngine;
using UnityEngine.UI;

namespace FingerSnap
{
    /// <summary>
    /// Shows its message while the player is inside its trigger. IsGet stays true once the player
    /// has entered.
    /// </summary>
    public class TextItem : MonoBehaviour
    {
        [SerializeField]
        Text text;

        private bool isGet;

        private void OnTriggerEnter(Collider collider)
        {
            if (!collider.CompareTag("Player"))
            {
                return;
            }
            text.enabled = true;
            isGet = true;
        }

        private void OnTriggerExit(Collider collider)
        {
            if (!collider.CompareTag("Player"))
            {
                return;
            }
            text.enabled = false;
        }

        public bool IsGet()
        {
            return isGet;
        }
    }
}
