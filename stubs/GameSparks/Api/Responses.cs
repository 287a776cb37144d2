// Stand-in for the GameSparks client SDK: the response types the app reads. Each wraps the
// response JSON the server stand-in answered with.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class LogEventResponse : GSTypedResponse
    {
        public LogEventResponse(GSData data) : base(data)
        {
        }

        public GSData ScriptData
        {
            get { return response.GetGSData("scriptData"); }
        }
    }

    public class LogChallengeEventResponse : GSTypedResponse
    {
        public LogChallengeEventResponse(GSData data) : base(data)
        {
        }
    }

    /// <summary>
    /// The answer to a device or Facebook login. NewPlayer is true when the server created the
    /// account for this login.
    /// </summary>
    public class AuthenticationResponse : GSTypedResponse
    {
        public AuthenticationResponse(GSData data) : base(data)
        {
        }

        public string UserId
        {
            get { return response.GetString("userId"); }
        }

        public bool? NewPlayer
        {
            get { return response.GetBoolean("newPlayer"); }
        }
    }
}
