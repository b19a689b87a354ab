// Stand-in for Unity's UnityEngine.HeaderAttribute (inspector label; no effect here).
using System;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
