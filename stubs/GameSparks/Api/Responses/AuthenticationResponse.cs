// Stand-in for the GameSparks SDK's GameSparks.Api.Responses.AuthenticationResponse (the answer to a login).
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class AuthenticationResponse : GSTypedResponse
    {
        public AuthenticationResponse(GSData data) : base(data)
        {
        }

        public string UserId
        {
            get { return response.GetString("userId"); }
        }

        public string DisplayName
        {
            get { return response.GetString("displayName"); }
        }

        public bool? NewPlayer
        {
            get
            {
                object value;
                response.data.TryGetValue("newPlayer", out value);
                return value as bool?;
            }
        }
    }
}
