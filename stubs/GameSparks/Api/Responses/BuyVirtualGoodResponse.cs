// Stand-in for the GameSparks SDK's GameSparks.Api.Responses.BuyVirtualGoodResponse (the answer to a purchase check).
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    public class BuyVirtualGoodResponse : GSTypedResponse
    {
        public BuyVirtualGoodResponse(GSData data) : base(data)
        {
        }
    }
}
