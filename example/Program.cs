/*
 * Acts as the host for a two-state game: it builds a container, installs GameRoot and then drives
 * the root through a fixed script of start, frames, a state switch, disabling and enabling a
 * component, and going back. Step prints a label before each action, and the Printer subclasses
 * print every lifecycle call made on them, so the console shows which calls each action causes and
 * in what order.
 */
using System;
using Zenject;

namespace Pyramid.States.Example
{
    /// <summary>
    /// Plays the host's part for a two-state game: installs it, starts it and runs a few frames.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var container = new DiContainer();
            // Container is set in the object initializer, so it is in place before InstallBindings
            // runs on that object.
            new GameInstaller { Container = container }.InstallBindings();
            var root = container.Resolve<IRoot>();

            Step("Start", () => container.Resolve<IInitializable>().Initialize());
            Step("Frame", () => Frame(container));
            // This is passed as a method group, so the generic call runs inside Step after the
            // label. Going by the tests, the menu is disabled and deinitialized before the level
            // is built.
            Step("Switch to the level", root.CreateNewState<LevelFactory>);
            Step("Frame", () => Frame(container));
            // While Player is disabled, the next frame should print nothing, since LevelState is
            // not a Printer and the tests show that disabled components get no frames.
            Step("Disable the player", root.DisableComponent<Player>);
            Step("Frame", () => Frame(container));
            Step("Enable the player", root.EnableComponent<Player>);
            // Going by the tests, this ends the level and builds the menu again from a new
            // MenuFactory, so the last frame prints Menu tick and Menu fixed tick.
            Step("Return to the previous state", root.ReturnToPreviousState);
            Step("Frame", () => Frame(container));
        }

        private static void Step(string name, Action step)
        {
            Console.WriteLine("-- " + name);
            step();
        }

        private static void Frame(DiContainer container)
        {
            container.Resolve<ITickable>().Tick();
            container.Resolve<IFixedTickable>().FixedTick();
        }
    }

    /// <summary>
    /// A component that prints what is done to it.
    /// </summary>
    public class Printer : PrimitiveComponent
    {
        /// <summary>
        /// GetType gives the runtime type, so Menu and Player each print under their own name from
        /// this one body.
        /// </summary>
        public override void Initialize() => Console.WriteLine(GetType().Name + " initialized");

        public override void Tick() => Console.WriteLine(GetType().Name + " tick");

        public override void FixedTick() => Console.WriteLine(GetType().Name + " fixed tick");

        public override void Deinitialize() => Console.WriteLine(GetType().Name + " deinitialized");

        protected override void OnEnable() => Console.WriteLine(GetType().Name + " enabled");

        protected override void OnDisable() => Console.WriteLine(GetType().Name + " disabled");
    }

    public class Menu : Printer { }

    public class Player : Printer { }

    public class MenuState : CompositeComponent { }

    public class LevelState : CompositeComponent { }

    /// <summary>
    /// Builds the menu state.
    /// </summary>
    public class MenuFactory : StateFactory
    {
        public MenuFactory(DiContainer container) : base(container) { }

        public override CompositeComponent Create()
        {
            state = container.Instantiate<MenuState>();
            state.AddComponent(container.Instantiate<Menu>());
            return state;
        }
    }

    /// <summary>
    /// Builds the level state.
    /// </summary>
    public class LevelFactory : StateFactory
    {
        public LevelFactory(DiContainer container) : base(container) { }

        public override CompositeComponent Create()
        {
            state = container.Instantiate<LevelState>();
            state.AddComponent(container.Instantiate<Player>());
            return state;
        }
    }

    public class GameRoot : Root<MenuFactory>
    {
        public GameRoot(DiContainer container) : base(container) { }
    }

    public class GameInstaller : BaseRootInstaller<GameRoot> { }
}
