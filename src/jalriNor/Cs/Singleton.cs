namespace jalriNor.Cs
{
    /// <summary>
    /// A plain class with one shared instance, made on first use.
    /// </summary>
    public abstract class Singleton<T> where T : Singleton<T>, new()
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
}
