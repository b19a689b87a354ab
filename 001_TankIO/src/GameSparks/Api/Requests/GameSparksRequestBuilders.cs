/*
 * Builds typed GameSparks event requests. Each class fixes one event key and one request kind, and
 * its reply comes back as a matching typed response. Every constructor passes either
 * "LogEventRequest" or "LogChallengeEventRequest" to the GSTypedRequest base, then adds its
 * eventKey to the request payload held by the base. The setters each add one named field to that
 * same payload and return the instance, so calls can be chained in any order before sending. Most
 * event keys come as a plain and challenge pair, and the challenge form also carries
 * challengeInstanceId. BuildResponse is the hook that wraps the raw GSObject reply in
 * LogEventResponse or LogChallengeEventResponse, matching the request kind the constructor chose.
 */
using GameSparks.Core;

using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
namespace GameSparks.Api.Requests{
		/// <summary>
		/// INVITEGOTOROOM is declared here only in challenge form, with no plain LogEventRequest
		/// twin, so this event is always sent as a LogChallengeEventRequest. Its three extra fields
		/// are all strings.
		/// </summary>
		public class LogChallengeEventRequest_INVITEGOTOROOM : GSTypedRequest<LogChallengeEventRequest_INVITEGOTOROOM, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_INVITEGOTOROOM() : 
					base("LogChallengeEventRequest")
			{
				// The eventKey is added in the constructor, so every instance carries it before
				// any setter runs. No setter in this class writes the eventKey key, so chaining
				// cannot overwrite it.
				request.AddString("eventKey", "INVITEGOTOROOM");
			}

			/// <summary>
			/// Wraps the raw GSObject reply in LogChallengeEventResponse, the typed response that
			/// matches the challenge request kind passed to the base constructor. Returning the
			/// plain LogEventResponse here would mismatch the second generic argument of the class
			/// declaration.
			/// </summary>
			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			/// <summary>
			/// Adds challengeInstanceId as a string. Nothing here checks that this setter was
			/// called before the request goes out, so the instance can be sent without it.
			/// </summary>
			public LogChallengeEventRequest_INVITEGOTOROOM SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			/// <summary>
			/// ID is added as a string here. JOINROOM and OPENSKILL add a key with the same name
			/// through AddNumber with a long, so the type of the ID field depends on which event
			/// class builds it.
			/// </summary>
			public LogChallengeEventRequest_INVITEGOTOROOM Set_ID(string value)
			{
				request.AddString("ID", value);
				return this;
			}
			/// <summary>
			/// MAPID is passed through unchanged as a string. Null and empty values are not checked
			/// before AddString.
			/// </summary>
			public LogChallengeEventRequest_INVITEGOTOROOM Set_MAPID(string value)
			{
				request.AddString("MAPID", value);
				return this;
			}
			/// <summary>
			/// ROOMID is sent as a string, like the other two INVITEGOTOROOM fields. This differs
			/// from JOINROOM, whose ID is numeric.
			/// </summary>
			public LogChallengeEventRequest_INVITEGOTOROOM Set_ROOMID(string value)
			{
				request.AddString("ROOMID", value);
				return this;
			}
		}
		/// <summary>
		/// This is the plain form of JOINROOM. It carries a numeric ID and a string PASS and has no
		/// challenge instance id. Its reply is typed as LogEventResponse, not the challenge
		/// response used by the twin below.
		/// </summary>
		public class LogEventRequest_JOINROOM : GSTypedRequest<LogEventRequest_JOINROOM, LogEventResponse>
		{
			public LogEventRequest_JOINROOM() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "JOINROOM");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			/// <summary>
			/// Uses AddNumber with a long, so Set_ID(42) puts the number 42 into the payload rather
			/// than the text "42" that the INVITEGOTOROOM form would send.
			/// </summary>
			public LogEventRequest_JOINROOM Set_ID(long value)
			{
				request.AddNumber("ID", value);
				return this;
			}
			/// <summary>
			/// PASS goes into the payload as given. Nothing here checks, trims or hides it before
			/// AddString.
			/// </summary>
			public LogEventRequest_JOINROOM Set_PASS(string value)
			{
				request.AddString("PASS", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of JOINROOM. It has the same ID and PASS fields with
		/// identical types, numeric ID and string PASS, plus challengeInstanceId, and both forms
		/// send the same eventKey value.
		/// </summary>
		public class LogChallengeEventRequest_JOINROOM : GSTypedRequest<LogChallengeEventRequest_JOINROOM, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_JOINROOM() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "JOINROOM");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_JOINROOM SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			/// <summary>
			/// Numeric like the plain JOINROOM form. A long passes any value through without a
			/// range check, including zero and negative numbers.
			/// </summary>
			public LogChallengeEventRequest_JOINROOM Set_ID(long value)
			{
				request.AddNumber("ID", value);
				return this;
			}
			public LogChallengeEventRequest_JOINROOM Set_PASS(string value)
			{
				request.AddString("PASS", value);
				return this;
			}
		}
		/// <summary>
		/// LOADACHIE declares no setters, so the payload built through this class holds only the
		/// eventKey. Constructing it is all the setup this class offers.
		/// </summary>
		public class LogEventRequest_LOADACHIE : GSTypedRequest<LogEventRequest_LOADACHIE, LogEventResponse>
		{
			public LogEventRequest_LOADACHIE() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "LOADACHIE");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}
		}
		/// <summary>
		/// This is the challenge form of LOADACHIE. Its only addition over the plain form is
		/// challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_LOADACHIE : GSTypedRequest<LogChallengeEventRequest_LOADACHIE, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_LOADACHIE() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "LOADACHIE");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_LOADACHIE SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
		}
		/// <summary>
		/// OPENSKINBYCARD mixes types: two string fields, IDTANK and IDSKIN, and one numeric COUNT.
		/// Callers must pass the string fields as text and COUNT as a long.
		/// </summary>
		public class LogEventRequest_OPENSKINBYCARD : GSTypedRequest<LogEventRequest_OPENSKINBYCARD, LogEventResponse>
		{
			public LogEventRequest_OPENSKINBYCARD() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "OPENSKINBYCARD");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			public LogEventRequest_OPENSKINBYCARD Set_IDTANK(string value)
			{
				request.AddString("IDTANK", value);
				return this;
			}
			public LogEventRequest_OPENSKINBYCARD Set_IDSKIN(string value)
			{
				request.AddString("IDSKIN", value);
				return this;
			}
			/// <summary>
			/// COUNT is added through AddNumber with no range check. Set_COUNT(0) or Set_COUNT(-1)
			/// reach the payload unchanged.
			/// </summary>
			public LogEventRequest_OPENSKINBYCARD Set_COUNT(long value)
			{
				request.AddNumber("COUNT", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of OPENSKINBYCARD. It has the same IDTANK, IDSKIN and COUNT
		/// fields with matching types, plus challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_OPENSKINBYCARD : GSTypedRequest<LogChallengeEventRequest_OPENSKINBYCARD, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_OPENSKINBYCARD() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "OPENSKINBYCARD");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_OPENSKINBYCARD SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_OPENSKINBYCARD Set_IDTANK(string value)
			{
				request.AddString("IDTANK", value);
				return this;
			}
			public LogChallengeEventRequest_OPENSKINBYCARD Set_IDSKIN(string value)
			{
				request.AddString("IDSKIN", value);
				return this;
			}
			public LogChallengeEventRequest_OPENSKINBYCARD Set_COUNT(long value)
			{
				request.AddNumber("COUNT", value);
				return this;
			}
		}
		/// <summary>
		/// OPENBOX has no setters, so the payload holds only the eventKey, as with LOADACHIE.
		/// </summary>
		public class LogEventRequest_OPENBOX : GSTypedRequest<LogEventRequest_OPENBOX, LogEventResponse>
		{
			public LogEventRequest_OPENBOX() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "OPENBOX");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}
		}
		/// <summary>
		/// This is the challenge form of OPENBOX. It adds only challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_OPENBOX : GSTypedRequest<LogChallengeEventRequest_OPENBOX, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_OPENBOX() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "OPENBOX");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_OPENBOX SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
		}
		/// <summary>
		/// In OPENSKILL both fields are numeric. Its ID goes through AddNumber as in JOINROOM, not
		/// as a string as in INVITEGOTOROOM.
		/// </summary>
		public class LogEventRequest_OPENSKILL : GSTypedRequest<LogEventRequest_OPENSKILL, LogEventResponse>
		{
			public LogEventRequest_OPENSKILL() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "OPENSKILL");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			public LogEventRequest_OPENSKILL Set_ID(long value)
			{
				request.AddNumber("ID", value);
				return this;
			}
			/// <summary>
			/// COUNT is a long here, matching the COUNT field of OPENSKINBYCARD.
			/// </summary>
			public LogEventRequest_OPENSKILL Set_COUNT(long value)
			{
				request.AddNumber("COUNT", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of OPENSKILL. It has the numeric ID and COUNT plus
		/// challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_OPENSKILL : GSTypedRequest<LogChallengeEventRequest_OPENSKILL, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_OPENSKILL() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "OPENSKILL");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_OPENSKILL SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_OPENSKILL Set_ID(long value)
			{
				request.AddNumber("ID", value);
				return this;
			}
			public LogChallengeEventRequest_OPENSKILL Set_COUNT(long value)
			{
				request.AddNumber("COUNT", value);
				return this;
			}
		}
		/// <summary>
		/// PURCHASE carries two numeric amounts, COIN and GEM. Neither setter is required by the
		/// class, so a request can go out with either amount, both or neither.
		/// </summary>
		public class LogEventRequest_PURCHASE : GSTypedRequest<LogEventRequest_PURCHASE, LogEventResponse>
		{
			public LogEventRequest_PURCHASE() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "PURCHASE");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			/// <summary>
			/// No sign or range check is made. For example, Set_COIN(-5) adds -5 to the payload
			/// exactly as given.
			/// </summary>
			public LogEventRequest_PURCHASE Set_COIN(long value)
			{
				request.AddNumber("COIN", value);
				return this;
			}
			/// <summary>
			/// GEM uses AddNumber with a long, the same key name and type that REFILLONEENERGY
			/// uses.
			/// </summary>
			public LogEventRequest_PURCHASE Set_GEM(long value)
			{
				request.AddNumber("GEM", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of PURCHASE. It has the same numeric COIN and GEM fields plus
		/// challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_PURCHASE : GSTypedRequest<LogChallengeEventRequest_PURCHASE, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_PURCHASE() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "PURCHASE");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_PURCHASE SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_PURCHASE Set_COIN(long value)
			{
				request.AddNumber("COIN", value);
				return this;
			}
			public LogChallengeEventRequest_PURCHASE Set_GEM(long value)
			{
				request.AddNumber("GEM", value);
				return this;
			}
		}
		/// <summary>
		/// RECEIVEINVITEOK carries two string fields, USERID and CONTENT. RECEIVEREQUESTOK and
		/// RECEIVESENDGIFTOK use the same shape under their own event keys.
		/// </summary>
		public class LogEventRequest_RECEIVEINVITEOK : GSTypedRequest<LogEventRequest_RECEIVEINVITEOK, LogEventResponse>
		{
			public LogEventRequest_RECEIVEINVITEOK() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "RECEIVEINVITEOK");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			public LogEventRequest_RECEIVEINVITEOK Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			/// <summary>
			/// CONTENT is passed through as one opaque string. Any structure inside it is not built
			/// or checked here.
			/// </summary>
			public LogEventRequest_RECEIVEINVITEOK Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of RECEIVEINVITEOK. It has USERID and CONTENT as strings plus
		/// challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_RECEIVEINVITEOK : GSTypedRequest<LogChallengeEventRequest_RECEIVEINVITEOK, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_RECEIVEINVITEOK() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "RECEIVEINVITEOK");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_RECEIVEINVITEOK SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_RECEIVEINVITEOK Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogChallengeEventRequest_RECEIVEINVITEOK Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
		}
		/// <summary>
		/// RECEIVEREQUESTENERGY carries USERID and TS, and both are strings here.
		/// </summary>
		public class LogEventRequest_RECEIVEREQUESTENERGY : GSTypedRequest<LogEventRequest_RECEIVEREQUESTENERGY, LogEventResponse>
		{
			public LogEventRequest_RECEIVEREQUESTENERGY() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "RECEIVEREQUESTENERGY");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			public LogEventRequest_RECEIVEREQUESTENERGY Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			/// <summary>
			/// TS is a string in this class but a long in RECEIVEREQUESTGIFT and RECEIVESENDGIFT. A
			/// caller holding the number 12345 must pass "12345" here and 12345 there.
			/// </summary>
			public LogEventRequest_RECEIVEREQUESTENERGY Set_TS(string value)
			{
				request.AddString("TS", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of RECEIVEREQUESTENERGY. It keeps TS as a string, matching
		/// the plain form, and adds challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_RECEIVEREQUESTENERGY : GSTypedRequest<LogChallengeEventRequest_RECEIVEREQUESTENERGY, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_RECEIVEREQUESTENERGY() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "RECEIVEREQUESTENERGY");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_RECEIVEREQUESTENERGY SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_RECEIVEREQUESTENERGY Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogChallengeEventRequest_RECEIVEREQUESTENERGY Set_TS(string value)
			{
				request.AddString("TS", value);
				return this;
			}
		}
		/// <summary>
		/// RECEIREQUESTENERGYGIFTOK has the same shape as RECEIVEREQUESTENERGY, USERID and a string
		/// TS, but sends its own eventKey. The key literal is sent exactly as spelled in the
		/// constructor.
		/// </summary>
		public class LogEventRequest_RECEIREQUESTENERGYGIFTOK : GSTypedRequest<LogEventRequest_RECEIREQUESTENERGYGIFTOK, LogEventResponse>
		{
			public LogEventRequest_RECEIREQUESTENERGYGIFTOK() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "RECEIREQUESTENERGYGIFTOK");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			public LogEventRequest_RECEIREQUESTENERGYGIFTOK Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			/// <summary>
			/// TS is added as a string, like the TS of RECEIVEREQUESTENERGY.
			/// </summary>
			public LogEventRequest_RECEIREQUESTENERGYGIFTOK Set_TS(string value)
			{
				request.AddString("TS", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of RECEIREQUESTENERGYGIFTOK. It has the same string USERID
		/// and TS plus challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_RECEIREQUESTENERGYGIFTOK : GSTypedRequest<LogChallengeEventRequest_RECEIREQUESTENERGYGIFTOK, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_RECEIREQUESTENERGYGIFTOK() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "RECEIREQUESTENERGYGIFTOK");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_RECEIREQUESTENERGYGIFTOK SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_RECEIREQUESTENERGYGIFTOK Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogChallengeEventRequest_RECEIREQUESTENERGYGIFTOK Set_TS(string value)
			{
				request.AddString("TS", value);
				return this;
			}
		}
		/// <summary>
		/// RECEIVEREQUESTGIFT carries three fields: USERID and CONTENT as strings and TS as a
		/// number.
		/// </summary>
		public class LogEventRequest_RECEIVEREQUESTGIFT : GSTypedRequest<LogEventRequest_RECEIVEREQUESTGIFT, LogEventResponse>
		{
			public LogEventRequest_RECEIVEREQUESTGIFT() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "RECEIVEREQUESTGIFT");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			public LogEventRequest_RECEIVEREQUESTGIFT Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogEventRequest_RECEIVEREQUESTGIFT Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
			/// <summary>
			/// TS goes through AddNumber here, unlike the string TS of the energy events. Passing a
			/// value means supplying a long, not text.
			/// </summary>
			public LogEventRequest_RECEIVEREQUESTGIFT Set_TS(long value)
			{
				request.AddNumber("TS", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of RECEIVEREQUESTGIFT. It keeps TS numeric and adds
		/// challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_RECEIVEREQUESTGIFT : GSTypedRequest<LogChallengeEventRequest_RECEIVEREQUESTGIFT, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_RECEIVEREQUESTGIFT() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "RECEIVEREQUESTGIFT");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_RECEIVEREQUESTGIFT SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_RECEIVEREQUESTGIFT Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogChallengeEventRequest_RECEIVEREQUESTGIFT Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
			public LogChallengeEventRequest_RECEIVEREQUESTGIFT Set_TS(long value)
			{
				request.AddNumber("TS", value);
				return this;
			}
		}
		/// <summary>
		/// RECEIVEREQUESTOK has the same USERID and CONTENT string shape as RECEIVEINVITEOK and is
		/// told apart only by its eventKey.
		/// </summary>
		public class LogEventRequest_RECEIVEREQUESTOK : GSTypedRequest<LogEventRequest_RECEIVEREQUESTOK, LogEventResponse>
		{
			public LogEventRequest_RECEIVEREQUESTOK() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "RECEIVEREQUESTOK");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			public LogEventRequest_RECEIVEREQUESTOK Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogEventRequest_RECEIVEREQUESTOK Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of RECEIVEREQUESTOK. It adds challengeInstanceId to the two
		/// string fields.
		/// </summary>
		public class LogChallengeEventRequest_RECEIVEREQUESTOK : GSTypedRequest<LogChallengeEventRequest_RECEIVEREQUESTOK, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_RECEIVEREQUESTOK() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "RECEIVEREQUESTOK");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_RECEIVEREQUESTOK SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_RECEIVEREQUESTOK Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogChallengeEventRequest_RECEIVEREQUESTOK Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
		}
		/// <summary>
		/// RECEIVESENDGIFT has the same fields and types as RECEIVEREQUESTGIFT. Its setters are
		/// declared in a different order, which has no effect because each one adds its own key.
		/// </summary>
		public class LogEventRequest_RECEIVESENDGIFT : GSTypedRequest<LogEventRequest_RECEIVESENDGIFT, LogEventResponse>
		{
			public LogEventRequest_RECEIVESENDGIFT() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "RECEIVESENDGIFT");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			public LogEventRequest_RECEIVESENDGIFT Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			/// <summary>
			/// TS is numeric here, matching RECEIVEREQUESTGIFT rather than the string TS of the
			/// energy events.
			/// </summary>
			public LogEventRequest_RECEIVESENDGIFT Set_TS(long value)
			{
				request.AddNumber("TS", value);
				return this;
			}
			public LogEventRequest_RECEIVESENDGIFT Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of RECEIVESENDGIFT. It has numeric TS, string USERID and
		/// CONTENT, plus challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_RECEIVESENDGIFT : GSTypedRequest<LogChallengeEventRequest_RECEIVESENDGIFT, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_RECEIVESENDGIFT() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "RECEIVESENDGIFT");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_RECEIVESENDGIFT SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_RECEIVESENDGIFT Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogChallengeEventRequest_RECEIVESENDGIFT Set_TS(long value)
			{
				request.AddNumber("TS", value);
				return this;
			}
			public LogChallengeEventRequest_RECEIVESENDGIFT Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
		}
		/// <summary>
		/// RECEIVESENDGIFTOK carries only USERID and CONTENT as strings, with no TS, unlike
		/// RECEIVESENDGIFT.
		/// </summary>
		public class LogEventRequest_RECEIVESENDGIFTOK : GSTypedRequest<LogEventRequest_RECEIVESENDGIFTOK, LogEventResponse>
		{
			public LogEventRequest_RECEIVESENDGIFTOK() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "RECEIVESENDGIFTOK");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			public LogEventRequest_RECEIVESENDGIFTOK Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogEventRequest_RECEIVESENDGIFTOK Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of RECEIVESENDGIFTOK. It adds challengeInstanceId to the two
		/// string fields.
		/// </summary>
		public class LogChallengeEventRequest_RECEIVESENDGIFTOK : GSTypedRequest<LogChallengeEventRequest_RECEIVESENDGIFTOK, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_RECEIVESENDGIFTOK() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "RECEIVESENDGIFTOK");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_RECEIVESENDGIFTOK SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_RECEIVESENDGIFTOK Set_USERID(string value)
			{
				request.AddString("USERID", value);
				return this;
			}
			public LogChallengeEventRequest_RECEIVESENDGIFTOK Set_CONTENT(string value)
			{
				request.AddString("CONTENT", value);
				return this;
			}
		}
		/// <summary>
		/// REFILLALLENERGY declares no setters, so the payload carries only the eventKey.
		/// </summary>
		public class LogEventRequest_REFILLALLENERGY : GSTypedRequest<LogEventRequest_REFILLALLENERGY, LogEventResponse>
		{
			public LogEventRequest_REFILLALLENERGY() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "REFILLALLENERGY");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}
		}
		/// <summary>
		/// This is the challenge form of REFILLALLENERGY. It adds only challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_REFILLALLENERGY : GSTypedRequest<LogChallengeEventRequest_REFILLALLENERGY, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_REFILLALLENERGY() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "REFILLALLENERGY");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_REFILLALLENERGY SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
		}
		/// <summary>
		/// REFILLONEENERGY has a single numeric GEM field. Unlike PURCHASE, it declares no COIN
		/// setter.
		/// </summary>
		public class LogEventRequest_REFILLONEENERGY : GSTypedRequest<LogEventRequest_REFILLONEENERGY, LogEventResponse>
		{
			public LogEventRequest_REFILLONEENERGY() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "REFILLONEENERGY");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}

			/// <summary>
			/// No range check is made, so Set_GEM(0) sends 0 rather than leaving the field out.
			/// Only skipping this call keeps GEM out of the payload.
			/// </summary>
			public LogEventRequest_REFILLONEENERGY Set_GEM(long value)
			{
				request.AddNumber("GEM", value);
				return this;
			}
		}
		/// <summary>
		/// This is the challenge twin of REFILLONEENERGY. It has the numeric GEM field plus
		/// challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_REFILLONEENERGY : GSTypedRequest<LogChallengeEventRequest_REFILLONEENERGY, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_REFILLONEENERGY() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "REFILLONEENERGY");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			public LogChallengeEventRequest_REFILLONEENERGY SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
			public LogChallengeEventRequest_REFILLONEENERGY Set_GEM(long value)
			{
				request.AddNumber("GEM", value);
				return this;
			}
		}
		/// <summary>
		/// REMOVEADS has no setters, so the eventKey is the whole payload this class builds.
		/// </summary>
		public class LogEventRequest_REMOVEADS : GSTypedRequest<LogEventRequest_REMOVEADS, LogEventResponse>
		{
			public LogEventRequest_REMOVEADS() : 
					base("LogEventRequest")
			{
				request.AddString("eventKey", "REMOVEADS");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogEventResponse(response);
			}
		}
		/// <summary>
		/// This is the challenge form of REMOVEADS. It adds only challengeInstanceId.
		/// </summary>
		public class LogChallengeEventRequest_REMOVEADS : GSTypedRequest<LogChallengeEventRequest_REMOVEADS, LogChallengeEventResponse>
		{
			public LogChallengeEventRequest_REMOVEADS() : 
					base("LogChallengeEventRequest")
			{
				request.AddString("eventKey", "REMOVEADS");
			}

			protected override GSTypedResponse BuildResponse(GSObject response)
			{
				return new LogChallengeEventResponse(response);
			}

			/// <summary>
			/// As in every challenge class here, this setter only adds the id and returns the
			/// instance. Nothing in the class requires it to be called.
			/// </summary>
			public LogChallengeEventRequest_REMOVEADS SetChallengeInstanceId(string challengeInstanceId)
			{
				request.AddString("challengeInstanceId", challengeInstanceId);
				return this;
			}
		}
}
