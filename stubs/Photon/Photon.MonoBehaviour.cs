// Stand-in for PUN classic's Photon.MonoBehaviour (a MonoBehaviour with a cached photonView).
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        private PhotonView pvCache;

        public PhotonView photonView
        {
            get
            {
                if (pvCache == null)
                {
                    pvCache = GetComponent<PhotonView>();
                }
                return pvCache;
            }
        }
    }
}
