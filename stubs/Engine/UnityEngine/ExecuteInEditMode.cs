// Stand-in for UnityEngine.ExecuteInEditMode (Unity 4.6): an editor-only marker; no effect here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
