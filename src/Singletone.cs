/*
 * Plain generic singleton: the first read of Instance creates the one T, and every manager derives
 * from it, so Singletone<X>.Instance and X.Instance reach the same object.
 */
public class Singletone<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
