// Stand-in for Unity's UnityEngine.SerializeField (marks a private field as set by the scene).
using System;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }
}
