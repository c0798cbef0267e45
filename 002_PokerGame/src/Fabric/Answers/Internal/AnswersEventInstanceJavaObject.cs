using UnityEngine;

namespace Fabric.Answers.Internal
{
    /// <summary>
    /// An AndroidJavaObject wrapper that maps to an Answers event.
    /// </summary>
    internal class AnswersEventInstanceJavaObject
    {
        public AndroidJavaObject javaObject;
    }
}
