/*
 * Parent access for core infos; the generic form narrows its type covariantly.
 */
namespace Telmelia.Lk.Api.Core
{
    public interface ICoreInfo
    {
        CoreObjectBase Parent { get; }
    }

    public interface ICoreInfo<out TParent> : ICoreInfo where TParent : CoreObjectBase
    {
        new TParent Parent { get; }
    }
}
