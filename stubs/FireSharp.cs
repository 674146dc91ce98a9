// Stand-in for the FireSharp client package (not served by any registry here).
// It stands for the licence server: it is never reached, and every call refuses.
using System;
using System.Threading.Tasks;
using FireSharp.Interfaces;
using FireSharp.Response;

namespace FireSharp.Interfaces
{
    public interface IFirebaseConfig
    {
        string AuthSecret { get; set; }
        string BasePath { get; set; }
    }
}

namespace FireSharp.Config
{
    public class FirebaseConfig : IFirebaseConfig
    {
        public string AuthSecret { get; set; }
        public string BasePath { get; set; }
    }
}

namespace FireSharp.Response
{
    public class PushResult
    {
        public string name;
    }

    public class FirebaseResponse
    {
        public T ResultAs<T>()
        {
            throw FirebaseClient.Refused();
        }
    }

    public class PushResponse : FirebaseResponse
    {
        public PushResult Result { get; } = new PushResult();
    }
}

namespace FireSharp
{
    public class FirebaseClient
    {
        public FirebaseClient(IFirebaseConfig config)
        {
        }

        internal static Exception Refused()
        {
            return new InvalidOperationException("The licence server refused the request.");
        }

        /// <summary>
        /// Every request in this stub fails with InvalidOperationException and reaches no server;
        /// the real FireSharp client sends it over HTTP to BasePath.
        /// </summary>
        public Task<PushResponse> PushAsync<T>(string path, T data)
        {
            return Task.FromException<PushResponse>(Refused());
        }

        public Task<FirebaseResponse> GetAsync(string path)
        {
            return Task.FromException<FirebaseResponse>(Refused());
        }

        public Task<FirebaseResponse> DeleteAsync(string path)
        {
            return Task.FromException<FirebaseResponse>(Refused());
        }
    }
}
