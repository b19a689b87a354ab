using System.Collections.Generic;
using Facebook.Unity;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;

namespace TankIO
{
    public class FacebookManager : MonoBehaviour
    {
        // Shown while the player's account has no Facebook linked; its button calls ConnectToFacebook.
        public GameObject connect_btn;

        // Links the player's Facebook account to the logged-in GameSparks player.
        public void ConnectToFacebook()
        {
            if (!FB.IsInitialized)
            {
                FB.Init(ConnectToFacebook);
                return;
            }
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "user_friends" }, OnFacebookLogin);
        }

        private void OnFacebookLogin(ILoginResult result)
        {
            if (!FB.IsLoggedIn)
            {
                Debug.Log("Facebook login: " + (result.Cancelled ? "cancelled" : result.Error));
                return;
            }
            // Sent while a player is logged in, the request links the Facebook account to that player.
            new FacebookConnectRequest().SetAccessToken(AccessToken.CurrentAccessToken.TokenString).Send(OnFacebookConnect);
        }

        private void OnFacebookConnect(AuthenticationResponse response)
        {
            if (response.HasErrors)
            {
                Debug.Log("Error: " + response.Errors.JSON);
                return;
            }
            GameSparksManager.Instance.applicationUser.FBID = response.ScriptData.GetString("FBID");

            // An open social panel now shows the friend tabs.
            if (MainMenu.instand.socialManager.gameObject.activeSelf)
            {
                MainMenu.instand.PressOpenSocial();
                MainMenu.instand.socialManager.OnEnable();
            }
        }

        public void CheckStatusButtonConnect()
        {
            connect_btn.SetActive(string.IsNullOrEmpty(GameSparksManager.Instance.applicationUser.FBID));
        }
    }
}
