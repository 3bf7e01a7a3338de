using UnityEngine;

/// <summary>
/// Putting is the default value and Hold the picked-up value.
/// </summary>
public enum KeyState
{
    Putting,//置いてある
    Hold//保持中
}
namespace FingerSnap
{
    public class Key : MonoBehaviour
    {
        GameObject key_Mesh;
        KeyState keyState;

        // Use this for initialization
        void Start()
        {
            keyState = KeyState.Putting;
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Set to Hold by ActionController; KeyAndDoorManager destroys the key when it sees Hold.
        /// </summary>
        public KeyState State
        {
            get { return keyState; }
            set { keyState = value; }
        }
    }
}
