// Stands in for Zenject's IInitializable, called once by the host at start.
namespace Zenject
{
    public interface IInitializable
    {
        void Initialize();
    }
}
