/// <summary>
/// Singleton base of the device components (face tracker, permissions, video): a scene singleton
/// like the others.
/// </summary>
public abstract class SingletonComponent<T> : SingletonMono<T> where T : UnityEngine.MonoBehaviour
{
}
