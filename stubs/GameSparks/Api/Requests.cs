// Stand-in for the GameSparks client SDK: the built-in login requests the app sends
// (device id and Facebook). They go through the same path as the generated event requests.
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

        public DeviceAuthenticationRequest SetDeviceId(string deviceId)
        {
            request.AddString("deviceId", deviceId);
            return this;
        }

        public DeviceAuthenticationRequest SetDeviceOS(string deviceOS)
        {
            request.AddString("deviceOS", deviceOS);
            return this;
        }
    }

    public class FacebookConnectRequest : GSTypedRequest<FacebookConnectRequest, AuthenticationResponse>
    {
        public FacebookConnectRequest() : base("FacebookConnectRequest")
        {
        }

        protected override GSTypedResponse BuildResponse(GSObject response)
        {
            return new AuthenticationResponse(response);
        }

        public FacebookConnectRequest SetAccessToken(string accessToken)
        {
            request.AddString("accessToken", accessToken);
            return this;
        }

        /// <summary>
        /// Logs in as the player already linked to this Facebook account, if there is one.
        /// </summary>
        public FacebookConnectRequest SetSwitchIfPossible(bool switchIfPossible)
        {
            request.AddBoolean("switchIfPossible", switchIfPossible);
            return this;
        }
    }
}
