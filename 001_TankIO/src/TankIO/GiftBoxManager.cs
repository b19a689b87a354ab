/*
 * An empty component; its Start and Update methods do nothing.
 */
using UnityEngine;

namespace TankIO
{
public class GiftBoxManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
}
