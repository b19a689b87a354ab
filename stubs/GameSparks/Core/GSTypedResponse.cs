// Stand-in for the GameSparks SDK's GameSparks.Core.GSTypedResponse (errors, scriptData and JSON of an answer).
namespace GameSparks.Core
{
    public class GSTypedResponse
    {
        internal GSData response;

        public GSTypedResponse(GSData response)
        {
            this.response = response;
        }

        public bool HasErrors
        {
            get { return response.ContainsKey("error"); }
        }

        public GSData Errors
        {
            get { return response.GetGSData("error"); }
        }

        public GSData ScriptData
        {
            get { return response.GetGSData("scriptData"); }
        }

        public string JSONString
        {
            get { return response.JSON; }
        }
    }
}
