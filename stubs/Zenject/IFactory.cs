// Stands in for Zenject's IFactory<T>.
namespace Zenject
{
    public interface IFactory<T>
    {
        T Create();
    }
}
