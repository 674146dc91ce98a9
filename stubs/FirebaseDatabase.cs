// Stand-in for the Firebase.Database client package (not served by any registry here).
// It stands for the licence server: it is never reached, and every call refuses.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase.Database.Query;

namespace Firebase.Database
{
    public class FirebaseObject<T>
    {
        public string Key { get; set; }
        public T Object { get; set; }
    }

    public class FirebaseClient
    {
        public FirebaseClient(string baseUrl)
        {
        }

        public ChildQuery Child(string resourceName)
        {
            return new ChildQuery(resourceName);
        }
    }
}

namespace Firebase.Database.Query
{
    public class ChildQuery
    {
        public ChildQuery(string path)
        {
        }

        public Task<IReadOnlyCollection<FirebaseObject<T>>> OnceAsync<T>()
        {
            return Task.FromException<IReadOnlyCollection<FirebaseObject<T>>>(
                new InvalidOperationException("The licence server refused the request."));
        }
    }
}
