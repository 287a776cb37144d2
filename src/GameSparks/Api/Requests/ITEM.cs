using UnityEngine;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Typed request that raises the GetDataWinLose event inside a challenge. The response is
	/// wrapped as a LogChallengeEventResponse.
	/// </summary>
	public class LogChallengeEventRequest_GetDataWinLose : GSTypedRequest<LogChallengeEventRequest_GetDataWinLose, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetDataWinLose () 
        : base("LogChallengeEventRequest")
		{
			// The event key is fixed here, so every request of this type targets the same backend
			// event. The setters only add attributes to it.
			request.AddString("eventKey", "GetDataWinLose");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// The instance ID of the challenge where this event was raised (optional if event sent directly from challenge, user is implied by the logged in user whose challenge this is)
		/// </summary> 
	    public LogChallengeEventRequest_GetDataWinLose SetChallengeInstanceId(string challengeInstanceId)
	    {
	        request.AddString("challengeInstanceId", challengeInstanceId);
	        return this;
	    }	

		/// <summary>
		/// Sends the id attribute as a string. Each setter returns this, so calls can be chained
		/// before sending.
		/// </summary>
		public LogChallengeEventRequest_GetDataWinLose Set_id( string value )
		{
		    request.AddString( "id", value );
		    return this;
		}


	}

	/// <summary>
	/// Raises GetScoreBoardEndless as a plain log event, outside any challenge.
	/// </summary>
	public class LogEventRequest_GetScoreBoardEndless : GSTypedRequest<LogEventRequest_GetScoreBoardEndless, LogEventResponse>
	{
		public LogEventRequest_GetScoreBoardEndless () 
        : base("LogEventRequest")
		{
			request.AddString("eventKey", "GetScoreBoardEndless");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse(response);
		}
		/// <summary>
		/// The score goes out as a number attribute, so it must fit in a long.
		/// </summary>
		public LogEventRequest_GetScoreBoardEndless Set_score( long value )
		{
		    request.AddNumber( "score", value );
		    return this;
		}

		/// <summary>
		/// isEndless is sent as a number rather than a bool. The values the backend accepts are
		/// fixed by the event definition, not by this class.
		/// </summary>
		public LogEventRequest_GetScoreBoardEndless Set_isEndless( long value )
		{
		    request.AddNumber( "isEndless", value );
		    return this;
		}


	}



	/// <summary>
	/// Challenge version of GetScoreBoardEndless. It carries the same score and isEndless
	/// attributes and can also take a challenge instance id.
	/// </summary>
	public class LogChallengeEventRequest_GetScoreBoardEndless : GSTypedRequest<LogChallengeEventRequest_GetScoreBoardEndless, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GetScoreBoardEndless () 
        : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GetScoreBoardEndless");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// The instance ID of the challenge where this event was raised (optional if event sent directly from challenge, user is implied by the logged in user whose challenge this is)
		/// </summary> 
	    public LogChallengeEventRequest_GetScoreBoardEndless SetChallengeInstanceId(string challengeInstanceId)
	    {
	        request.AddString("challengeInstanceId", challengeInstanceId);
	        return this;
	    }	

		/// <summary>
		/// The attribute name must match the plain event's "score" so that both versions feed the
		/// same backend event.
		/// </summary>
		public LogChallengeEventRequest_GetScoreBoardEndless Set_score( long value )
		{
		    request.AddNumber( "score", value );
		    return this;
		}

		public LogChallengeEventRequest_GetScoreBoardEndless Set_isEndless( long value )
		{
		    request.AddNumber( "isEndless", value );
		    return this;
		}


	}



	/// <summary>
	/// Raises QuickMatchCollector with no attributes beyond the event key.
	/// </summary>
	public class LogEventRequest_QuickMatchCollector : GSTypedRequest<LogEventRequest_QuickMatchCollector, LogEventResponse>
	{
		public LogEventRequest_QuickMatchCollector () 
        : base("LogEventRequest")
		{
			request.AddString("eventKey", "QuickMatchCollector");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse(response);
		}
		}
	/// <summary>
	/// Challenge version of QuickMatchCollector. Its only extra input is the challenge instance id.
	/// </summary>
	public class LogChallengeEventRequest_QuickMatchCollector : GSTypedRequest<LogChallengeEventRequest_QuickMatchCollector, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_QuickMatchCollector () 
        : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "QuickMatchCollector");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// The instance ID of the challenge where this event was raised (optional if event sent directly from challenge, user is implied by the logged in user whose challenge this is)
		/// </summary> 
	    public LogChallengeEventRequest_QuickMatchCollector SetChallengeInstanceId(string challengeInstanceId)
	    {
	        request.AddString("challengeInstanceId", challengeInstanceId);
	        return this;
	    }	

		}


	/// <summary>
	/// Sends the battle history as a single JSON string attribute.
	/// </summary>
	public class LogEventRequest_SetHistoryBattleJson : GSTypedRequest<LogEventRequest_SetHistoryBattleJson, LogEventResponse>
	{
		public LogEventRequest_SetHistoryBattleJson () 
        : base("LogEventRequest")
		{
			request.AddString("eventKey", "SetHistoryBattleJson");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse(response);
		}
		/// <summary>
		/// The value is passed through as given, so the caller must serialize the history to JSON
		/// before calling this.
		/// </summary>
		public LogEventRequest_SetHistoryBattleJson Set_historyBattleInfoJson( string value )
		{
		    request.AddString( "historyBattleInfoJson", value );
		    return this;
		}


	}



	/// <summary>
	/// Challenge version of SetHistoryBattleJson. It uses the same historyBattleInfoJson attribute
	/// name.
	/// </summary>
	public class LogChallengeEventRequest_SetHistoryBattleJson : GSTypedRequest<LogChallengeEventRequest_SetHistoryBattleJson, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SetHistoryBattleJson () 
        : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SetHistoryBattleJson");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// The instance ID of the challenge where this event was raised (optional if event sent directly from challenge, user is implied by the logged in user whose challenge this is)
		/// </summary> 
	    public LogChallengeEventRequest_SetHistoryBattleJson SetChallengeInstanceId(string challengeInstanceId)
	    {
	        request.AddString("challengeInstanceId", challengeInstanceId);
	        return this;
	    }	

		public LogChallengeEventRequest_SetHistoryBattleJson Set_historyBattleInfoJson( string value )
		{
		    request.AddString( "historyBattleInfoJson", value );
		    return this;
		}


	}



	/// <summary>
	/// Reports a win or loss for the given id as a plain log event.
	/// </summary>
	public class LogEventRequest_SetWinLose : GSTypedRequest<LogEventRequest_SetWinLose, LogEventResponse>
	{
		public LogEventRequest_SetWinLose () 
        : base("LogEventRequest")
		{
			request.AddString("eventKey", "SetWinLose");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse(response);
		}
		public LogEventRequest_SetWinLose Set_id( string value )
		{
		    request.AddString( "id", value );
		    return this;
		}

		/// <summary>
		/// isWin is numeric, so the caller encodes win and loss as long values.
		/// </summary>
		public LogEventRequest_SetWinLose Set_isWin( long value )
		{
		    request.AddNumber( "isWin", value );
		    return this;
		}


	}



	/// <summary>
	/// Challenge version of SetWinLose, with the same id and isWin attributes.
	/// </summary>
	public class LogChallengeEventRequest_SetWinLose : GSTypedRequest<LogChallengeEventRequest_SetWinLose, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_SetWinLose () 
        : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "SetWinLose");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// The instance ID of the challenge where this event was raised (optional if event sent directly from challenge, user is implied by the logged in user whose challenge this is)
		/// </summary> 
	    public LogChallengeEventRequest_SetWinLose SetChallengeInstanceId(string challengeInstanceId)
	    {
	        request.AddString("challengeInstanceId", challengeInstanceId);
	        return this;
	    }	

		public LogChallengeEventRequest_SetWinLose Set_id( string value )
		{
		    request.AddString( "id", value );
		    return this;
		}

		public LogChallengeEventRequest_SetWinLose Set_isWin( long value )
		{
		    request.AddNumber( "isWin", value );
		    return this;
		}


	}



	/// <summary>
	/// Raises UpdateAllRecord with no attributes beyond the event key.
	/// </summary>
	public class LogEventRequest_UpdateAllRecord : GSTypedRequest<LogEventRequest_UpdateAllRecord, LogEventResponse>
	{
		public LogEventRequest_UpdateAllRecord () 
        : base("LogEventRequest")
		{
			request.AddString("eventKey", "UpdateAllRecord");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogEventResponse(response);
		}
		}
	/// <summary>
	/// Challenge version of UpdateAllRecord. Only the challenge instance id can be added.
	/// </summary>
	public class LogChallengeEventRequest_UpdateAllRecord : GSTypedRequest<LogChallengeEventRequest_UpdateAllRecord, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_UpdateAllRecord () 
        : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "UpdateAllRecord");
		}

		protected override GSTypedResponse BuildResponse (GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// The instance ID of the challenge where this event was raised (optional if event sent directly from challenge, user is implied by the logged in user whose challenge this is)
		/// </summary> 
	    public LogChallengeEventRequest_UpdateAllRecord SetChallengeInstanceId(string challengeInstanceId)
	    {
	        request.AddString("challengeInstanceId", challengeInstanceId);
	        return this;
	    }	

		}
}
