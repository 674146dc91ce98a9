/*
 * Talks to a Firebase Realtime Database to register client devices and read server time, using two
 * client libraries that point at the same base path. FireSharp handles pushes, reads by path and
 * deletes, while the Firebase.Database client lists the clients node. The public user field holds
 * the client record found by CheckIsDeviceIdExist or written by addUser, so callers read it after
 * one of those calls.
 */
using Firebase.Database;
using Firebase.Database.Query;
using FireSharp;
using FireSharp.Config;
using FireSharp.Interfaces;
using FireSharp.Response;
using PosFastFood.DB;
using PosFastFood.DB.User;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PosFastFood.Firebase
{
    internal class FirebaseConnection
    {
        private readonly FireSharp.FirebaseClient fireSharp;
        private readonly global::Firebase.Database.FirebaseClient firebaseClient;
        public Data user = new Data();
        public FirebaseConnection()
        {
            // Holds the auth secret for FireSharp and the base path that both clients share.
            IFirebaseConfig config = new FirebaseConfig
            {
                AuthSecret = "YOUR_FIREBASE_AUTH_SECRET",
                BasePath = "https://pos-app-default-rtdb.firebaseio.example/"
            };
            fireSharp = new FireSharp.FirebaseClient(config);
            firebaseClient = new global::Firebase.Database.FirebaseClient(config.BasePath);
        }
        /// <summary>
        /// Gets the server clock by pushing the Realtime Database server-value placeholder, which
        /// the server replaces with its current time in milliseconds since the Unix epoch. It then
        /// reads the value back under the generated key and removes the temporary node.
        /// </summary>
        public async Task<long> GetServerTimestampAsync()
        {
            var timeStamp = new Dictionary<string, string> { { ".sv", "timestamp" } };
            PushResponse response = await fireSharp.PushAsync("temp/timestamp", timeStamp);

            FirebaseResponse timestampResponse = await fireSharp.GetAsync("temp/timestamp/" + response.Result.name);
            long timestamp = timestampResponse.ResultAs<long>();
            // Deletes all of temp/timestamp, not only the key just pushed.
            await fireSharp.DeleteAsync("temp/timestamp");
            return timestamp;
        }
        /// <summary>
        /// Downloads every child of clients and scans them in order. On the first match it copies
        /// the record into user and returns true; otherwise user is left unchanged.
        /// </summary>
        public async Task<bool> CheckIsDeviceIdExist(string deviceId)
        {
            var dinosaurs = await firebaseClient
                            .Child("clients")
                            .OnceAsync<dynamic>();
            foreach (var item in dinosaurs)
            {
                if (item.Object.Id == deviceId)
                {
                    user.Id = item.Object.Id;
                    user.Name = item.Object.Name;
                    user.Phone = item.Object.Phone;
                    user.TimeStamp = item.Object.TimeStamp;
                    user.IsDemo = item.Object.IsDemo;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Pushes a new client record under a generated key, marked as a demo with the timestamp
        /// stored as text. user is replaced before the push, and true is returned once the push
        /// completes without throwing.
        /// </summary>
        public async Task<bool> addUser(string deviceId, string name, string phone, long timestamp)
        {
            Data data = new Data
            {
                Id = deviceId,
                Name = name,
                Phone = phone,
                TimeStamp = timestamp.ToString(),
                IsDemo = "true"
            };
            user = data;
            await fireSharp.PushAsync("clients", data);
            return true;
        }
    }
}
