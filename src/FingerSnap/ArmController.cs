using UnityEngine;

namespace FingerSnap
{
    public class ArmController : MonoBehaviour
    {
        private Animator anim;

        // Use this for initialization
        void Start()
        {
            anim = GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        public void SnapAction()
        {
            // "Snap" must match a trigger parameter in this Animator; anim is null before Start.
            anim.SetTrigger("Snap");
        }
    }
}
