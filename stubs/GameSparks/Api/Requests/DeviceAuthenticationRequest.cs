// Stand-in for the GameSparks SDK's GameSparks.Api.Requests.DeviceAuthenticationRequest (login by device).
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
    public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
    {
        public DeviceAuthenticationRequest() : base("DeviceAuthenticationRequest")
        {
        }

        protected override GSTypedResponse BuildResponse(GSObject response)
        {
            return new AuthenticationResponse(response);
        }

        public DeviceAuthenticationRequest SetDisplayName(string displayName)
        {
            request.AddString("displayName", displayName);
            return this;
        }
    }
}
