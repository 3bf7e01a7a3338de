/*
 * A glass pane that can shatter. FallStart puts an instance of the glassSplit prefab in the pose
 * of the GlassPlane child and parents it here, then destroys that child. Ten seconds later,
 * ChangeState sets Delete, and Update then destroys this whole object along with the split pieces.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FingerSnap
{
    public class GlassControl : MonoBehaviour
    {
        [SerializeField]
        GameObject glassSplit;
        GameObject glassPlane;
        GlassState state = GlassState.Normal;

        void Start()
        {
            // A child named GlassPlane must exist when Start runs.
            glassPlane = transform.Find("GlassPlane").gameObject;
            state = GlassState.Normal;
        }

        // Update is called once per frame
        void Update()
        {
            if (state != GlassState.Delete)
            {
                return;
            }
            Destroy(gameObject);
        }

        public void FallStart()
        {
            // Parenting the split here means it is destroyed along with this object when the state
            // becomes Delete.
            CreateSplit().transform.parent = transform;
            Destroy(glassPlane);

            state = GlassState.Fall;
            // The 10-second wait gives the split pieces time before this object is removed.
            StartCoroutine(ChangeState(10));
        }

        private GameObject CreateSplit()
        {
            Vector3 pos = glassPlane.transform.position;
            Quaternion rote = glassPlane.transform.rotation;
            return
                (GameObject)Instantiate(glassSplit, pos, rote);
        }
        private IEnumerator ChangeState(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            state = GlassState.Delete;
        }
    }
}
