/*
 * Contract for helpers set up with data of type T, ticked, then disposed.
 */
namespace Torrinex.Core
{
    public interface IMonoComponentAttachment<T>
    {
        public void Initialize(T data);
        public void Tick();
        public void Dispose();
    }
}
