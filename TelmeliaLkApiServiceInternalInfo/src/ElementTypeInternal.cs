/*
 * Mutable holder for an element type's numeric id and its name.
 */
namespace Telmelia.Lk.Api.Service.Internal.Infos
{
  public class ElementTypeInternal
  {
    public int ElementTypeId { get; set; }

    public string ElementTypeName { get; set; }
  }
}
