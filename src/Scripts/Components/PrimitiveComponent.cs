using UnityEngine;

namespace Pyramid.States
{
    /// <summary>
    /// Base class for primitive components.
    /// </summary>
    public abstract class PrimitiveComponent : IComponent
    {
        /// <summary>
        /// This flag is separate from isEnabled, and Enable and Disable leave it unchanged.
        /// </summary>
        private bool isActive = true;

        protected bool isEnabled = true;

        public bool IsEnabled => isEnabled;

        /// <summary>
        /// Initialize the primitive component.
        /// </summary>
        public virtual void Initialize() { }

        /// <summary>
        /// Update the state of the primitive component.
        /// </summary>
        public virtual void Tick() { }

        /// <summary>
        /// Fixed update the state of the primitive component.
        /// </summary>
        public virtual void FixedTick() { }

        /// <summary>
        /// Deinitialize the primitive component.
        /// </summary>
        public virtual void Deinitialize() { }

        /// <summary>
        /// Enable the primitive component.
        /// </summary>
        public void Enable()
        {
            // Enable and Disable are not virtual, so subclasses react through OnEnable and
            // OnDisable. The flag is set first, so those hooks already see the new state.
            isEnabled = true;
            OnEnable();
        }

        /// <summary>
        /// Called when the primitive component is enabled.
        /// </summary>
        protected virtual void OnEnable() { }

        /// <summary>
        /// Disable the primitive component.
        /// </summary>
        public void Disable()
        {
            isEnabled = false;
            OnDisable();
        }

        /// <summary>
        /// This returns isActive, not IsEnabled, so a disabled component can still report true.
        /// </summary>
        public bool IsActive()
        {
            return isActive;
        }

        /// <summary>
        /// Called when the primitive component is disabled.
        /// </summary>
        protected virtual void OnDisable() { }
    }
}
