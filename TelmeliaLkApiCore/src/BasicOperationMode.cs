/*
 * The four basic operations a core object can offer, stored as a byte.
 */
namespace Telmelia.Lk.Api.Core
{
    public enum BasicOperationMode : byte
    {
        Copy,
        Move,
        Link,
        Delete
    }
}
