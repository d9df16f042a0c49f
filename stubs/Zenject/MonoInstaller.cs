// Stands in for Zenject's MonoInstaller: the host sets Container, then calls InstallBindings.
namespace Zenject
{
    public abstract class MonoInstaller
    {
        public DiContainer Container { get; set; }

        public abstract void InstallBindings();
    }
}
