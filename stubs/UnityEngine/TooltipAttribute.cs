// Stand-in for Unity's UnityEngine.TooltipAttribute (inspector tooltip; no effect here).
using System;

namespace UnityEngine
{
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }
}
