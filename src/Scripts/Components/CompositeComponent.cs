using System.Collections.Generic;
using UnityEngine;

namespace Pyramid.States
{
    /// <summary>
    /// Base class for composite components.
    /// </summary>
    public abstract class CompositeComponent : IComponent
    {
        protected readonly List<IComponent> subComponents = new List<IComponent>();
        protected bool isEnabled = true;

        public bool IsEnabled => isEnabled;

        /// <summary>
        /// Add a sub-component to this composite component.
        /// </summary>
        /// <param name="component">Component to add.</param>
        public virtual void AddComponent(IComponent component)
        {
            // There is no duplicate check, so the same instance added twice is initialized and
            // ticked twice.
            subComponents.Add(component);
        }

        /// <summary>
        /// Initialize the composite component and its sub-components.
        /// </summary>
        public virtual void Initialize()
        {
            foreach (var component in subComponents)
            {
                component.Initialize();
            }
        }

        /// <summary>
        /// Update the state of the composite component and its sub-components.
        /// </summary>
        public virtual void Tick()
        {
            // Disabled children are skipped here and in FixedTick, while Initialize and
            // Deinitialize always reach every child.
            foreach (var component in subComponents)
            {
                if (component.IsEnabled)
                {
                    component.Tick();
                }
            }
        }

        /// <summary>
        /// Fixed update the state of the composite component and its sub-components.
        /// </summary>
        public virtual void FixedTick()
        {
            foreach (var component in subComponents)
            {
                if (component.IsEnabled)
                {
                    component.FixedTick();
                }
            }
        }

        /// <summary>
        /// Deinitialize the composite component and its sub-components.
        /// </summary>
        public virtual void Deinitialize()
        {
            foreach (var component in subComponents)
            {
                component.Deinitialize();
            }
        }

        /// <summary>
        /// Enable the composite component and its sub-components.
        /// </summary>
        public virtual void Enable()
        {
            // The own flag and hook come before the children, and Disable runs in reverse, so
            // children are enabled after and disabled before their parent.
            isEnabled = true;
            OnEnable();
            foreach (var component in subComponents)
            {
                component.Enable();
            }
        }

        /// <summary>
        /// Called when the composite component is enabled.
        /// </summary>
        protected virtual void OnEnable() { }

        /// <summary>
        /// Enable a specific sub-component.
        /// </summary>
        /// <typeparam name="T">Type of the sub-component to enable.</typeparam>
        public virtual void Enable<T>()
        {
            // Only the first child whose runtime type is exactly T matches, not subclasses. With
            // no match Find returns null and this throws NullReferenceException.
            subComponents.Find(x => x.GetType() == typeof(T)).Enable();
        }

        /// <summary>
        /// Disable the composite component and its sub-components.
        /// </summary>
        public virtual void Disable()
        {
            foreach (var component in subComponents)
            {
                component.Disable();
            }
            isEnabled = false;
            OnDisable();
        }

        /// <summary>
        /// Called when the composite component is disabled.
        /// </summary>
        protected virtual void OnDisable() { }

        /// <summary>
        /// Disable a specific sub-component.
        /// </summary>
        /// <typeparam name="T">Type of the sub-component to disable.</typeparam>
        public virtual void Disable<T>()
        {
            subComponents.Find(x => x.GetType() == typeof(T)).Disable();
        }

        /// <summary>
        /// This reports the first exact-type match's IsEnabled and throws in the same way when no
        /// child has type T.
        /// </summary>
        public bool IsActive<T>()
        {
            return subComponents.Find(x => x.GetType() == typeof(T)).IsEnabled;
        }
    }
}
