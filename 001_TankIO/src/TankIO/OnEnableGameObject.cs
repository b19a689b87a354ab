/*
 * Does nothing outside the "MainMenu" scene. Inside it, enabling this object hides every listed
 * object and records whether each one was active. Disabling it turns back on only the objects
 * recorded as active, so anything already hidden beforehand stays hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TankIO
{
    public class OnEnableGameObject : MonoBehaviour
    {

        public Transform[] listGameObjectNeedInActive;

        private bool[] statusGO;

        // Use this for initialization
        void OnEnable ()
        {
            if (IsGameplayScene())
            {
                return;
            }

            statusGO = new bool[listGameObjectNeedInActive.Length];
            for (int i = 0; i < listGameObjectNeedInActive.Length; i++)
            {
                statusGO[i] = listGameObjectNeedInActive[i].gameObject.activeSelf;
                listGameObjectNeedInActive[i].gameObject.SetActive(false);
            }
        }

        void OnDisable()
        {
            if (IsGameplayScene())
            {
                return;
            }

            for (int i = 0; i < listGameObjectNeedInActive.Length; i++)
            {
                // statusGO comes from the last OnEnable and is indexed in step with the list.
                if (!statusGO[i])
                {
                    continue;
                }
                listGameObjectNeedInActive[i].gameObject.SetActive(true);
            }
        }

        bool IsGameplayScene()
        {
            // Any active scene not named exactly "MainMenu" counts as gameplay.
            return (SceneManager.GetActiveScene().name != "MainMenu");
        }
    }
}
