/*
 * Runs the test game the way a host would and checks, through Part.Log, the order of lifecycle
 * calls for starting, frames, switching, going back, and enabling or disabling components. xUnit
 * makes a new class instance per test, so each test gets its own container and root, and the
 * constructor clears the shared log. Start and StartAndSwitchToB bring the root to a known state,
 * then clear the log so that assertions see only later calls.
 */
using System;
using System.IO;
using Xunit;
using Zenject;

namespace Pyramid.States.Tests
{
    /// <summary>
    /// Plays the host's part: installs GameRoot into a new container and runs its frames.
    /// </summary>
    public class RootTests
    {
        /// <summary>
        /// These are the entries for starting StateA, without "StateAFactory new", so they fit both
        /// a reused factory and a new one.
        /// </summary>
        private static readonly string[] StartA = { "Part initialize", "Other initialize", "StateA enable", "Part enable", "Inner enable", "Other enable" };
        /// <summary>
        /// Ending StateB disables the child before the composite, then deinitializes it.
        /// </summary>
        private static readonly string[] EndB = { "Part disable", "StateB disable", "Part deinitialize" };

        private readonly DiContainer container = new DiContainer();

        public RootTests()
        {
            new GameInstaller { Container = container }.InstallBindings();
            // This drops entries left in the static log by other tests.
            Part.Log.Clear();
        }

        private IRoot Start()
        {
            container.Resolve<IInitializable>().Initialize();
            Part.Log.Clear();
            return container.Resolve<IRoot>();
        }

        private IRoot StartAndSwitchToB()
        {
            var root = Start();
            root.CreateNewState<StateBFactory>();
            Part.Log.Clear();
            return root;
        }

        private void Frame()
        {
            container.Resolve<ITickable>().Tick();
            container.Resolve<IFixedTickable>().FixedTick();
        }

        /// <summary>
        /// Assert.Equal compares in order. Clearing afterwards means the next call sees only newer
        /// entries, and a call with no arguments asserts that nothing was logged.
        /// </summary>
        private static void AssertLog(params string[] expected)
        {
            Assert.Equal(expected, Part.Log);
            Part.Log.Clear();
        }

        [Fact]
        public void InitializeBuildsAndStartsTheStartState()
        {
            var root = container.Resolve<IRoot>();
            // One object serves as the root and as all three host interfaces.
            Assert.Same(root, container.Resolve<IInitializable>());
            Assert.Same(root, container.Resolve<ITickable>());
            Assert.Same(root, container.Resolve<IFixedTickable>());

            container.Resolve<IInitializable>().Initialize();

            Assert.True(root.IsStateActive<StateA>());
            AssertLog(["StateAFactory new", .. StartA]);
        }

        [Fact]
        public void FramesReachTheCurrentStateAndNothingWithoutOne()
        {
            var root = Start();
            Frame();
            AssertLog("Part tick", "Other tick", "Part fixed tick", "Other fixed tick");

            // Once the state is completed there is no current state, and the frame after it
            // reaches nothing.
            root.CompleteCurrentState();
            Part.Log.Clear();
            Frame();
            AssertLog();
        }

        [Fact]
        public void CreateNewStateEndsTheCurrentStateThenBuildsTheNewOne()
        {
            var root = Start();
            root.CreateNewState<StateBFactory>();
            // The current state is disabled leaves first and deinitialized before the next factory
            // is even built.
            AssertLog("Part disable", "Other disable", "Inner disable", "StateA disable", "Part deinitialize", "Other deinitialize",
                "StateBFactory new", "Part initialize", "StateB enable", "Part enable");
            Assert.True(root.IsStateActive<StateB>());
            Assert.False(root.IsStateActive<StateA>());

            // Completing twice logs EndB only once, since the second call has no state left to
            // end.
            root.CompleteCurrentState();
            root.CompleteCurrentState();
            AssertLog(EndB);
            Assert.False(root.IsStateActive<StateB>());
        }

        [Fact]
        public void CreatePreviousStateGoesBackAndForthWithTheSameFactories()
        {
            var root = StartAndSwitchToB();

            // Going back reuses the existing StateAFactory, so no "new" entry appears, and
            // repeated calls swap between the two states.
            root.CreatePreviousState();
            AssertLog([.. EndB, .. StartA]);
            Assert.True(root.IsStateActive<StateA>());

            root.CreatePreviousState();
            Assert.True(root.IsStateActive<StateB>());
            root.CreatePreviousState();
            Assert.True(root.IsStateActive<StateA>());
            // The log has been filling since the assertion after the first switch back and covers
            // both later swaps, so no new StateB factory was built.
            Assert.DoesNotContain("StateBFactory new", Part.Log);

            root.ReturnToPreviousState();
            Assert.True(root.IsStateActive<StateB>());
        }

        [Fact]
        public void ReturnToPreviousStateBuildsTheLastFactoryTypeAnew()
        {
            var root = StartAndSwitchToB();

            // Unlike CreatePreviousState, this builds a new StateAFactory, as its "new" entry
            // shows.
            root.ReturnToPreviousState();
            AssertLog([.. EndB, "StateAFactory new", .. StartA]);
            Assert.True(root.IsStateActive<StateA>());

            root.ReturnToPreviousState();
            Assert.True(root.IsStateActive<StateB>());
        }

        [Fact]
        public void GoingBackBeforeAnySwitchKeepsTheState()
        {
            var root = Start();
            // With no earlier state, this call leaves StateA running and logs nothing.
            root.CreatePreviousState();
            // Console.Error is redirected only around the call so that its message can be
            // captured, and it is then restored.
            var standardError = Console.Error;
            var error = new StringWriter();
            Console.SetError(error);
            root.ReturnToPreviousState();
            Console.SetError(standardError);

            Assert.Equal("Last state is NULL" + Environment.NewLine, error.ToString());
            Assert.True(root.IsStateActive<StateA>());
            // Neither going-back call ended or started any state.
            AssertLog();
        }

        [Fact]
        public void DisabledComponentGetsNoFrames()
        {
            var root = Start();
            root.DisableComponent<Part>();
            Assert.False(root.IsComponentActive<Part>());
            Frame();
            // Disabling logs at once, and the next frame then skips Part but still reaches Other.
            AssertLog("Part disable", "Other tick", "Other fixed tick");

            root.EnableComponent<Part>();
            Assert.True(root.IsComponentActive<Part>());
            Frame();
            // Re-enabled, Part ticks before Other again.
            AssertLog("Part enable", "Part tick", "Other tick", "Part fixed tick", "Other fixed tick");
        }

        [Fact]
        public void NestedCompositePassesEnableAndDisableOn()
        {
            var root = Start();
            root.DisableComponent<Inner>();
            Frame();
            // Disabling a composite disables its child first, and Other then gets no frames even
            // though it was never disabled itself.
            AssertLog("Other disable", "Inner disable", "Part tick", "Part fixed tick");

            root.EnableComponent<Inner>();
            // Enabling runs the other way: the composite first, then its child.
            AssertLog("Inner enable", "Other enable");
        }
    }
}
