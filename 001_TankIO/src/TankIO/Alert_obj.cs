/*
 * A MonoBehaviour in TankIO whose empty Start and Update add no runtime behaviour.
 */
using UnityEngine;

namespace TankIO {
    public class Alert_obj : MonoBehaviour {
        // Start is called before the first frame update
        void Start() {

        }

        // Update is called once per frame
        void Update() {

        }
    }
}
