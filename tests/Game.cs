/*
 * Defines the game under test: recording components and composites, two state factories, and a
 * root and installer that start from StateAFactory. Every recording goes into the single static
 * Part.Log as the type name plus the action, so tests can check the order of lifecycle calls
 * across parts, nested composites and factories. StateA holds a Part and an Inner composite that
 * holds Other, while StateB holds one Part.
 */
using System.Collections.Generic;
using Zenject;

namespace Pyramid.States.Tests
{
    /// <summary>
    /// A component that records what is done to it.
    /// </summary>
    public class Part : PrimitiveComponent
    {
        /// <summary>
        /// The log is static and shared by every instance and by Group, so entries from earlier
        /// runs stay until a test clears them.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        public override void Initialize() => Log.Add(GetType().Name + " initialize");

        public override void Tick() => Log.Add(GetType().Name + " tick");

        public override void FixedTick() => Log.Add(GetType().Name + " fixed tick");

        public override void Deinitialize() => Log.Add(GetType().Name + " deinitialize");

        protected override void OnEnable() => Log.Add(GetType().Name + " enable");

        protected override void OnDisable() => Log.Add(GetType().Name + " disable");
    }

    /// <summary>
    /// Other inherits Part's logging but logs under its own name; the tests show that
    /// DisableComponent&lt;Part&gt; leaves Other running.
    /// </summary>
    public class Other : Part { }

    /// <summary>
    /// A composite that records its own enabling and disabling.
    /// </summary>
    public class Group : CompositeComponent
    {
        /// <summary>
        /// Composites log only enabling and disabling, which is why expected logs hold "StateA
        /// enable" but never a composite tick.
        /// </summary>
        protected override void OnEnable() => Part.Log.Add(GetType().Name + " enable");

        protected override void OnDisable() => Part.Log.Add(GetType().Name + " disable");
    }

    public class Inner : Group { }

    public class StateA : Group { }

    public class StateB : Group { }

    /// <summary>
    /// Builds StateA: a Part and an Inner composite holding Other.
    /// </summary>
    public class StateAFactory : StateFactory
    {
        public StateAFactory(DiContainer container) : base(container)
        {
            // Logging here shows when a factory instance is built anew rather than reused.
            Part.Log.Add("StateAFactory new");
        }

        public override CompositeComponent Create()
        {
            // Inner gets Other before it joins the state. The tests expect Part to initialize
            // before Other, and expect StateA, Part, Inner and Other to be enabled in that order.
            var inner = container.Instantiate<Inner>();
            inner.AddComponent(container.Instantiate<Other>());
            state = container.Instantiate<StateA>();
            state.AddComponent(container.Instantiate<Part>());
            state.AddComponent(inner);
            return state;
        }
    }

    /// <summary>
    /// Builds StateB with one Part.
    /// </summary>
    public class StateBFactory : StateFactory
    {
        public StateBFactory(DiContainer container) : base(container)
        {
            Part.Log.Add("StateBFactory new");
        }

        public override CompositeComponent Create()
        {
            state = container.Instantiate<StateB>();
            state.AddComponent(container.Instantiate<Part>());
            return state;
        }
    }

    /// <summary>
    /// The type argument picks StateAFactory as the start state's factory.
    /// </summary>
    public class GameRoot : Root<StateAFactory>
    {
        public GameRoot(DiContainer container) : base(container) { }
    }

    public class GameInstaller : BaseRootInstaller<GameRoot> { }
}
