/*
 * Builds typed GameSparks custom-event requests for the game. Each class puts a fixed eventKey
 * into the inherited request payload in its constructor. Its chainable setters then add named
 * string or Int64 attributes, and BuildResponse wraps the raw GSObject reply in the response type
 * named by the class's second generic argument. Every event key appears as a pair: a
 * LogEventRequest form, and a LogChallengeEventRequest form that also accepts a
 * challengeInstanceId. The one exception is CHANGEAVATAR, which exists only in the challenge form.
 * Setters return the same instance, so a caller can chain them in any order after construction.
 */
using System;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	/// <summary>
	/// Challenge-only builder for the CHANGEAVATAR event. No matching LogEventRequest_CHANGEAVATAR
	/// class is declared alongside it, so avatar changes can be built here only with a challenge
	/// instance attached.
	/// </summary>
	public class LogChallengeEventRequest_CHANGEAVATAR : GSTypedRequest<LogChallengeEventRequest_CHANGEAVATAR, LogChallengeEventResponse>
	{
		/// <summary>
		/// The base constructor receives the request type name "LogChallengeEventRequest", and then
		/// the eventKey is written. A new instance therefore already names its event, and later
		/// setters only add attributes to the same payload.
		/// </summary>
		public LogChallengeEventRequest_CHANGEAVATAR() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGEAVATAR");
		}
		
		/// <summary>
		/// Wraps the raw reply object in a LogChallengeEventResponse. This is the response type
		/// given as the second generic argument of the base class, so callers receive the typed
		/// wrapper instead of a bare GSObject.
		/// </summary>
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// Adds the challengeInstanceId string that separates the challenge form from the plain
		/// event form. It returns this so further setters can follow in one expression.
		/// </summary>
		public LogChallengeEventRequest_CHANGEAVATAR SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// Stores the avatar value under the attribute name "AVATAR" as a string, exactly as
		/// passed. Nothing here checks or converts the value.
		/// </summary>
		public LogChallengeEventRequest_CHANGEAVATAR Set_AVATAR( System.String value )
		{
			request.AddString("AVATAR", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGEBATTLE, carrying three Int64 attributes. For example, new
	/// LogEventRequest_CHANGEBATTLE().Set_RANKNO1(1).Set_GALAXYSTONE(20).Set_DESTROY(3) yields a
	/// payload holding eventKey "CHANGEBATTLE", RANKNO1 1, GALAXYSTONE 20 and DESTROY 3.
	/// </summary>
	public class LogEventRequest_CHANGEBATTLE : GSTypedRequest<LogEventRequest_CHANGEBATTLE, LogEventResponse>
	{
		/// <summary>
		/// The request type name passed here is "LogEventRequest", unlike the challenge classes.
		/// That name, together with the eventKey string, is what separates the two forms of the
		/// same event.
		/// </summary>
		public LogEventRequest_CHANGEBATTLE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGEBATTLE");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// Each numeric setter writes its attribute through AddNumber with a System.Int64. Whole
		/// numbers beyond the int range can therefore be passed without truncation on the client
		/// side.
		/// </summary>
		public LogEventRequest_CHANGEBATTLE Set_RANKNO1( System.Int64 value ) 
		{
			request.AddNumber("RANKNO1", value);
			return this;
		}
		public LogEventRequest_CHANGEBATTLE Set_GALAXYSTONE( System.Int64 value ) 
		{
			request.AddNumber("GALAXYSTONE", value);
			return this;
		}
		public LogEventRequest_CHANGEBATTLE Set_DESTROY( System.Int64 value ) 
		{
			request.AddNumber("DESTROY", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGEBATTLE. It has the same three numeric attributes as the plain form,
	/// plus the challengeInstanceId setter.
	/// </summary>
	public class LogChallengeEventRequest_CHANGEBATTLE : GSTypedRequest<LogChallengeEventRequest_CHANGEBATTLE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGEBATTLE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGEBATTLE");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		/// <summary>
		/// The attribute name "challengeInstanceId" is spelled identically in every challenge class
		/// in this file. Renaming it in one class alone would make that event's payload differ from
		/// all the others.
		/// </summary>
		public LogChallengeEventRequest_CHANGEBATTLE SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGEBATTLE Set_RANKNO1( System.Int64 value ) 
		{
			request.AddNumber("RANKNO1", value);
			return this;
		}
		public LogChallengeEventRequest_CHANGEBATTLE Set_GALAXYSTONE( System.Int64 value ) 
		{
			request.AddNumber("GALAXYSTONE", value);
			return this;
		}
		public LogChallengeEventRequest_CHANGEBATTLE Set_DESTROY( System.Int64 value ) 
		{
			request.AddNumber("DESTROY", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGEBESTSTREAK, with a single Int64 attribute named BESTSTREAK.
	/// </summary>
	public class LogEventRequest_CHANGEBESTSTREAK : GSTypedRequest<LogEventRequest_CHANGEBESTSTREAK, LogEventResponse>
	{
		public LogEventRequest_CHANGEBESTSTREAK() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGEBESTSTREAK");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// Writes the value under "BESTSTREAK" as a number. The setter returns this, so it can be
		/// chained straight after the constructor call.
		/// </summary>
		public LogEventRequest_CHANGEBESTSTREAK Set_BESTSTREAK( System.Int64 value ) 
		{
			request.AddNumber("BESTSTREAK", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGEBESTSTREAK. Its payload is the eventKey, an optional
	/// challengeInstanceId and BESTSTREAK.
	/// </summary>
	public class LogChallengeEventRequest_CHANGEBESTSTREAK : GSTypedRequest<LogChallengeEventRequest_CHANGEBESTSTREAK, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGEBESTSTREAK() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGEBESTSTREAK");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGEBESTSTREAK SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGEBESTSTREAK Set_BESTSTREAK( System.Int64 value ) 
		{
			request.AddNumber("BESTSTREAK", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGEBOXCARD. Its only attribute is named COUNT, the same attribute
	/// name that CHANGEENERGY uses. The two events differ only by their eventKey.
	/// </summary>
	public class LogEventRequest_CHANGEBOXCARD : GSTypedRequest<LogEventRequest_CHANGEBOXCARD, LogEventResponse>
	{
		public LogEventRequest_CHANGEBOXCARD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGEBOXCARD");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// Adds the Int64 under "COUNT". Whether that count means box cards or energy depends
		/// solely on the eventKey the constructor wrote.
		/// </summary>
		public LogEventRequest_CHANGEBOXCARD Set_COUNT( System.Int64 value ) 
		{
			request.AddNumber("COUNT", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGEBOXCARD, with the challengeInstanceId setter added to the shared
	/// COUNT attribute.
	/// </summary>
	public class LogChallengeEventRequest_CHANGEBOXCARD : GSTypedRequest<LogChallengeEventRequest_CHANGEBOXCARD, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGEBOXCARD() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGEBOXCARD");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGEBOXCARD SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGEBOXCARD Set_COUNT( System.Int64 value ) 
		{
			request.AddNumber("COUNT", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGECOIN. For example, new LogEventRequest_CHANGECOIN().Set_COIN(50)
	/// produces eventKey "CHANGECOIN" with COIN 50 in the payload.
	/// </summary>
	public class LogEventRequest_CHANGECOIN : GSTypedRequest<LogEventRequest_CHANGECOIN, LogEventResponse>
	{
		public LogEventRequest_CHANGECOIN() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGECOIN");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// The COIN attribute is a signed Int64, so the type itself allows negative amounts.
		/// Nothing in this setter restricts the sign.
		/// </summary>
		public LogEventRequest_CHANGECOIN Set_COIN( System.Int64 value ) 
		{
			request.AddNumber("COIN", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGECOIN, carrying the same COIN attribute plus challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_CHANGECOIN : GSTypedRequest<LogChallengeEventRequest_CHANGECOIN, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGECOIN() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGECOIN");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGECOIN SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGECOIN Set_COIN( System.Int64 value ) 
		{
			request.AddNumber("COIN", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGEEXP, with one Int64 attribute named EXP.
	/// </summary>
	public class LogEventRequest_CHANGEEXP : GSTypedRequest<LogEventRequest_CHANGEEXP, LogEventResponse>
	{
		public LogEventRequest_CHANGEEXP() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGEEXP");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CHANGEEXP Set_EXP( System.Int64 value ) 
		{
			request.AddNumber("EXP", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGEEXP. Apart from the type names, it mirrors the plain form plus the
	/// challengeInstanceId setter.
	/// </summary>
	public class LogChallengeEventRequest_CHANGEEXP : GSTypedRequest<LogChallengeEventRequest_CHANGEEXP, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGEEXP() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGEEXP");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGEEXP SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGEEXP Set_EXP( System.Int64 value ) 
		{
			request.AddNumber("EXP", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGEGEM, with one Int64 attribute named GEM.
	/// </summary>
	public class LogEventRequest_CHANGEGEM : GSTypedRequest<LogEventRequest_CHANGEGEM, LogEventResponse>
	{
		public LogEventRequest_CHANGEGEM() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGEGEM");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CHANGEGEM Set_GEM( System.Int64 value ) 
		{
			request.AddNumber("GEM", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGEGEM, sending GEM alongside an optional challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_CHANGEGEM : GSTypedRequest<LogChallengeEventRequest_CHANGEGEM, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGEGEM() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGEGEM");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGEGEM SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGEGEM Set_GEM( System.Int64 value ) 
		{
			request.AddNumber("GEM", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGERANKNO1. It declares no attribute setters, so the payload built
	/// here carries only what the base constructor adds and the eventKey.
	/// </summary>
	public class LogEventRequest_CHANGERANKNO1 : GSTypedRequest<LogEventRequest_CHANGERANKNO1, LogEventResponse>
	{
		public LogEventRequest_CHANGERANKNO1() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGERANKNO1");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
	}

	/// <summary>
	/// Challenge form of CHANGERANKNO1. Its only setter is SetChallengeInstanceId, so the event can
	/// carry nothing beyond that identifier and its key.
	/// </summary>
	public class LogChallengeEventRequest_CHANGERANKNO1 : GSTypedRequest<LogChallengeEventRequest_CHANGERANKNO1, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGERANKNO1() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGERANKNO1");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGERANKNO1 SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGESCORE, with one Int64 attribute named SCORE.
	/// </summary>
	public class LogEventRequest_CHANGESCORE : GSTypedRequest<LogEventRequest_CHANGESCORE, LogEventResponse>
	{
		public LogEventRequest_CHANGESCORE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGESCORE");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// Adds the score as a number under "SCORE". CHANGESCOREVER2 writes the same attribute
		/// name, so the eventKey alone decides which event receives it.
		/// </summary>
		public LogEventRequest_CHANGESCORE Set_SCORE( System.Int64 value ) 
		{
			request.AddNumber("SCORE", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGESCORE, sending SCORE and an optional challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_CHANGESCORE : GSTypedRequest<LogChallengeEventRequest_CHANGESCORE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGESCORE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGESCORE");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGESCORE SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGESCORE Set_SCORE( System.Int64 value ) 
		{
			request.AddNumber("SCORE", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGESCOREVER2. Its payload shape is identical to CHANGESCORE, a single
	/// SCORE attribute, and only the eventKey string differs.
	/// </summary>
	public class LogEventRequest_CHANGESCOREVER2 : GSTypedRequest<LogEventRequest_CHANGESCOREVER2, LogEventResponse>
	{
		public LogEventRequest_CHANGESCOREVER2() : base("LogEventRequest")
		{
			// Changing this key string is the only thing that separates this event from
			// CHANGESCORE. Any edit here must keep the two keys distinct.
			request.AddString("eventKey", "CHANGESCOREVER2");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CHANGESCOREVER2 Set_SCORE( System.Int64 value ) 
		{
			request.AddNumber("SCORE", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGESCOREVER2, with the same SCORE attribute as the challenge form of
	/// CHANGESCORE.
	/// </summary>
	public class LogChallengeEventRequest_CHANGESCOREVER2 : GSTypedRequest<LogChallengeEventRequest_CHANGESCOREVER2, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGESCOREVER2() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGESCOREVER2");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGESCOREVER2 SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGESCOREVER2 Set_SCORE( System.Int64 value ) 
		{
			request.AddNumber("SCORE", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGETUTORIAL. Its TUTORIAL attribute is sent as an Int64 number, not a
	/// string.
	/// </summary>
	public class LogEventRequest_CHANGETUTORIAL : GSTypedRequest<LogEventRequest_CHANGETUTORIAL, LogEventResponse>
	{
		public LogEventRequest_CHANGETUTORIAL() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGETUTORIAL");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CHANGETUTORIAL Set_TUTORIAL( System.Int64 value ) 
		{
			request.AddNumber("TUTORIAL", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGETUTORIAL, adding challengeInstanceId to the numeric TUTORIAL
	/// attribute.
	/// </summary>
	public class LogChallengeEventRequest_CHANGETUTORIAL : GSTypedRequest<LogChallengeEventRequest_CHANGETUTORIAL, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGETUTORIAL() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGETUTORIAL");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGETUTORIAL SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGETUTORIAL Set_TUTORIAL( System.Int64 value ) 
		{
			request.AddNumber("TUTORIAL", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGEENERGY. It reuses the COUNT attribute name that CHANGEBOXCARD also
	/// uses.
	/// </summary>
	public class LogEventRequest_CHANGEENERGY : GSTypedRequest<LogEventRequest_CHANGEENERGY, LogEventResponse>
	{
		public LogEventRequest_CHANGEENERGY() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGEENERGY");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CHANGEENERGY Set_COUNT( System.Int64 value ) 
		{
			request.AddNumber("COUNT", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGEENERGY, with challengeInstanceId plus COUNT.
	/// </summary>
	public class LogChallengeEventRequest_CHANGEENERGY : GSTypedRequest<LogChallengeEventRequest_CHANGEENERGY, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGEENERGY() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGEENERGY");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGEENERGY SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGEENERGY Set_COUNT( System.Int64 value ) 
		{
			request.AddNumber("COUNT", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHANGESTATE, whose three attributes STATE, NAME and REGION are all
	/// strings added through AddString.
	/// </summary>
	public class LogEventRequest_CHANGESTATE : GSTypedRequest<LogEventRequest_CHANGESTATE, LogEventResponse>
	{
		public LogEventRequest_CHANGESTATE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHANGESTATE");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// Each string setter stores its argument as given, with no trimming or checking. Any
		/// string value the caller supplies goes into the payload unchanged.
		/// </summary>
		public LogEventRequest_CHANGESTATE Set_STATE( System.String value )
		{
			request.AddString("STATE", value);
			return this;
		}
		public LogEventRequest_CHANGESTATE Set_NAME( System.String value )
		{
			request.AddString("NAME", value);
			return this;
		}
		public LogEventRequest_CHANGESTATE Set_REGION( System.String value )
		{
			request.AddString("REGION", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHANGESTATE, offering the same three string setters plus
	/// challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_CHANGESTATE : GSTypedRequest<LogChallengeEventRequest_CHANGESTATE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHANGESTATE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHANGESTATE");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHANGESTATE SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHANGESTATE Set_STATE( System.String value )
		{
			request.AddString("STATE", value);
			return this;
		}
		public LogChallengeEventRequest_CHANGESTATE Set_NAME( System.String value )
		{
			request.AddString("NAME", value);
			return this;
		}
		public LogChallengeEventRequest_CHANGESTATE Set_REGION( System.String value )
		{
			request.AddString("REGION", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHATLOBBY, with string attributes REGION, NAME and MESSAGE. These are
	/// the same three names CHATROOM uses, so the two events are told apart only by eventKey.
	/// </summary>
	public class LogEventRequest_CHATLOBBY : GSTypedRequest<LogEventRequest_CHATLOBBY, LogEventResponse>
	{
		public LogEventRequest_CHATLOBBY() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHATLOBBY");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// Setters may be called in any order because each one adds a separately named attribute.
		/// For example, Set_MESSAGE("hi").Set_REGION("eu") builds the same set of attributes as the
		/// reverse order.
		/// </summary>
		public LogEventRequest_CHATLOBBY Set_REGION( System.String value )
		{
			request.AddString("REGION", value);
			return this;
		}
		public LogEventRequest_CHATLOBBY Set_NAME( System.String value )
		{
			request.AddString("NAME", value);
			return this;
		}
		public LogEventRequest_CHATLOBBY Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHATLOBBY, adding challengeInstanceId to REGION, NAME and MESSAGE.
	/// </summary>
	public class LogChallengeEventRequest_CHATLOBBY : GSTypedRequest<LogChallengeEventRequest_CHATLOBBY, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHATLOBBY() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHATLOBBY");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHATLOBBY SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHATLOBBY Set_REGION( System.String value )
		{
			request.AddString("REGION", value);
			return this;
		}
		public LogChallengeEventRequest_CHATLOBBY Set_NAME( System.String value )
		{
			request.AddString("NAME", value);
			return this;
		}
		public LogChallengeEventRequest_CHATLOBBY Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHATREGION. Unlike the lobby and room chats it has no NAME setter, only
	/// REGION and MESSAGE.
	/// </summary>
	public class LogEventRequest_CHATREGION : GSTypedRequest<LogEventRequest_CHATREGION, LogEventResponse>
	{
		public LogEventRequest_CHATREGION() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHATREGION");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CHATREGION Set_REGION( System.String value )
		{
			request.AddString("REGION", value);
			return this;
		}
		public LogEventRequest_CHATREGION Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHATREGION, with challengeInstanceId, REGION and MESSAGE.
	/// </summary>
	public class LogChallengeEventRequest_CHATREGION : GSTypedRequest<LogChallengeEventRequest_CHATREGION, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHATREGION() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHATREGION");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHATREGION SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHATREGION Set_REGION( System.String value )
		{
			request.AddString("REGION", value);
			return this;
		}
		public LogChallengeEventRequest_CHATREGION Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHATROOM. Its attribute set (REGION, NAME, MESSAGE) matches CHATLOBBY,
	/// so the eventKey written in the constructor is what routes the message.
	/// </summary>
	public class LogEventRequest_CHATROOM : GSTypedRequest<LogEventRequest_CHATROOM, LogEventResponse>
	{
		public LogEventRequest_CHATROOM() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHATROOM");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CHATROOM Set_REGION( System.String value )
		{
			request.AddString("REGION", value);
			return this;
		}
		public LogEventRequest_CHATROOM Set_NAME( System.String value )
		{
			request.AddString("NAME", value);
			return this;
		}
		public LogEventRequest_CHATROOM Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHATROOM, mirroring the plain form with the challengeInstanceId setter
	/// added.
	/// </summary>
	public class LogChallengeEventRequest_CHATROOM : GSTypedRequest<LogChallengeEventRequest_CHATROOM, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHATROOM() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHATROOM");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHATROOM SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHATROOM Set_REGION( System.String value )
		{
			request.AddString("REGION", value);
			return this;
		}
		public LogChallengeEventRequest_CHATROOM Set_NAME( System.String value )
		{
			request.AddString("NAME", value);
			return this;
		}
		public LogChallengeEventRequest_CHATROOM Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHATSIMPLE. It carries an ID string in place of region or name, together
	/// with MESSAGE.
	/// </summary>
	public class LogEventRequest_CHATSIMPLE : GSTypedRequest<LogEventRequest_CHATSIMPLE, LogEventResponse>
	{
		public LogEventRequest_CHATSIMPLE() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHATSIMPLE");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		/// <summary>
		/// Stores the ID attribute as a string under the upper-case name "ID". This is separate
		/// from the lower-case challengeInstanceId used by the challenge classes.
		/// </summary>
		public LogEventRequest_CHATSIMPLE Set_ID( System.String value )
		{
			request.AddString("ID", value);
			return this;
		}
		public LogEventRequest_CHATSIMPLE Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHATSIMPLE. It can hold both an ID and a challengeInstanceId, which are
	/// written under different attribute names.
	/// </summary>
	public class LogChallengeEventRequest_CHATSIMPLE : GSTypedRequest<LogChallengeEventRequest_CHATSIMPLE, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHATSIMPLE() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHATSIMPLE");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHATSIMPLE SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHATSIMPLE Set_ID( System.String value )
		{
			request.AddString("ID", value);
			return this;
		}
		public LogChallengeEventRequest_CHATSIMPLE Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

	/// <summary>
	/// Plain event form of CHATWORLD, whose only attribute is MESSAGE. It has no region, name or ID
	/// to go with it.
	/// </summary>
	public class LogEventRequest_CHATWORLD : GSTypedRequest<LogEventRequest_CHATWORLD, LogEventResponse>
	{
		public LogEventRequest_CHATWORLD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHATWORLD");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse(response);
		}
		
		public LogEventRequest_CHATWORLD Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

	/// <summary>
	/// Challenge form of CHATWORLD, sending MESSAGE with an optional challengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_CHATWORLD : GSTypedRequest<LogChallengeEventRequest_CHATWORLD, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHATWORLD() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHATWORLD");
		}
		
		override protected GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse(response);
		}
		
		public LogChallengeEventRequest_CHATWORLD SetChallengeInstanceId( System.String challengeInstanceId )
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		/// <summary>
		/// Like every setter in this file, this one returns the same instance rather than a copy.
		/// Chained calls therefore all add to one payload.
		/// </summary>
		public LogChallengeEventRequest_CHATWORLD Set_MESSAGE( System.String value )
		{
			request.AddString("MESSAGE", value);
			return this;
		}
	}

}
