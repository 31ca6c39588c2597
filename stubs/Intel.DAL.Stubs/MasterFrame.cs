// Stand-in: replaces outside code that no registry serves (Intel.DAL.MasterFrame), written from
// its callers in src/.
using System;
using Intel.Composite.Interface;

namespace Intel.DAL.MasterFrame
{
    public interface IMasterFrame
    {
        void Subscribe<TEventTopic, TPayload, TDiscriminator>(Action<TPayload> handler, TDiscriminator discriminator)
            where TEventTopic : CompositeEvent<TPayload>;

        void Unsubscribe<TEventTopic, TPayload, TDiscriminator>(Action<TPayload> handler, TDiscriminator discriminator)
            where TEventTopic : CompositeEvent<TPayload>;
    }

    /// <summary>
    /// Routes subscriptions to the topics of the event broker that it is given.
    /// </summary>
    public class MasterFrame : IMasterFrame
    {
        private readonly IEventBroker _broker;

        public MasterFrame(IEventBroker broker)
        {
            _broker = broker;
        }

        public void Subscribe<TEventTopic, TPayload, TDiscriminator>(Action<TPayload> handler, TDiscriminator discriminator)
            where TEventTopic : CompositeEvent<TPayload>
        {
            _broker.GetEventByDiscriminatorInstance<TEventTopic, TDiscriminator>(discriminator).Subscribe(handler, true);
        }

        public void Unsubscribe<TEventTopic, TPayload, TDiscriminator>(Action<TPayload> handler, TDiscriminator discriminator)
            where TEventTopic : CompositeEvent<TPayload>
        {
            _broker.GetEventByDiscriminatorInstance<TEventTopic, TDiscriminator>(discriminator).Unsubscribe(handler);
        }
    }
}
