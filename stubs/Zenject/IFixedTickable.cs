// Stands in for Zenject's IFixedTickable, called by the host every fixed frame.
namespace Zenject
{
    public interface IFixedTickable
    {
        void FixedTick();
    }
}
