// Stand-in for the GameSparks SDK's GameSparks.Api.Requests.GooglePlayBuyGoodsRequest (checks a Google Play purchase).
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
    public class GooglePlayBuyGoodsRequest : GSTypedRequest<GooglePlayBuyGoodsRequest, BuyVirtualGoodResponse>
    {
        public GooglePlayBuyGoodsRequest() : base("GooglePlayBuyGoodsRequest")
        {
        }

        protected override GSTypedResponse BuildResponse(GSObject response)
        {
            return new BuyVirtualGoodResponse(response);
        }

        public GooglePlayBuyGoodsRequest SetSignature(string signature)
        {
            request.AddString("signature", signature);
            return this;
        }

        public GooglePlayBuyGoodsRequest SetSignedData(string signedData)
        {
            request.AddString("signedData", signedData);
            return this;
        }
    }
}
