// One shared instance of T, made on first use.
public class Singleton<T> where T : class, new()
{
    private static T sInstance;

    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new T();
            }
            return sInstance;
        }
    }
}
