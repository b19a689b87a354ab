using UnityEngine;

namespace TankIO
{
    /// <summary>
    /// The aiming arrow on the local player's turret: red while the gun reloads, its own colour
    /// otherwise.
    /// </summary>
    public class ArrowTank : MonoBehaviour
    {
        public Renderer arrowRenderer;
        public Material redMaterial;

        private Material defaultMaterial;

        void Awake()
        {
            defaultMaterial = arrowRenderer.material;
        }

        public void SetToRed()
        {
            arrowRenderer.material = redMaterial;
        }

        public void SetToDefaul()
        {
            arrowRenderer.material = defaultMaterial;
        }
    }
}
