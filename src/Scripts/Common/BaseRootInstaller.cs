using Zenject;

namespace Pyramid.States
{
    /// <summary>
    /// Base root installer for dependency injection.
    /// </summary>
    /// <typeparam name="TRoot">Type of the root to install.</typeparam>
    public class BaseRootInstaller<TRoot> : MonoInstaller where TRoot : IRoot
    {
        /// <summary>
        /// Install bindings for dependency injection.
        /// </summary>
        public override void InstallBindings()
        {
            // One shared TRoot instance is bound to every interface TRoot implements, IRoot
            // included.
            Container.BindInterfacesTo<TRoot>().AsSingle();
        }
    }
}
