// Stand-in for Unity's UnityEngine.HideInInspector (inspector marker; no effect here).
using System;

namespace UnityEngine
{
    public class HideInInspector : Attribute
    {
    }
}
