// Stands in for Zenject's ITickable, called by the host every frame.
namespace Zenject
{
    public interface ITickable
    {
        void Tick();
    }
}
