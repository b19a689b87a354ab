/*
 * Both Awake and OnSceneLoaded have empty bodies, so the component has no effect as written.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TankIO
{
    public class UIRestartButton : MonoBehaviour
    {
        void Awake()
        {
        }

        void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
        }
    }
}
