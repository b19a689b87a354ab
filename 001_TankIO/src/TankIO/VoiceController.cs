/*
 * Declares a behaviour whose Start and Update have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TankIO{
    public class VoiceController : MonoBehaviour
    {

		void Start () {
		
		}
		
		void Update () {

		}
	}
}
