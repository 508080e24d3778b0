// Stand-in for FormsToolkit's MessagingService: an in-process message bus that delivers each message synchronously to the subscribers of its name, plus the alert, question and choice messages.
using System;
using System.Collections.Generic;

namespace FormsToolkit
{
    public interface IMessagingService
    {
        void Subscribe<TArgs>(string message, Action<IMessagingService, TArgs> callback);
        void SendMessage<TArgs>(string message, TArgs args);
    }

    public class MessagingService : IMessagingService
    {
        static readonly MessagingService current = new MessagingService();

        readonly object gate = new object();
        readonly List<Subscription> subscriptions = new List<Subscription>();

        public static IMessagingService Current
        {
            get { return current; }
        }

        public void Subscribe<TArgs>(string message, Action<IMessagingService, TArgs> callback)
        {
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));
            lock (gate)
            {
                subscriptions.Add(new Subscription(message, typeof(TArgs), (service, args) => callback(service, (TArgs)args)));
            }
        }

        public void SendMessage<TArgs>(string message, TArgs args)
        {
            List<Subscription> targets;
            lock (gate)
            {
                targets = subscriptions.FindAll(s => s.Message == message && s.ArgsType.IsAssignableFrom(typeof(TArgs)));
            }

            foreach (var target in targets)
                target.Callback(this, args);
        }

        class Subscription
        {
            public Subscription(string message, Type argsType, Action<IMessagingService, object> callback)
            {
                Message = message;
                ArgsType = argsType;
                Callback = callback;
            }

            public string Message { get; }
            public Type ArgsType { get; }
            public Action<IMessagingService, object> Callback { get; }
        }
    }

    public class MessagingServiceAlert
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Cancel { get; set; }
        public Action OnCompleted { get; set; }
    }

    public class MessagingServiceQuestion
    {
        public string Title { get; set; }
        public string Question { get; set; }
        public string Positive { get; set; }
        public string Negative { get; set; }
        public Action<bool> OnCompleted { get; set; }
    }

    public class MessagingServiceChoice
    {
        public string Title { get; set; }
        public string Cancel { get; set; }
        public string Destruction { get; set; }
        public string[] Items { get; set; }
        public Action<string> OnCompleted { get; set; }
    }
}
