/// <summary>
/// Creates one shared T on the first read of Instance.
/// </summary>
public class SingletonNoMono<T> where T : class, new()
{
    private static T mInstance;

    public static T Instance
    {
        get { return mInstance ?? (mInstance = new T()); }
    }
}
