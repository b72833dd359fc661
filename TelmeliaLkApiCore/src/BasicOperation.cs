using System.Collections.Generic;

namespace Telmelia.Lk.Api.Core
{
    /// <summary>Info about a basic operation</summary>
    /// <remarks>
    /// Is only turned allowed if it can be guaranteed that the operation will succeed;
    /// for all other cases it needs to be turned off. There might not be any check policies available, but if the operation
    /// succeeds with a set of specific parameters, it can be turned on for the specific parameter set.
    /// </remarks>
    public class BasicOperationItem
    {
        /// <summary>
        /// Internal, so callers outside this assembly cannot build items with IsAllowed set to
        /// true. They can only pass on items the API produced.
        /// </summary>
        internal BasicOperationItem(BasicOperationMode mode, string name, string description, bool isAllowed, string reason)
        {
            Mode = mode;
            Name = name;
            Description = description;
            IsAllowed = isAllowed;
            Reason = reason;
        }

        /// <summary>Required lookup if the operation is allowed which is localized without any reference</summary>
        public BasicOperationMode Mode { get; }

        /// <summary>Localized version of the basic operation to be presented to the user generally</summary>
        public string Name { get; }

        /// <summary>Localized version of the basic operation description to be presented to the user generally</summary>
        public string Description { get; }

        /// <summary>Defines if the operation is allowed or not - general version, into account only if no parameters check policies available</summary>
        public bool IsAllowed { get; }

        /// <summary>Gives a visible reason for the user, optional</summary>
        public string Reason { get; }
    }

    /// <summary>
    /// ReadOnlyCollection wraps the given list without copying it. Later changes to that list show
    /// through this collection.
    /// </summary>
    public class BasicOperations : System.Collections.ObjectModel.ReadOnlyCollection<BasicOperationItem>
    {
        public BasicOperations(IList<BasicOperationItem> list) : base(list)
        {
        }
    }
}
