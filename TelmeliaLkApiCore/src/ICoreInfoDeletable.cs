/*
 * Marks an info that can report whether its item is deleted.
 */
namespace Telmelia.Lk.Api.Core
{
    public interface ICoreInfoDeletable
    {
        bool Deleted { get; }
    }
}
