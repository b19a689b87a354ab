// Stand-in for the Tapdaq SDK's Tapdaq.TDAdEvent (base class of the repo's TDNativeAdEvent).
using System;

namespace Tapdaq
{
    [Serializable]
    public class TDAdEvent
    {
    }
}
