// Stand-in: replaces outside code that no registry serves (Intel.Composite.Interface), written
// from its callers in src/. Topics are kept per topic type and per discriminator instance.
using System;
using System.Collections.Generic;

namespace Intel.Composite.Interface
{
    /// <summary>
    /// An event topic: subscribed actions are called, in order, with each published payload.
    /// </summary>
    public class CompositeEvent<TPayload>
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        public CompositeEvent()
        {
        }

        /// <summary>
        /// The stand-in always holds the action strongly, whatever keepAlive says.
        /// </summary>
        public void Subscribe(Action<TPayload> action, bool keepAlive)
        {
            lock (_subscribers)
                _subscribers.Add(action);
        }

        /// <summary>
        /// Removes one subscription of an equal action; an unknown action is ignored.
        /// </summary>
        public void Unsubscribe(Action<TPayload> action)
        {
            lock (_subscribers)
                _subscribers.Remove(action);
        }

        /// <summary>
        /// Calls every subscribed action on the publishing thread before it returns.
        /// </summary>
        public void Publish(TPayload payload)
        {
            Action<TPayload>[] subscribers;
            lock (_subscribers)
                subscribers = _subscribers.ToArray();

            foreach (Action<TPayload> subscriber in subscribers)
                subscriber(payload);
        }
    }

    /// <summary>
    /// A topic whose publishing is synchronous; CompositeEvent already publishes synchronously here.
    /// </summary>
    public class SyncCompositeEvent<TPayload> : CompositeEvent<TPayload>
    {
    }

    public interface IServiceRegistry
    {
        T GetService<T>();
    }

    public interface IEventBroker
    {
        /// <summary>
        /// The one topic kept for this topic type and this discriminator instance, made on first use.
        /// </summary>
        TEventTopic GetEventByDiscriminatorInstance<TEventTopic, TDiscriminator>(TDiscriminator discriminator);
    }

    /// <summary>
    /// Services registered by type; an unregistered type gives its default value.
    /// </summary>
    public class ServiceRegistry : IServiceRegistry
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public void Register<T>(T service)
        {
            _services[typeof(T)] = service;
        }

        public T GetService<T>()
        {
            object service;
            return _services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
        }
    }

    public class EventBroker : IEventBroker
    {
        // Discriminators are told apart by reference, never by their Equals.
        private readonly Dictionary<object, Dictionary<Type, object>> _topics =
            new Dictionary<object, Dictionary<Type, object>>(ReferenceEqualityComparer.Instance);

        public TEventTopic GetEventByDiscriminatorInstance<TEventTopic, TDiscriminator>(TDiscriminator discriminator)
        {
            lock (_topics)
            {
                Dictionary<Type, object> topics;
                if (!_topics.TryGetValue(discriminator, out topics))
                    _topics[discriminator] = topics = new Dictionary<Type, object>();

                object topic;
                if (!topics.TryGetValue(typeof(TEventTopic), out topic))
                    topics[typeof(TEventTopic)] = topic = Activator.CreateInstance<TEventTopic>();

                return (TEventTopic)topic;
            }
        }
    }
}
