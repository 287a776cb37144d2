// Stand-in for Unity's UnityEngine.AndroidJavaClass: there is no Java side here, so a static call
// is logged and does nothing (the program's calls, e.g. openMusicNativeUpload, return nothing).
namespace UnityEngine
{
    public class AndroidJavaClass : System.IDisposable
    {
        private readonly string _className;

        public AndroidJavaClass(string className)
        {
            _className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaClass: " + _className + "." + methodName + "(" + string.Join(", ", args) + ") not run: no Java side");
        }

        public void Dispose()
        {
        }
    }
}
