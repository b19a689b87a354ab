using UnityEngine;
using Facebook.Unity;
namespace TankIO
{
    public class TutorialManager : MonoBehaviour
    {
        public GameObject player;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
