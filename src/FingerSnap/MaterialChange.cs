using UnityEngine;

namespace FingerSnap
{
    /// <summary>
    /// Swaps every renderer it holds between its own material and the sonar material, and back
    /// on the next call.
    /// </summary>
    public class MaterialChange : MonoBehaviour
    {
        [SerializeField]
        Renderer[] renderers;
        [SerializeField]
        Material sonarMaterial;

        private Material[] ownMaterials;
        private bool isSonar;

        void Start()
        {
            ownMaterials = new Material[renderers.Length];
            for (int i = 0; i < renderers.Length; i++)
            {
                ownMaterials[i] = renderers[i].material;
            }
        }

        public void Change()
        {
            isSonar = !isSonar;
            for (int i = 0; i < renderers.Length; i++)
            {
                //割れたガラスなど、消えたものは飛ばす
                if (renderers[i] == null)
                {
                    continue;
                }
                renderers[i].material = isSonar ? sonarMaterial : ownMaterials[i];
            }
        }
    }
}
