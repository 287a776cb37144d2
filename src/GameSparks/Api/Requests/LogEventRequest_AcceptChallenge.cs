using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Accepts the challenge a player sent, with the three songs of the match.
	/// </summary>
	public class LogEventRequest_AcceptChallenge : GSTypedRequest<LogEventRequest_AcceptChallenge, LogEventResponse>
	{
		public LogEventRequest_AcceptChallenge() : base("LogEventRequest")
		{
			request.AddString("eventKey", "AcceptChallenge");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}

		public LogEventRequest_AcceptChallenge Set_challengerId(string value)
		{
			request.AddString("challengerId", value);
			return this;
		}

		public LogEventRequest_AcceptChallenge Set_challengerName(string value)
		{
			request.AddString("challengerName", value);
			return this;
		}

		/// <summary>
		/// The three song ids are numbers and are played in this order.
		/// </summary>
		public LogEventRequest_AcceptChallenge Set_idSong(long value)
		{
			request.AddNumber("idSong", value);
			return this;
		}

		public LogEventRequest_AcceptChallenge Set_idSong1(long value)
		{
			request.AddNumber("idSong1", value);
			return this;
		}

		public LogEventRequest_AcceptChallenge Set_idSong2(long value)
		{
			request.AddNumber("idSong2", value);
			return this;
		}
	}
}
