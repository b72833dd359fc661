/*
 * Read-only view of one project's metadata. Each property reads through to the wrapped internal
 * info, cast to ProjectInfoInternal on every access. ProjectCenter and Project identify projects
 * by LkProjectGuid when matching refreshed lists. Deleted fulfils ICoreInfoDeletable.
 */
using System;
using System.Collections.Generic;
using Telmelia.Lk.Api.Service.DC;
using Telmelia.Lk.Api.Service.Internal.Infos;

namespace Telmelia.Lk.Api.Core
{
    public class ProjectInfo : CoreInfo<ProjectCenter>, ICoreInfoDeletable
    {
        #region helper

        private ProjectInfoInternal TypedInfoInternal
        {
            get { return (ProjectInfoInternal)InfoInternal; }
        }


        #endregion

        public string Name
        {
            get { return TypedInfoInternal.Name; }
        }

        public string Path
        {
            get { return TypedInfoInternal.Path; }
        }
        
        public Guid LkProjectGuid
        {
            get { return TypedInfoInternal.ProjectGuid; }
        }
        
        public Guid LkProjectBlobGuid
        {
            get { return TypedInfoInternal.ProjectBlobGuid; }
        }

        /// <summary>
        /// Both dates are passed through as raw ulong values from the internal info, with no
        /// conversion here.
        /// </summary>
        public ulong CreatedDate
        {
            get { return TypedInfoInternal.CreatedDate; }
        }

        public ulong LastChangeDate
        {
            get { return TypedInfoInternal.LastChangeDate; }
        }
        
        public string PersonInCharge
        {
            get { return TypedInfoInternal.PersonInCharge; }
        }

        public string JobNumber
        {
            get { return TypedInfoInternal.JobNumber; }
        }

        public string OfferNumber
        {
            get { return TypedInfoInternal.OfferNumber; }
        }

        public IList<ProjectAddress> Addresses
        {
            get { return TypedInfoInternal.Addresses; }
        }

        public bool Deleted
        {
            get { return TypedInfoInternal.Deleted; }
        }

        /// <summary>
        /// Creates an info with no parent object, unlike the second constructor, which ties it to a
        /// ProjectCenter.
        /// </summary>
        public ProjectInfo(ProjectInfoInternal infoInternal)
            : base(infoInternal)
        {
        }

        public ProjectInfo(ProjectInfoInternal infoInternal, ProjectCenter parent)
           : base(infoInternal, parent)
        {
        }
    }
}
