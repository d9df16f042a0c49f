using Zenject;

namespace Pyramid.States
{
    /// <summary>
    /// Interface for a root controller that can manage states.
    /// </summary>
    public interface IRoot
    {
        /// <summary>
        /// Create a new state of the specified type.
        /// </summary>
        /// <typeparam name="T">Type of the state to create.</typeparam>
        void CreateNewState<T>() where T : IFactory<CompositeComponent>;

        /// <summary>
        /// Return to the previous state.
        /// </summary>
        void ReturnToPreviousState();

        /// <summary>
        /// Create the last state using the last used state factory.
        /// </summary>
        void CreatePreviousState();

        /// <summary>
        /// Enable a specific component in the current state.
        /// </summary>
        /// <typeparam name="T">Type of the component to enable.</typeparam>
        void EnableComponent<T>() where T : IComponent;

        /// <summary>
        /// Disable a specific component in the current state.
        /// </summary>
        /// <typeparam name="T">Type of the component to disable.</typeparam>
        void DisableComponent<T>() where T : IComponent;

        /// <summary>
        /// Complete the current state and deinitialize it.
        /// </summary>
        void CompleteCurrentState();

        /// <summary>
        /// True when the current state's first sub-component of exactly type T is enabled.
        /// </summary>
        bool IsComponentActive<T>() where T : IComponent;

        /// <summary>
        /// True when the current state object is a T, subclasses included.
        /// </summary>
        bool IsStateActive<T>() where T : CompositeComponent;
    }
}
