/*
 * Parent access for child core objects, with a covariant, typed generic variant.
 */
namespace Telmelia.Lk.Api.Core
{
    public interface ICoreObjectChild
    {
        CoreObjectBase Parent { get; }
    }

    public interface ICoreObjectChild<out TParent>: ICoreObjectChild where TParent : CoreObjectBase
    {
        new TParent Parent { get; }
    }
}
