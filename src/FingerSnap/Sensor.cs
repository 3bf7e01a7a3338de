using UnityEngine;

namespace FingerSnap
{
    /// <summary>
    /// Sits on the player's sensor child and passes its trigger callbacks to the player's
    /// ActionController.
    /// </summary>
    public class Sensor : MonoBehaviour
    {
        private ActionController action;

        void Start()
        {
            action = GetComponentInParent<ActionController>();
        }

        private void OnTriggerEnter(Collider collider)
        {
            action.SensorOnTriggerEnter(collider);
        }

        private void OnTriggerStay(Collider collider)
        {
            action.SensorOnTriggerStay(collider);
        }

        private void OnTriggerExit(Collider collider)
        {
            action.SensorOnTriggerExit(collider);
        }
    }
}
