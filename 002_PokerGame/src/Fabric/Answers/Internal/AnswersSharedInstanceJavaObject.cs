/*
 * Gets the Android Answers singleton through JNI in its constructor and forwards each logged event
 * to it by calling a named Java method.
 */
using UnityEngine;

namespace Fabric.Answers.Internal
{
    /// <summary>
    /// An AndroidJavaObject wrapper that maps to the Answers instance.
    /// </summary>
    internal class AnswersSharedInstanceJavaObject
    {
        private AndroidJavaObject javaObject = null;

        public AnswersSharedInstanceJavaObject()
        {
            var javaClass = new AndroidJavaClass("com.crashlytics.android.answers.Answers");
            javaObject = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        }

        public void Log(string methodName, AnswersEventInstanceJavaObject eventInstance)
        {
            // Calls the Java method named by methodName, passing the event's wrapped Java object
            // as its only argument.
            javaObject.Call(methodName, eventInstance.javaObject);
        }
    }
}
