// Stand-in for the GameSparks SDK's GameSparks.Api.Messages.GSMessage (a message the server pushes, with its data).
using GameSparks.Core;

namespace GameSparks.Api.Messages
{
    public class GSMessage
    {
        internal GSData message;

        internal GSMessage(GSData message)
        {
            this.message = message;
        }

        public GSData Data
        {
            get { return message.GetGSData("data"); }
        }
    }
}
