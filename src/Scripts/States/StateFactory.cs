/*
 * Base for state factories: Root instantiates a subclass through its DI container and calls Create
 * for each new state.
 */
using Zenject;

namespace Pyramid.States
{
    /// <summary>
    /// Factory for creating states.
    /// </summary>
    public abstract class StateFactory : IFactory<CompositeComponent>
    {
        protected readonly DiContainer container;
        protected CompositeComponent state;

        /// <summary>
        /// A null result leaves Root with no current state.
        /// </summary>
        public abstract CompositeComponent Create();

        public StateFactory(DiContainer container)
        {
            this.container = container;
        }
    }
}
