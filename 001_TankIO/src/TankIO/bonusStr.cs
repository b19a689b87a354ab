/*
 * Shows this object for a short effect: CallEff activates it and starts a coroutine that waits
 * three seconds of scaled time and then deactivates it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace TankIO
{
    public class bonusStr : MonoBehaviour
    {
        public SpriteRenderer[] bonus_strArr;
        public void CallEff(int type)
        {
            // Activation has to come first, because a coroutine can't be started on an inactive
            // GameObject.
            gameObject.SetActive(true);
            StartCoroutine(text_eff(type));
        }
        public IEnumerator text_eff(int type)
        {
            yield return new WaitForSeconds(3f);
            
            gameObject.SetActive(false);
            yield break;
        }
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
