/*
 * Stand-in for the engine's Java bridge (AndroidJavaClass, AndroidJavaObject). There is no Android
 * device here: each object keeps the calls made on it, and startActivity prints the whole chain it
 * was handed (action, type, extras, chooser title) as one line.
 */
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        string text;

        public AndroidJavaObject(string className)
        {
            text = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            text += "." + methodName + "(" + string.Join(", ", args) + ")";
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity") Host.Print("[activity] " + text + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public T GetStatic<T>(string fieldName)
        {
            string field = text + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)field : (T)(object)new AndroidJavaObject(field);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(text + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
