/*
 * Sets a shader float, _Desaturation, every frame, in edit mode too, on this object's own copy of
 * sourceMaterial. The copy is made and assigned to the sibling Graphic the first time it is
 * needed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.ui
{
    [RequireComponent(typeof(Graphic))]
    [ExecuteInEditMode]
    public class GraphicSaturationControl : MonoBehaviour
    {
        [SerializeField]
        private Material sourceMaterial = null;

        private Material _instance;

        public float Desaturation = 0f;

        private Material instance
        {
            get
            {
                // Creating the copy lazily gives each Graphic its own material, so changing one
                // object's desaturation leaves others that share the source alone.
                if (_instance == null)
                {
                    _instance = new Material(sourceMaterial);
                    // Apply the instance material to the UI Graphic
                    GetComponent<Graphic>().material = _instance;
                }

                return _instance;
            }
        }

        private void OnDestroy()
        {
            // Destroy our instance material reference
            if (_instance != null)
            {
                // The copy was created by this component, so it is destroyed here along with the
                // component.
                Destroy(_instance);
            }
        }

        private void Update()
        {
            instance.SetFloat("_Desaturation", Desaturation);
        }
    }
}
