using System;
using UnityEngine;
using Zenject;

namespace Pyramid.States
{
    /// <summary>
    /// Root controller that acts like a state machine.
    /// Manages the start state creation and preparation for the game.
    /// </summary>
    /// <typeparam name="TStartStateFactory">Start state factory type.</typeparam>
    public abstract class Root<TStartStateFactory> : IRoot, IInitializable, ITickable, IFixedTickable
        where TStartStateFactory : IFactory<CompositeComponent>
    {
        private readonly DiContainer container;

        protected CompositeComponent currentState;

        protected Type lastStateFactoryType;
        protected Type currentStateFactoryType;

        private IFactory<CompositeComponent> previousUsedStateFactory;
        private IFactory<CompositeComponent> currentlyUsedStateFactory;

        public Root(DiContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// Initialize the root controller.
        /// </summary>
        public virtual void Initialize()
        {
            // The start state is built when Zenject calls Initialize, not at construction.
            CreateNewState<TStartStateFactory>();
        }

        public void FixedTick()
        {
            currentState?.FixedTick();
        }

        public void Tick()
        {
            currentState?.Tick();
        }

        /// <summary>
        /// Create a new state of the specified type.
        /// </summary>
        /// <typeparam name="T">Type of the state to create.</typeparam>
        public void CreateNewState<T>() where T : IFactory<CompositeComponent>
        {
            SetLastStateType<T>();

            // The old state is disabled and deinitialized before the new factory is instantiated,
            // so two states are never live together.
            CompleteCurrentState();
            var statesFactory = container.Instantiate<T>();
            // Only one step of history is kept. After A, B, then C, the previous factory is B's
            // and A's is dropped.
            previousUsedStateFactory = currentlyUsedStateFactory;
            currentlyUsedStateFactory = statesFactory;
            CreateNewState(statesFactory);
        }

        private void SetLastStateType<T>() where T : IFactory<CompositeComponent>
        {
            lastStateFactoryType = currentStateFactoryType;
            currentStateFactoryType = typeof(T);
        }

        /// <summary>
        /// Complete the current state and deinitialize it.
        /// </summary>
        public void CompleteCurrentState()
        {
            if (currentState == null)
            {
                return;
            }

            currentState.Disable();
            currentState.Deinitialize();
            currentState = null;
        }

        private void CreateNewState(IFactory<CompositeComponent> statesFactory)
        {
            currentState = statesFactory.Create();
            // A factory returning null leaves no current state. Ticks become no-ops, but
            // EnableComponent and the other component calls then throw.
            currentState?.Initialize();
            currentState?.Enable();
        }

        /// <summary>
        /// Create the previous state using the last used state factory.
        /// </summary>
        public void CreatePreviousState()
        {
            if (previousUsedStateFactory == null)
            {
                return;
            }           

            CompleteCurrentState();
            // The stored factory instance is reused rather than instantiated again. The swaps make
            // a second call toggle back, so with current B and previous A, one call gives current
            // A and previous B.
            CreateNewState(previousUsedStateFactory);
            (previousUsedStateFactory, currentlyUsedStateFactory) = (currentlyUsedStateFactory, previousUsedStateFactory);
            (lastStateFactoryType, currentStateFactoryType) = (currentStateFactoryType, lastStateFactoryType);
        }

        public bool IsStateActive<T>() where T : CompositeComponent
        {
            return currentState is T;
        }

        /// <summary>
        /// Return to the last state.
        /// </summary>
        public void ReturnToPreviousState()
        {
            if (lastStateFactoryType == null)
            {
                Debug.LogError("Last state is NULL");
                return;
            }

            // GetMethod with default flags sees only public methods, so the private overload does
            // not make this ambiguous. This goes through CreateNewState<T>, which builds a fresh
            // factory and shifts both histories.
            typeof(Root<TStartStateFactory>).GetMethod(nameof(CreateNewState)).MakeGenericMethod(lastStateFactoryType).Invoke(this, new object[0]);
        }

        /// <summary>
        /// Enable a specific component in the current state.
        /// </summary>
        /// <typeparam name="T">Type of the component to enable.</typeparam>
        public void EnableComponent<T>() where T : IComponent
        {
            // This throws when there is no current state.
            currentState.Enable<T>();
        }

        /// <summary>
        /// Disable a specific component in the current state.
        /// </summary>
        /// <typeparam name="T">Type of the component to disable.</typeparam>
        public void DisableComponent<T>() where T : IComponent
        {
            currentState.Disable<T>();
        }

        public bool IsComponentActive<T>() where T : IComponent
        {
            return currentState.IsActive<T>();
        }
    }
}
