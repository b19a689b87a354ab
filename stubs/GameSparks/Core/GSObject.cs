// Stand-in for the GameSparks SDK's GameSparks.Core.GSObject (the data of a response as BuildResponse gets it).
using System.Collections.Generic;

namespace GameSparks.Core
{
    public class GSObject : GSRequestData
    {
        internal GSObject(IDictionary<string, object> data) : base(data)
        {
        }
    }
}
