namespace Pyramid.States
{
    /// <summary>
    /// Interface defining the methods for a root component.
    /// </summary>
    public interface IComponent
    {
        /// <summary>
        /// Check if the component is enabled.
        /// </summary>
        bool IsEnabled { get; }

        /// <summary>
        /// Initialize the component.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Execute a tick to update the state of the component.
        /// </summary>
        void Tick();

        /// <summary>
        /// Execute a tick to update the state of the component with fixed timing.
        /// </summary>
        void FixedTick();

        /// <summary>
        /// Deinitialize the component.
        /// </summary>
        void Deinitialize();

        /// <summary>
        /// Enable the component.
        /// </summary>
        void Enable();

        /// <summary>
        /// Disable the component.
        /// </summary>
        void Disable();
    }
}
