// Stand-in for the Firebase Unity SDK (Firebase.App, Firebase.Messaging, Firebase.DynamicLinks): dependencies are
// available, subscribe/unsubscribe complete at once, the registration token comes once a handler is added, and a push
// message arrives only when the host raises one (FirebaseMessaging.Raise, called by Host.Push).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public sealed class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        /// <summary>
        /// CheckDependencies here always gives Available, and FixDependenciesAsync on the next line
        /// does the same at once, unlike Firebase, where both report the device's real state.
        /// </summary>
        public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }
        public static Task<DependencyStatus> FixDependenciesAsync() { return Task.FromResult(DependencyStatus.Available); }
    }
}

namespace Firebase.Messaging
{
    public sealed class FirebaseNotification
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }

    public sealed class FirebaseMessage
    {
        public string From { get; set; } = "";
        public FirebaseNotification Notification { get; set; }
        public IDictionary<string, string> Data { get; set; } = new Dictionary<string, string>();
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
        public FirebaseMessage Message { get; private set; }
    }

    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public TokenReceivedEventArgs(string token) { Token = token; }
        public string Token { get; private set; }
    }

    public static class FirebaseMessaging
    {
        static string topic = "";

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            // Each added handler gets the fixed token "local-token" once via Engine.Post, and
            // remove does nothing, so a handler can never be taken off, unlike Firebase.
            add { Engine.Post(() => value(null, new TokenReceivedEventArgs("local-token"))); }
            remove { }
        }

        public static Task SubscribeAsync(string topicName)
        {
            Debug.Log("Firebase: subscribed to " + topicName);
            // No server is contacted and only the last subscribed topic is kept, which Raise puts
            // in From; Firebase keeps every subscription.
            topic = topicName;
            return Task.CompletedTask;
        }

        public static Task UnsubscribeAsync(string topicName)
        {
            Debug.Log("Firebase: unsubscribed from " + topicName);
            if (topic == topicName) topic = "";
            return Task.CompletedTask;
        }

        // The host's part: a push message with one data pair arrives on the subscribed topic.
        public static void Raise(string key, string value)
        {
            var message = new FirebaseMessage { From = "/topics/" + topic };
            message.Data[key] = value;
            MessageReceived?.Invoke(null, new MessageReceivedEventArgs(message));
        }
    }
}

namespace Firebase.DynamicLinks
{
    public sealed class ReceivedDynamicLink
    {
        public Uri Url { get; set; }
    }

    public sealed class ReceivedDynamicLinkEventArgs : EventArgs
    {
        public ReceivedDynamicLink ReceivedDynamicLink { get; set; }
    }

    public static class DynamicLinks
    {
        public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived;
    }
}
