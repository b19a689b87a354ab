// Stand-in for the GameSparks SDK's GameSparks.Core.GSRequestData (GSData that a request fills).
using System.Collections.Generic;

namespace GameSparks.Core
{
    public class GSRequestData : GSData
    {
        public GSRequestData() : base(new Dictionary<string, object>())
        {
        }

        internal GSRequestData(IDictionary<string, object> data) : base(data)
        {
        }

        public GSRequestData AddString(string paramName, string value)
        {
            data[paramName] = value;
            return this;
        }

        public GSRequestData AddNumber(string paramName, long value)
        {
            data[paramName] = value;
            return this;
        }

        public GSRequestData AddObject(string paramName, GSData value)
        {
            data[paramName] = value;
            return this;
        }

        public GSRequestData AddStringList(string paramName, List<string> value)
        {
            data[paramName] = value;
            return this;
        }
    }
}
